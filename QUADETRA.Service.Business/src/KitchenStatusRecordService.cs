/*
 * Provides paged listing, update, insert and delete of kitchen status record entities through one
 * generic repository held by the service. The constructor registers AutoMapper maps both ways
 * between entity and DTO on the static Mapper. Each operation is wrapped in try/catch and returns
 * a BaseDto, reporting failure as IsSuccess false plus a fixed message while logging the
 * exception. Each write maps or builds an entity, passes it to the repository, then commits with
 * SaveChanges and treats a positive row count as success.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using PagedList;
using AutoMapper;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
     /// <summary>
    /// 厨房工作完成情况数据处理表
    /// </summary>
    public class KitchenStatusRecordService
    {
        /// <summary>
        ///  工作对象
        /// </summary>
        private IRepository<KitchenStatusRecordEntity> _repository;

        /// <summary>
        /// 模块构造
        /// </summary>
        public KitchenStatusRecordService()
        {
            // Query uses the entity-to-DTO map and Update and Insert use the reverse map; both are
            // registered again whenever a service object is created.
            Mapper.CreateMap<KitchenStatusRecordEntity, KitchenStatusRecordDto>();
            Mapper.CreateMap<KitchenStatusRecordDto, KitchenStatusRecordEntity>();
            // The repository stays with this instance, so every operation and its SaveChanges
            // share it.
            _repository = RepositoryFactory<KitchenStatusRecordEntity>.GetRepository(null);
        }

        #region 查询
        /// <summary>
        /// 查询厨房工作完成情况数据处理表列表
        /// </summary>
        /// <param name="kitchenstatusrecordCondDto">查询条件查询对象</param>
        /// <returns>包含查询结果的分页的数据</returns>
        public BaseDto<PageDto<KitchenStatusRecordDto>> QueryKitchenStatusRecord(KitchenStatusRecordCondDto kitchenstatusrecordCondDto)
        {
            var rq = new BaseDto<PageDto<KitchenStatusRecordDto>>();
            try
            {
                // Paging runs only with a condition object; null leaves Result unassigned and
                // IsSuccess untouched.
                if (kitchenstatusrecordCondDto != null)
                {
                    var queryable =
                        _repository.Query();
                    // OrderBy(Id) supplies the ordering LINQ to Entities requires for Skip/Take.
                    // With 12 rows, PageSize 5 and CurrentPageIndex 3, the page holds rows 11 and
                    // 12 and PageCount is 3. A page index or size below 1 throws inside PagedList
                    // and is caught below.
                    var list = queryable.OrderBy(o => o.Id).ToPagedList(kitchenstatusrecordCondDto.CurrentPageIndex, kitchenstatusrecordCondDto.PageSize);
                    rq.IsSuccess = true;
                    // Paging metadata is copied from the PagedList: TotalItem is the count of all
                    // rows, not only this page.
                    var pageDto = new PageDto<KitchenStatusRecordDto>()
                                      {
                                          ToalPage = list.PageCount,
                                          CurrentPageIndex = list.PageNumber,
                                          PageSize = list.PageSize,
                                          TotalItem = list.TotalItemCount,
                                          Items = new List<KitchenStatusRecordDto>()
                                      };
                    // ToList copies the already fetched page, and each entity is mapped to a DTO
                    // and appended in order.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<KitchenStatusRecordDto>(c)));
                    rq.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_kitchen_status_record列表出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 查询

        #region 更新
        /// <summary>
        /// 更新c_kitchen_status_record表的数据（更新的单个字段或多个字段，一般数据是从界面上更新的）
        /// </summary>
        /// <param name="kitchenstatusrecordDto">c_kitchen_status_record表的数据DTO</param>
        /// <returns>返回更新结果是否成功的BaseDto</returns>
        public BaseDto<int> UpdateKitchenStatusRecord(KitchenStatusRecordDto kitchenstatusrecordDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                _repository.Update(Mapper.Map<KitchenStatusRecordEntity>(kitchenstatusrecordDto), false);
                // At least one affected row is needed for true; zero rows yields false with no
                // Message.
                rq.IsSuccess = _repository.SaveChanges() > 0;
                
            }
            catch (Exception e)
            {
                // Exceptions end here with a fixed message for the caller and the full exception
                // in the log.
                var msg = "更新c_kitchen_status_record出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }

            return rq;
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加到 c_kitchen_status_record表
        /// </summary>
        /// <param name="kitchenstatusrecordDto">待添加的c_kitchen_status_record表数据DTO</param>
        /// <returns>返回添加结果是否成功的BaseDto
        /// IsSuccess=true则表明操作成功;IsSuccess=false则表明操作失败，查看Message</returns>
        public BaseDto<int> InsertKitchenStatusRecord(KitchenStatusRecordDto kitchenstatusrecordDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                // The DTO is mapped to a new entity before Insert; the mapping and the commit
                // share the same try, so a failure in either gives the error result.
                _repository.Insert(Mapper.Map<KitchenStatusRecordEntity>(kitchenstatusrecordDto));
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_kitchen_status_record出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 添加

        #region 删除
        /// <summary>
        /// 删除 c_kitchen_status_record表数据
        /// </summary>
        /// <param name="id">要删除的数据的id</param>
        /// <returns>返回 操作结果</returns>
        public BaseDto<int> DeleteKitchenStatusRecord(int id)
        {
            var rq = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity passed to Delete, so the row is targeted by key
                // without being read first.
                _repository.Delete(new KitchenStatusRecordEntity() { Id = id });
                // SaveChanges commits the delete, and a positive affected-row count is reported as
                // success.
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_kitchen_status_record出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion
    }
}
