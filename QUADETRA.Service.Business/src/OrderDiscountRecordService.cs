/*
 * Provides paged listing, lookup by order, update, insert and delete for order discount records on
 * top of BaseService, whose Repository every method uses. The constructor hands an optional
 * DbContext to the base and registers both AutoMapper directions the methods rely on for entity
 * and DTO conversion. Writes stage a change and call SaveChanges, returning success when at least
 * one row is affected. Failures are logged and reported in the BaseDto, or as a null result for
 * the lookup, rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using PagedList;
using System.Data.Entity;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 
    /// c_order_discount_record执行服务类
    /// </summary>
    public  class OrderDiscountRecordService : BaseService<OrderDiscountRecordEntity>
    {
        /// <summary>
        ///
        /// c_order_discount_record构造函数
        /// 
        /// </summary> 
        public OrderDiscountRecordService(DbContext dbContext = null)
            : base(dbContext)
        {
            // These maps go on AutoMapper's static configuration, so they apply process-wide and
            // are registered again on each construction.
            AutoMapper.Mapper.CreateMap<OrderDiscountRecordEntity, OrderDiscountRecordDto>();
            AutoMapper.Mapper.CreateMap<OrderDiscountRecordDto, OrderDiscountRecordEntity>();
        }

        /// <summary>
        /// 查询c_order_discount_record列表
        /// </summary>
        /// <param name="orderdiscountrecordCondDto">c_order_discount_record查询条件帮助类</param>
        /// <returns>c_order_discount_record列表dto</returns>
        public BaseDto<PageDto<OrderDiscountRecordDto>> QueryOrderDiscountRecord(OrderDiscountRecordCondDto orderdiscountrecordCondDto)
        {
            var baseDto = new BaseDto<PageDto<OrderDiscountRecordDto>>();
            try
            {
                // With a null condition nothing is queried and the BaseDto goes back with
                // IsSuccess and Result as its initializer left them.
                if (orderdiscountrecordCondDto != null)
                {
                    // Records are ordered by Order_id because Entity Framework needs an ordered
                    // query before the Skip done inside ToPagedList.
                    var queryable = this.Repository.Query().OrderBy(o => o.Order_id);

                    // CurrentPageIndex is 1-based: for 12 records with PageSize 5, index 2 returns
                    // records 6 to 10 and PageCount 3. A value below 1 makes PagedList throw, and
                    // the catch turns that into IsSuccess false.
                    IPagedList<OrderDiscountRecordEntity> list = queryable.ToPagedList(orderdiscountrecordCondDto.CurrentPageIndex, orderdiscountrecordCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<OrderDiscountRecordDto> result = new PageDto<OrderDiscountRecordDto>()
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<OrderDiscountRecordDto>()
                    };
                    // Only the current page is mapped into Items; TotalItem carries the full
                    // count.
                    list.ToList().ForEach(c => result.Items.Add(AutoMapper.Mapper.Map<OrderDiscountRecordDto>(c)));
                    baseDto.Result = result;
                }
            }
            catch (Exception ex)
            {
                // Callers see a fixed message and IsSuccess false, while the exception itself goes
                // only to the log.
                var message = "查询c_order_discount_record列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
        /// <summary>
        /// 查询订单优惠记录2015年8月19日新增
        /// </summary>
        public OrderDiscountRecordDto QueryDiscountRecordByOrderId(int orderId)
        {
            OrderDiscountRecordDto recordDto = null;
            try
            {
                // Reads the DbSet directly rather than through Repository.Query, taking the first
                // record for the order, or null when none exists.
                var model = this.Repository.GetDbSet().Where(q => q.Order_id == orderId).FirstOrDefault();
                if (model != null)
                    recordDto = AutoMapper.Mapper.Map<OrderDiscountRecordDto>(model);
            }
            catch (Exception ex)
            {
                // The error is logged under the method name and swallowed, so a null return covers
                // both a missing record and a failed query.
                LogHelper.Instance.LogError("QueryDiscountRecordByOrderId", ex);
            }
            return recordDto;
        }

        /// <summary>
        /// 更新c_order_discount_record
        /// </summary>
        /// <returns>c_order_discount_record的更新结果</returns>
        public BaseDto<int> UpdateOrderDiscountRecord(OrderDiscountRecordDto orderdiscountrecordDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The DTO becomes a new entity, so all of its mapped fields, set or not, are
                // passed to Update.
                this.Repository.Update(AutoMapper.Mapper.Map<OrderDiscountRecordEntity>(orderdiscountrecordDto), false);
                // Success requires SaveChanges to report at least one affected row; Result is
                // never set here.
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "更新c_order_discount_record出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 添加c_order_discount_record
        /// </summary>
        /// <returns>c_order_discount_record的更新结果</returns>
        public BaseDto<int> InsertOrderDiscountRecord(OrderDiscountRecordDto orderdiscountrecordDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Inserts the mapped entity as given, so values the table requires must already be
                // on the DTO.
                this.Repository.Insert(AutoMapper.Mapper.Map<OrderDiscountRecordEntity>(orderdiscountrecordDto));
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "添加c_order_discount_record出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 删除c_order_discount_record
        /// </summary>
        /// <returns>c_order_discount_record的更新结果</returns>
        public BaseDto<int> DeleteOrderDiscountRecord(int orderId)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The delete is driven by a stub entity whose only set field is Order_id, so
                // callers pass an order id, not a record id.
                this.Repository.Delete(new OrderDiscountRecordEntity() { Order_id = orderId });
                // A save that touches no row returns IsSuccess false with no message, unlike the
                // exception path.
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "删除c_order_discount_record出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
