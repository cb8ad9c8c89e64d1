/*
 * Gives paged listing and single-record update, insert and delete for one entity type. It
 * translates between entity and DTO with AutoMapper and persists through a repository from
 * RepositoryFactory. The constructor prepares the maps and the repository; each method then works
 * on its own, mapping on the way in or out and wrapping the work in try/catch. Callers learn the
 * outcome from BaseDto's IsSuccess and Message, never from an exception.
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
    public class KitchenPackageBackService
    {
        /// <summary>
        /// Shared by all methods of the instance and not reassigned after construction.
        /// </summary>
        private IRepository<KitchenPackageBackEntity> _repository;

        public KitchenPackageBackService()
        {
            // Registers static AutoMapper maps in both directions. Without them, the Mapper.Map
            // calls below would throw and be reported as errors by the catch blocks.
            Mapper.CreateMap<KitchenPackageBackEntity, KitchenPackageBackDto>();
            Mapper.CreateMap<KitchenPackageBackDto, KitchenPackageBackEntity>();
            _repository = RepositoryFactory<KitchenPackageBackEntity>.GetRepository();
        }

        /// <summary>
        /// 查询食品包备份服务数据
        /// </summary>
        public BaseDto<PageDto<KitchenPackageBackDto>> QueryKitchenPackageBack(KitchenPackageBackCondDto kitchenpackagebackCondDto)
        {
            BaseDto<PageDto<KitchenPackageBackDto>> result = new BaseDto<PageDto<KitchenPackageBackDto>>();
            try
            {
                if (kitchenpackagebackCondDto != null)
                {
                    var query = _repository.Query();
                    // Pages are numbered from 1 and computed over the whole Id-ordered set. With
                    // 45 rows and PageSize 20, PageCount is 3, and CurrentPageIndex 3 returns rows
                    // 41 to 45.
                    var kitchenpackagebackList = query.OrderBy(o => o.Id).ToPagedList(kitchenpackagebackCondDto.CurrentPageIndex, kitchenpackagebackCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<KitchenPackageBackDto> pageResult = new PageDto<KitchenPackageBackDto>
                    {
                        ToalPage = kitchenpackagebackList.PageCount,
                        CurrentPageIndex = kitchenpackagebackList.PageNumber,
                        PageSize = kitchenpackagebackList.PageSize,
                        TotalItem = kitchenpackagebackList.TotalItemCount,
                        Items = new List<KitchenPackageBackDto>()
                    };
                    // The paged list is materialized with ToList, and each row is mapped to a DTO
                    // in Id order.
                    kitchenpackagebackList.ToList().ForEach(c =>
                    {
                        pageResult.Items.Add(Mapper.Map<KitchenPackageBackDto>(c));
                    });
                    result.Result = pageResult;
                }
            }
            catch (Exception e)
            {
                // Logged together with the exception; only this text and IsSuccess false reach the
                // caller.
                var message = "查询c_kitchen_package_back列表出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 更新食品包备份
        /// </summary>
        public BaseDto<int> UpdateKitchenPackageBack(KitchenPackageBackDto kitchenpackagebackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<KitchenPackageBackEntity>(kitchenpackagebackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_kitchen_package_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加食品包备份
        /// </summary>
        public BaseDto<int> InsertKitchenPackageBack(KitchenPackageBackDto kitchenpackagebackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<KitchenPackageBackEntity>(kitchenpackagebackDto));
                // Insert is reported successful only when SaveChanges reports at least one
                // affected row; Result is left unassigned.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_kitchen_package_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 删除食品包备份
        /// </summary>
        public BaseDto<int> DeleteKitchenPackageBack(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity handed to Delete, so no other field takes part.
                _repository.Delete(new KitchenPackageBackEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_kitchen_package_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }



    }
}
