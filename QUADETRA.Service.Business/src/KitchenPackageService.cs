/*
 * Wraps a generic repository of kitchen package entities with paged listing, update, insert and
 * delete. Entities and DTOs are converted through the static AutoMapper maps registered in the
 * constructor. Each public method builds a BaseDto and does its repository work inside try. On any
 * exception it logs it and returns IsSuccess false with a fixed message, so callers read the
 * outcome from the result rather than from a thrown exception. Each write method stages a change
 * and then calls SaveChanges on the same repository, so success means at least one row was
 * affected.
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
    /// 厨房套餐数据处理表
    /// </summary>
    public class KitchenPackageService
    {
        /// <summary>
        ///  工作对象
        /// </summary>
        private IRepository<KitchenPackageEntity> _repository;

        /// <summary>
        /// 模块构造
        /// </summary>
        public KitchenPackageService()
        {
            // Registers both mapping directions on the global static Mapper each time a service is
            // constructed. Query needs the entity-to-DTO map and the write methods need the
            // DTO-to-entity map.
            Mapper.CreateMap<KitchenPackageEntity, KitchenPackageDto>();
            Mapper.CreateMap<KitchenPackageDto, KitchenPackageEntity>();
            // One repository instance is kept for the service's lifetime, so the change staged in
            // each write method and the SaveChanges after it act on the same repository.
            _repository = RepositoryFactory<KitchenPackageEntity>.GetRepository(null);
        }

        #region 查询
        /// <summary>
        /// 查询厨房套餐列表
        /// </summary>
        /// <param name="kitchenpackageCondDto">查询条件查询对象</param>
        /// <returns>包含查询结果的分页的数据</returns>
        public BaseDto<PageDto<KitchenPackageDto>> QueryKitchenPackage(KitchenPackageCondDto kitchenpackageCondDto)
        {
            var rq = new BaseDto<PageDto<KitchenPackageDto>>();
            try
            {
                // With a null condition the body is skipped: no query runs, Result stays
                // unassigned and IsSuccess is not set here.
                if (kitchenpackageCondDto != null)
                {
                    var queryable =
                        _repository.Query();
                    // Ordering by Id gives Skip/Take a fixed order, which LINQ to Entities
                    // requires before paging. ToPagedList takes a 1-based page number: 23 rows
                    // with PageSize 10 and CurrentPageIndex 3 give PageCount 3 and rows 21 to 23.
                    // A page number or size below 1 makes PagedList throw, which ends in the
                    // catch.
                    var list = queryable.OrderBy(o => o.Id).ToPagedList(kitchenpackageCondDto.CurrentPageIndex, kitchenpackageCondDto.PageSize);
                    rq.IsSuccess = true;
                    var pageDto = new PageDto<KitchenPackageDto>()
                                      {
                                          ToalPage = list.PageCount,
                                          CurrentPageIndex = list.PageNumber,
                                          PageSize = list.PageSize,
                                          TotalItem = list.TotalItemCount,
                                          Items = new List<KitchenPackageDto>()
                                      };
                    // Each entity on the fetched page is mapped to a DTO in Id order; ToPagedList
                    // has already materialized the page.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<KitchenPackageDto>(c)));
                    rq.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_kitchen_package列表出错";
                // Only the fixed message reaches the caller; the exception detail goes to the log
                // alone.
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 查询

        #region 更新
        /// <summary>
        /// 更新c_kitchen_package表的数据（更新的单个字段或多个字段，一般数据是从界面上更新的）
        /// </summary>
        /// <param name="kitchenpackageDto">c_kitchen_package表的数据DTO</param>
        /// <returns>返回更新结果是否成功的BaseDto</returns>
        public BaseDto<int> UpdateKitchenPackage(KitchenPackageDto kitchenpackageDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                _repository.Update(Mapper.Map<KitchenPackageEntity>(kitchenpackageDto), false);
                // True only when SaveChanges reports at least one affected row; zero affected rows
                // gives false with no Message set.
                rq.IsSuccess = _repository.SaveChanges() > 0;
                
            }
            catch (Exception e)
            {
                var msg = "更新c_kitchen_package出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }

            return rq;
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加到 c_kitchen_package表
        /// </summary>
        /// <param name="kitchenpackageDto">待添加的c_kitchen_package表数据DTO</param>
        /// <returns>返回添加结果是否成功的BaseDto
        /// IsSuccess=true则表明操作成功;IsSuccess=false则表明操作失败，查看Message</returns>
        public BaseDto<int> InsertKitchenPackage(KitchenPackageDto kitchenpackageDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<KitchenPackageEntity>(kitchenpackageDto));
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_kitchen_package出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion 添加

        #region 删除
        /// <summary>
        /// 删除 c_kitchen_package表数据
        /// </summary>
        /// <param name="id">要删除的数据的id</param>
        /// <returns>返回 操作结果</returns>
        public BaseDto<int> DeleteKitchenPackage(int id)
        {
            var rq = new BaseDto<int>();
            try
            {
                // A new entity carrying only the id, with other properties at their defaults, is
                // handed to the repository instead of loading the stored row first.
                _repository.Delete(new KitchenPackageEntity() { Id = id });
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_kitchen_package出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
        #endregion
    }
}
