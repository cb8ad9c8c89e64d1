/*
 * Wraps a generic repository of order–waiter relation entities with paged listing, whole-record
 * update, insert and delete, converting between entity and DTO through the AutoMapper maps the
 * constructor registers. Each method builds a BaseDto envelope and runs one repository action.
 * Each write then calls SaveChanges on the same repository and reports success only when the
 * returned count is above zero. Any exception is logged through LogHelper and returned as
 * IsSuccess false with a fixed message, so callers get a result object instead of the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 订单服务员逻辑关系服务类
    /// </summary>
    public class OrderWaiterRelationService
    {
        /// <summary>
        /// Obtained once from RepositoryFactory in the constructor and shared by every method; each
        /// write method follows its change with SaveChanges on this same instance.
        /// </summary>
        private IRepository<OrderWaiterRelationEntity> _repository;

        public OrderWaiterRelationService()
        {
            // Both directions are registered on AutoMapper's static Mapper each time an instance
            // is built; the Mapper.Map calls below rely on them being in place first.
            Mapper.CreateMap<OrderWaiterRelationEntity, OrderWaiterRelationDto>();
            Mapper.CreateMap<OrderWaiterRelationDto, OrderWaiterRelationEntity>();
            _repository = RepositoryFactory<OrderWaiterRelationEntity>.GetRepository();
        }

        #region 订单服务员逻辑关系

        /// <summary>
        /// 查询订单服务员逻辑关系
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<OrderWaiterRelationDto>> QueryOrderWaiterRelation(OrderWaiterRelationCondDto orderwaiterrelationCondDto)
        {
            var baseDto = new BaseDto<PageDto<OrderWaiterRelationDto>>();
            try
            {
                // With a null condition object nothing is queried: IsSuccess is not assigned,
                // Result stays unset and no Message is written.
                if (orderwaiterrelationCondDto != null)
                {
                    var result = _repository.Query();
                    // Ordering by Id fixes the row order before paging, so a given page index
                    // returns the same rows from call to call. ToPagedList takes a 1-based page
                    // number: with 45 rows and PageSize 20, page 3 skips 40 rows and holds 5, and
                    // PageCount is 3. A page number or size below 1 makes PagedList throw, which
                    // the catch turns into a failed result.
                    var list = result.OrderBy(o => o.Id).ToPagedList(orderwaiterrelationCondDto.CurrentPageIndex, orderwaiterrelationCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<OrderWaiterRelationDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<OrderWaiterRelationDto>()
                    };

                    // Entities on the page are mapped to DTOs one at a time; a page index past the
                    // last page yields an empty Items list while the totals are still filled in.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<OrderWaiterRelationDto>(c)));
                    baseDto.Result = pageDto;
                }

            }
            catch (Exception ex)
            {
                // Errors from the query, paging or mapping all end here; the same text is logged
                // with the exception and copied to Message.
                var msg = "查询c_order_waiter_relation列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 订单服务员逻辑关系

        /// <summary>
        /// 更新订单服务员逻辑关系
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderWaiterRelation(OrderWaiterRelationDto orderwaiterrelationDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity instead of loading the stored row first, so
                // the row is picked by the key the DTO carries.
                _repository.Update(Mapper.Map<OrderWaiterRelationEntity>(orderwaiterrelationDto), false);
                // SaveChanges must report at least one change for IsSuccess to be true; a count of
                // zero gives false with no Message. Result is never set here.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_order_waiter_relation出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 订单服务员逻辑关系

        /// <summary>
        /// 添加订单服务员逻辑关系
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertOrderWaiterRelation(OrderWaiterRelationDto orderwaiterrelationDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // The entity is built straight from the DTO, so every mapped field, including Id,
                // is passed to Insert as the caller supplied it.
                _repository.Insert(Mapper.Map<OrderWaiterRelationEntity>(orderwaiterrelationDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_order_waiter_relation出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 订单服务员逻辑关系

        /// <summary>
        /// 删除订单服务员逻辑关系
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeleteOrderWaiterRelation(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // A stub entity holding only the Id is passed to Delete, so no read happens first;
                // as with the other writes, success needs SaveChanges to return more than zero.
                _repository.Delete(new OrderWaiterRelationEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_order_waiter_relation出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion
    }
}
