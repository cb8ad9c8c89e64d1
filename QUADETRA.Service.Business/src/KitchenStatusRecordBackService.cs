/*
 * Exposes paged listing, update, insert and delete for kitchen status record back entities on top
 * of a generic repository. AutoMapper maps registered at construction convert between entity and
 * DTO in both directions. Every public method returns a BaseDto instead of throwing: failures are
 * logged and reported as IsSuccess false with a fixed message. The write methods call SaveChanges
 * right after staging, and the affected-row count decides the result.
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
    public class KitchenStatusRecordBackService
    {
        /// <summary>
        ///  工作对象
        /// </summary>
        private IRepository<KitchenStatusRecordBackEntity> _repository;

        /// <summary>
        /// 模块构造
        /// </summary>
        public KitchenStatusRecordBackService()
        {
            // These CreateMap calls run on the static Mapper at every construction, so the maps
            // are global and not owned by this instance.
            Mapper.CreateMap<KitchenStatusRecordBackEntity, KitchenStatusRecordBackDto>();
            Mapper.CreateMap<KitchenStatusRecordBackDto, KitchenStatusRecordBackEntity>();
            // The repository is created once per service instance and reused by all four
            // operations.
            _repository = RepositoryFactory<KitchenStatusRecordBackEntity>.GetRepository(null);
        }

        #region 查询
        /// <summary>
        /// 查询厨房工作完成情况数据处理表列表
        /// </summary>
        /// <param name="kitchenstatusrecordbackCondDto">查询条件查询对象</param>
        /// <returns>包含查询结果的分页的数据</returns>
        public BaseDto<PageDto<KitchenStatusRecordBackDto>> QueryKitchenStatusRecordBack(KitchenStatusRecordBackCondDto kitchenstatusrecordbackCondDto)
        {
            var rq = new BaseDto<PageDto<KitchenStatusRecordBackDto>>();
            try
            {
                // A null condition returns a BaseDto whose Result was never assigned and whose
                // IsSuccess was never set in this method.
                if (kitchenstatusrecordbackCondDto != null)
                {
                    var queryable =
                        _repository.Query();
                    // Sorting by Id before paging is needed because LINQ to Entities rejects Skip
                    // on an unordered query. For 5 rows with PageSize 2 and CurrentPageIndex 2,
                    // the page holds the third and fourth rows by Id and PageCount is 3.
                    var list = queryable.OrderBy(o => o.Id).ToPagedList(kitchenstatusrecordbackCondDto.CurrentPageIndex, kitchenstatusrecordbackCondDto.PageSize);
                    // IsSuccess is set before the page DTO is built; if mapping below throws, the
                    // catch resets it to false.
                    rq.IsSuccess = true;
                    var pageDto = new PageDto<KitchenStatusRecordBackDto>()
                                      {
                                          ToalPage = list.PageCount,
                                          CurrentPageIndex = list.PageNumber,
                                          PageSize = list.PageSize,
                                          TotalItem = list.TotalItemCount,
                                          Items = new List<KitchenStatusRecordBackDto>()
                                      };
                    // Items keep the Id order of the query, and each entity is converted with the
                    // entity-to-DTO map from the constructor.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<KitchenStatusRecordBackDto>(c)));
                    rq.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_kitchen_status_record_back列表出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 查询

        #region 更新
        /// <summary>
        /// 更新c_kitchen_status_record_back表的数据（更新的单个字段或多个字段，一般数据是从界面上更新的）
        /// </summary>
        /// <param name="kitchenstatusrecordbackDto">c_kitchen_status_record_back表的数据DTO</param>
        /// <returns>返回更新结果是否成功的BaseDto</returns>
        public BaseDto<int> UpdateKitchenStatusRecordBack(KitchenStatusRecordBackDto kitchenstatusrecordbackDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                // The DTO is converted to a fresh entity instance, not a row loaded from the
                // store, before it is handed to Update.
                _repository.Update(Mapper.Map<KitchenStatusRecordBackEntity>(kitchenstatusrecordbackDto), false);
                // An update that touches no rows reports false here without a Message, which tells
                // it apart from the exception path.
                rq.IsSuccess = _repository.SaveChanges() > 0;
                
            }
            catch (Exception e)
            {
                var msg = "更新c_kitchen_status_record_back出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }

            return rq;
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加到 c_kitchen_status_record_back表
        /// </summary>
        /// <param name="kitchenstatusrecordbackDto">待添加的c_kitchen_status_record_back表数据DTO</param>
        /// <returns>返回添加结果是否成功的BaseDto
        /// IsSuccess=true则表明操作成功;IsSuccess=false则表明操作失败，查看Message</returns>
        public BaseDto<int> InsertKitchenStatusRecordBack(KitchenStatusRecordBackDto kitchenstatusrecordbackDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                // SaveChanges is called after Insert, and its affected-row count decides
                // IsSuccess.
                _repository.Insert(Mapper.Map<KitchenStatusRecordBackEntity>(kitchenstatusrecordbackDto));
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_kitchen_status_record_back出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 添加

        #region 删除
        /// <summary>
        /// 删除 c_kitchen_status_record_back表数据
        /// </summary>
        /// <param name="id">要删除的数据的id</param>
        /// <returns>返回 操作结果</returns>
        public BaseDto<int> DeleteKitchenStatusRecordBack(int id)
        {
            var rq = new BaseDto<int>();
            try
            {
                // A stub entity holding only the id identifies the row to delete, so no read
                // precedes the delete.
                _repository.Delete(new KitchenStatusRecordBackEntity() { Id = id });
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                // The caller sees only this fixed text; the exception itself is written to the
                // log.
                var msg = "删除c_kitchen_status_record_back出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion
    }
}
