/*
 * Provides create, read, update and delete access to takeaway orders over Entity Framework, using
 * the Repository and CurrentDbContext that BaseService supplies for the given or null DbContext.
 * The constructor registers AutoMapper maps in both directions, so paged queries can turn entities
 * into TakeawayOrderDto and update and insert can turn DTOs back into entities. The CRUD methods
 * wrap each outcome in a BaseDto, and on failure they log the exception and set a fixed message
 * instead of throwing. GetTakeawayOrderInfo builds the hall response in two steps: it calls
 * GetTakeawayInfo, which finds a row by Order_id, and then adds every goods category whose Is_del
 * is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using PagedList;
using AutoMapper;
using LorveZo.Service.Core.Condto;
using System.Linq.Expressions;
using LorveZo.Tool.Config;
using System.Data.Entity;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 外卖单服务类
    /// </summary>
    public class TakeawayOrderService : BaseService<TakeawayOrderEntity>
    {
        /// <summary>
        /// The optional context is passed straight to BaseService, which provides the Repository
        /// and CurrentDbContext used by every method below.
        /// </summary>
        public TakeawayOrderService(DbContext dbContext = null)
            : base(dbContext)
        {
            //创建映射关系
            Mapper.CreateMap<TakeawayOrderEntity, LorveZo.Service.Core.Dto.TakeawayOrderDto>();
            // The reverse map is what lets UpdateTakeawayOrder and InsertTakeawayOrder turn an
            // incoming DTO into an entity; the query side needs only the first map.
            Mapper.CreateMap<LorveZo.Service.Core.Dto.TakeawayOrderDto, TakeawayOrderEntity>();
        }

        /// <summary>
        /// 分页查询TakeawayOrder列表
        /// </summary>
        /// <param name="TakeawayorderCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<TakeawayOrderDto>> QueryTakeawayOrder(TakeawayOrderCondDto takeawayorderCondDto)
        {
            // The result is created before the try so that the catch can still mark it failed, and
            // the caller always receives an object rather than an exception.
            BaseDto<PageDto<TakeawayOrderDto>> baseDto = new BaseDto<PageDto<TakeawayOrderDto>>();
            try
            {
                // When the condition is null, nothing is queried, and the object goes back with
                // neither IsSuccess nor Result set here.
                if (takeawayorderCondDto != null)
                {
                    // EF only pages sorted input, so OrderBy by Id must come before ToPagedList,
                    // which also keeps pages stable between calls. PagedList page numbers start at
                    // 1. For example, 45 rows with PageSize 20 and CurrentPageIndex 3 give
                    // PageCount 3 and 5 items on that page. A page number or size below 1 makes
                    // ToPagedList throw, and the catch below handles it.
                    var pageList = Repository.Query().OrderBy(o => o.Id).ToPagedList(takeawayorderCondDto.CurrentPageIndex, takeawayorderCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<TakeawayOrderDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<TakeawayOrderDto>()
                    };

                    // ToList materialises the page first; each entity is then converted with the
                    // entity-to-DTO map registered in the constructor.
                    pageList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<TakeawayOrderDto>(c)));

                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // Callers see only this fixed text, while the exception detail goes to the log.
                string msg = "查询takeaway_order列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public void UpdateTakeawayInfo(int orderId, decimal packagePrice, decimal deliveryPrice)
        {
            try
            {
                // Rows are matched on order_id rather than the Id key, and packagePrice is written
                // to takeaway_price. EF's ExecuteSqlCommand turns the {0}, {1} and {2}
                // placeholders into command parameters.
                string sqlTakeAwayUpdate = "update takeaway_order set takeaway_price={0}, deliver_price={1} where order_id={2}";
                // The statement runs at once, without SaveChanges, and bypasses the change
                // tracker, so entities already loaded into this context keep their old prices.
                CurrentDbContext.Database.ExecuteSqlCommand(sqlTakeAwayUpdate, packagePrice, deliveryPrice, orderId);
            }
            catch (Exception ex)
            {
                // The exception is only recorded here; the method returns normally, so the caller
                // cannot tell whether the update happened.
                Tool.TraceManager.SysLogsManager.Instance.AddError(ex, "EF UpdateTakeawayInfo", "");
            }
        }

        /// <summary>
        /// 更新TakeawayOrder
        /// </summary>
        /// <param name="TakeawayDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateTakeawayOrder(TakeawayOrderDto takeawayorderDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The whole DTO is mapped into a new entity, so every mapped column is written
                // from the DTO, not only the fields that changed.
                Repository.Update(Mapper.Map<TakeawayOrderEntity>(takeawayorderDto));
                // Success requires SaveChanges to report at least one affected row, so zero rows
                // also counts as failure, with no message.
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新takeaway_order出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 插入TakeawayOrder
        /// </summary>
        /// <param name="TakeawayDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertTakeawayOrder(TakeawayOrderDto takeawayorderDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The insert becomes visible to the database only when the SaveChanges on the next
                // line runs.
                Repository.Insert(Mapper.Map<TakeawayOrderEntity>(takeawayorderDto));
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加takeaway_order出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 删除TakeawayOrder
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteTakeawayOrder(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity passed to Delete; the row to remove is identified
                // by that key alone.
                Repository.Delete(new TakeawayOrderEntity { Id = id });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除takeaway_order出错";

                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        /// <summary>
        /// Returns the first row whose Order_id equals the argument, projected straight into a DTO
        /// without going through AutoMapper.
        /// </summary>
        public TakeawayOrderDto GetTakeawayInfo(int takeawayOrderId)
        {
            try
            {
                // AsNoTracking keeps this read-only projection out of the context; Order_id is
                // projected so the returned DTO carries the real order id.
                var model = Repository.GetDbSet().AsNoTracking()
                    .Where(it => it.Order_id == takeawayOrderId)
                    .Select(oe => new TakeawayOrderDto
                    {
                        Order_id = oe.Order_id,
                        User_id = oe.User_id,
                        Ontime = oe.Ontime,
                        Created = oe.Created,
                        Is_pay = oe.Is_pay,
                        Come_from = oe.Come_from,
                        Takeaway_price = oe.Takeaway_price,
                        Active_arr = oe.Active_arr,
                        Deliver_Price = oe.Deliver_Price,
                        Deliver_Type = oe.Deliver_Type,
                        Address = oe.Address,
                        Mark = oe.Mark,
                        Contact_name = oe.Contect_name,
                        Contact_phone = oe.Contect_phone,
                        Earnest = oe.Earnest,
                        Thirdpart_id = oe.Thirdpart_id,
                        Thirdpart_serial = oe.Thirdpart_serial
                    }).FirstOrDefault();

                // FirstOrDefault makes this null when no row has that Order_id.
                return model;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                // Null therefore means either that no order was found or that the query failed,
                // and the caller cannot distinguish the two.
                return null;
            }
        }

        /// <summary>
        /// 获得外卖信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public BaseDto<LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayGetOrderInfoDTO> GetTakeawayOrderInfo(int orderId)
        {
            // The result is pre-filled as successful with an empty TakeAwayInfo and Category, so
            // callers get non-null objects even when no order is found.
            var result = new BaseDto<LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayGetOrderInfoDTO>()
            {
                IsSuccess = true,
                Result = new LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayGetOrderInfoDTO()
                {
                    TakeAwayInfo = new LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayInfoDTO(),
                    Category = new List<LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayCategoryDTO>()
                }
            };

            try
            {
                // GetTakeawayInfo swallows its own exceptions and returns null, so a lookup
                // failure leaves IsSuccess true with the empty TakeAwayInfo.
                var data = GetTakeawayInfo(orderId);
                if (null != data)
                {
                    // The OrderId here comes from the Order_id copied by the projection above;
                    // Ontime is formatted down to the minute.
                    result.Result.TakeAwayInfo = new LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayInfoDTO
                    {
                        OrderId = data.Order_id.ToString(),
                        Ontime = data.Ontime.ToString("yyyy-MM-dd HH:mm"),
                        Address = data.Address,
                        ContactName = data.Contact_name,
                        ContactPhone = data.Contact_phone,
                        Mark = data.Mark,
                        DeliverPrice = data.Deliver_Price,
                        TakeawayPrice = data.Takeaway_price
                    };
                }

                //查询所有的套餐
                var dbSet = CurrentDbContext.Set<GoodsCategoryEntity>();
                // This lists all categories not marked deleted, whatever the order; Is_del == 0 is
                // the only filter.
                result.Result.Category = dbSet.Where(p => p.Is_del == 0).Select(p => new LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayCategoryDTO
                {
                    Id = p.Id,
                    Name = p.Name
                }).ToList();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                // Unlike the CRUD methods, this returns the raw exception message rather than a
                // fixed one.
                result.Message = ex.Message;
            }

            return result;
        }


    }
}
