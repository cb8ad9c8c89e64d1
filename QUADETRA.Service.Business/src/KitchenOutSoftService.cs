/*
 * Serves paged reads and single-row writes for one entity type over a repository from
 * RepositoryFactory, using AutoMapper to move data between entity and DTO. Query turns a
 * condition's page index and size into a PageDto. Update, insert and delete each map or build one
 * entity, save immediately, and report success by the affected-row count. Exceptions are caught,
 * logged and replaced by a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core;
using System.Transactions;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class KitchenOutSoftService
    {
        private IRepository<KitchenOutSoftEntity> _repository;

        /// <summary>
        /// Must run before any method: it registers the AutoMapper maps the methods call and
        /// fetches the repository they use.
        /// </summary>
        public KitchenOutSoftService()
        {
            Mapper.CreateMap<KitchenOutSoftEntity, KitchenOutSoftDto>();
            Mapper.CreateMap<KitchenOutSoftDto, KitchenOutSoftEntity>();
            _repository = RepositoryFactory<KitchenOutSoftEntity>.GetRepository();
        }

        /// <summary>
        /// 查询厨打机软件服务数据
        /// </summary>
        public BaseDto<PageDto<KitchenOutSoftDto>> QueryKitchenOutSoft(KitchenOutSoftCondDto kitchenoutsoftCondDto)
        {
            BaseDto<PageDto<KitchenOutSoftDto>> result = new BaseDto<PageDto<KitchenOutSoftDto>>();
            try
            {
                // Without a condition there is no paging input, so nothing is read and Result
                // stays unset.
                if (kitchenoutsoftCondDto != null)
                {
                    var query = _repository.Query();
                    // With 0 rows, the result has TotalItemCount 0, PageCount 0 and an empty Items
                    // list. With 10 rows and PageSize 4, PageCount is 3 and page 3 holds the last
                    // 2 rows.
                    var kitchenoutsoftList = query.OrderBy(o => o.Id).ToPagedList(kitchenoutsoftCondDto.CurrentPageIndex, kitchenoutsoftCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<KitchenOutSoftDto> pageResult = new PageDto<KitchenOutSoftDto>
                    {
                        ToalPage = kitchenoutsoftList.PageCount,
                        CurrentPageIndex = kitchenoutsoftList.PageNumber,
                        PageSize = kitchenoutsoftList.PageSize,
                        TotalItem = kitchenoutsoftList.TotalItemCount,
                        Items = new List<KitchenOutSoftDto>()
                    };
                    kitchenoutsoftList.ToList().ForEach(c =>
                    {
                        pageResult.Items.Add(Mapper.Map<KitchenOutSoftDto>(c));
                    });
                    result.Result = pageResult;
                }
            }
            catch (Exception e)
            {
                // Message carries this fixed text rather than the exception's, so callers cannot
                // see the underlying cause; the log receives the exception.
                var message = "查询c_kitchen_out_soft列表出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 更新厨打机软件
        /// </summary>
        public BaseDto<int> UpdateKitchenOutSoft(KitchenOutSoftDto kitchenoutsoftDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The DTO is mapped into a new entity instance rather than loaded first, so Update
                // receives exactly the values the DTO carries.
                _repository.Update(Mapper.Map<KitchenOutSoftEntity>(kitchenoutsoftDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_kitchen_out_soft出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加厨打机软件
        /// </summary>
        public BaseDto<int> InsertKitchenOutSoft(KitchenOutSoftDto kitchenoutsoftDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<KitchenOutSoftEntity>(kitchenoutsoftDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_kitchen_out_soft出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 删除厨打机软件
        /// </summary>
        public BaseDto<int> DeleteKitchenOutSoft(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Delete receives an entity holding only Id; success still depends on SaveChanges
                // reporting an affected row.
                _repository.Delete(new KitchenOutSoftEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_kitchen_out_soft出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }



    }
}
