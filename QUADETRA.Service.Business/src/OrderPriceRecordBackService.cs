/*
 * Exposes paged reading, update, insert and delete of OrderPriceRecordBackEntity rows as
 * OrderPriceRecordBackDto objects, converting between the two with AutoMapper maps the constructor
 * registers. Each public method wraps its repository work in a try block, logs any exception with
 * a fixed message, and returns a BaseDto whose IsSuccess and Message report the outcome instead of
 * throwing. Each write method stages one change on the shared _repository and calls SaveChanges
 * right away, so success means at least one row was affected.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using System.Linq;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
namespace LorveZo.Service.Business
{
    /// <summary>
    /// Service layer. 订单价格修改(备份)
    /// </summary>
    public class OrderPriceRecordBackService
    {
        /// <summary>
        /// Obtained once in the constructor from RepositoryFactory and shared by all four methods.
        /// </summary>
        private IRepository<OrderPriceRecordBackEntity> _repository;
         /// <summary>
        /// Initializes a new instance of the OrderPriceRecordBackService class.
        /// </summary>
        public OrderPriceRecordBackService()
        {
            // Both directions are registered on AutoMapper's static Mapper, so the maps are global
            // and are registered again on every new instance; every Map call below depends on
            // them.
            Mapper.CreateMap<OrderPriceRecordBackEntity, OrderPriceRecordBackDto>();
            Mapper.CreateMap<OrderPriceRecordBackDto, OrderPriceRecordBackEntity>();
            _repository = RepositoryFactory<OrderPriceRecordBackEntity>.GetRepository();
        }

        public BaseDto<PageDto<OrderPriceRecordBackDto>> QueryOrderPriceRecordBack(OrderPriceRecordBackCondDto orderpricerecordbackCondDto)
        {
            BaseDto<PageDto<OrderPriceRecordBackDto>> result = new BaseDto<PageDto<OrderPriceRecordBackDto>>();
            try
            {
                // With a null condition the try body does nothing, so IsSuccess is not set here
                // and Result stays unset.
                if (orderpricerecordbackCondDto != null)
                {
                    // Ordering by Id gives pages a stable order; PagedList takes a 1-based page
                    // number, so CurrentPageIndex 2 with PageSize 10 yields rows 11 to 20 in Id
                    // order.
                    var entities = _repository.Query().OrderBy(o=>o.Id);
                    var pageEntities = entities.ToPagedList(orderpricerecordbackCondDto.CurrentPageIndex, orderpricerecordbackCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<OrderPriceRecordBackDto> page = new PageDto<OrderPriceRecordBackDto>()
                    {
                        ToalPage = pageEntities.PageCount,
                        CurrentPageIndex = pageEntities.PageNumber,
                        PageSize = pageEntities.PageSize,
                        TotalItem = pageEntities.TotalItemCount,
                        Items = new List<OrderPriceRecordBackDto>()
                    };
                    // ToList runs the page query, and each entity is mapped to a new DTO in page
                    // order.
                    pageEntities.ToList().ForEach(c => page.Items.Add(Mapper.Map<OrderPriceRecordBackDto>(c)));
                    result.Result = page;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询c_order_price_record_back列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
         public BaseDto<int> UpdateOrderPriceRecordBack(OrderPriceRecordBackDto orderpricerecordbackDto)
        {
           BaseDto<int> baseDto=new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity rather than one loaded from the store.
                _repository.Update(Mapper.Map<OrderPriceRecordBackEntity>(orderpricerecordbackDto),false);
                // If SaveChanges affects no row, this reports failure but leaves Message unset.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
             }
            catch (Exception ex)
            {
                string msg = "更新c_order_price_record_back出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto; 
        } public BaseDto<int> InsertOrderPriceRecordBack(OrderPriceRecordBackDto orderpricerecordbackDto)
        {
           BaseDto<int> baseDto=new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<OrderPriceRecordBackEntity>(orderpricerecordbackDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
             }
            catch (Exception ex)
            {
                string msg = "添加c_order_price_record_back出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto; 
        }
         public BaseDto<int> DeleteOrderPriceRecordBack(int id)
        {
           BaseDto<int> baseDto=new BaseDto<int>();
            try
            {
                // Only Id is set on the entity handed to Delete, and no row is read first.
                _repository.Delete(new OrderPriceRecordBackEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
             }
            catch (Exception ex)
            {
                string  msg = "删除c_order_price_record_back出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto; 
        }
    }
}
