/*
 * Reads and writes seat_order rows, each linking an order to a seat, and converts between
 * SeatOrderEntity and SeatOrderDto with AutoMapper. Each method except the seat lookup wraps its
 * work in a try/catch. The catch logs the error and returns a BaseDto with IsSuccess false and a
 * fixed message instead of throwing. Paging is offered twice: through LINQ with PagedList, and
 * through hand-written SQL in MySQL syntax (IFNULL, LIMIT offset,count). Writes through the
 * inherited Repository take effect when SaveChanges runs, while the bulk delete runs SQL directly
 * on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core;
using PagedList;
using LorveZo.Service.Core.Condto;
using AutoMapper;

namespace LorveZo.Service.Business
{
    public class SeatOrderService : BaseService<SeatOrderEntity>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext"></param>
        public SeatOrderService(System.Data.Entity.DbContext dbContext = null) : base(dbContext)
        {
            // The maps go into AutoMapper's static configuration, so every Mapper.Map call below
            // depends on this constructor having run; entity-to-DTO serves queries, and
            // DTO-to-entity serves insert and update.
            Mapper.CreateMap<SeatOrderEntity, SeatOrderDto>();
            Mapper.CreateMap<SeatOrderDto, SeatOrderEntity>(); 
        }

        /// <summary>
        /// 根据查询条件查询seat_order

        ///  <param name="seatorderCondDto">seat_order查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<SeatOrderDto>> QuerySeatOrder(SeatOrderCondDto seatorderCondDto)
        {
            BaseDto<PageDto<SeatOrderDto>> result = new BaseDto<PageDto<SeatOrderDto>>();
            try
            {
                // With a null condition no query runs, and IsSuccess, Result and Message stay at
                // their defaults.
                if (seatorderCondDto == null)
                    return result;
                //以下是linq 查询
                var allSeatOrders = Repository.Query(null);
                // Ordering by Id is needed because PagedList pages with Skip/Take, which Entity
                // Framework accepts only on sorted input. Pages are numbered from 1, and a page
                // number or size below 1 makes ToPagedList throw into the catch.
                IPagedList<SeatOrderEntity> seatorderEntityList = allSeatOrders.OrderBy(o => o.Id).ToPagedList(seatorderCondDto.CurrentPageIndex, seatorderCondDto.PageSize);
                result.IsSuccess = true;
                PageDto<SeatOrderDto> pageResult = new PageDto<SeatOrderDto>
                {
                    ToalPage = seatorderEntityList.PageCount,
                    CurrentPageIndex = seatorderEntityList.PageNumber,
                    PageSize = seatorderEntityList.PageSize,
                    TotalItem = seatorderEntityList.TotalItemCount,
                    Items = new List<SeatOrderDto>()
                };
                seatorderEntityList.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<SeatOrderDto>(c)));
                result.Result = pageResult;

            }
            catch (Exception exception)
            {
                string message = "查询seat_order列表出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据查询条件查询seat_order，使用sql语句实现

        ///  <param name="seatorderCondDto">seat_order查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<SeatOrderDto>> QuerySeatOrderBySql(SeatOrderCondDto seatorderCondDto)
        {
            BaseDto<PageDto<SeatOrderDto>> result = new BaseDto<PageDto<SeatOrderDto>>();
            try
            {
                if (seatorderCondDto == null)
                    return result;

                // The query has no WHERE; rows are ordered by id and only the requested page is
                // loaded, with page numbers starting at 1.
                var selectSql = "SELECT\r\n                    seat_order.client_id,\r\n                    seat_order.order_id,\r\n                    IFNULL(seat_order.id,0) as id,\r\n                    seat_order.seat_id,\r\n                    seat_order.persons,\r\n                    seat_order.earnest,\r\n                    seat_order.cancel_reason\r\n                    FROM\r\n                    seat_order";
                selectSql += " ORDER BY seat_order.id LIMIT {0},{1}";
                // The offset comes from the 1-based page: page 3 with size 10 gives LIMIT 20,10,
                // rows 21 to 30. SqlQuery is deferred, so this SQL runs only when it is enumerated
                // below.
                var toListResult=Repository.GetDbContext().Database.SqlQuery<SeatOrderEntity>(selectSql, (seatorderCondDto.CurrentPageIndex - 1) * seatorderCondDto.PageSize, seatorderCondDto.PageSize);

                string countSql = string.Format("select count(1) as TotalCount from seat_order");
                // The count covers the whole table, matching the unfiltered page query.
                int totalCount = Repository.GetDbContext().Database.SqlQuery<int>(countSql).FirstOrDefault();
                Repository.SaveChanges();

                result.IsSuccess = true;
                // ToalPage is a ceiling division: 25 rows at size 10 give (25 + 9) / 10 = 3 pages,
                // and a PageSize of 0 throws here and ends in the catch. Index and size are echoed
                // from the request rather than read from a paged list.
                PageDto<SeatOrderDto> pageResult = new PageDto<SeatOrderDto>
                {
                    ToalPage = (totalCount + seatorderCondDto.PageSize - 1) / seatorderCondDto.PageSize,
                    CurrentPageIndex = seatorderCondDto.CurrentPageIndex,
                    PageSize = seatorderCondDto.PageSize,
                    TotalItem = totalCount,
                    Items = new List<SeatOrderDto>()
                };
                if(toListResult!=null)
                toListResult.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<SeatOrderDto>(c))); ;
                result.Result = pageResult;

            }
            catch (Exception exception)
            {
                string message = "查询seat_order列表出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 更新seat_order

        /// </summary>
        /// <param name="seatorderDto">seat_order实体</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> UpdateSeatOrder(SeatOrderDto seatorderDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The entity is built entirely from the DTO's values. Success means SaveChanges
                // reported at least one affected row, and Result stays at its default.
                Repository.Update(Mapper.Map<SeatOrderEntity>(seatorderDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "更新seat_order出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加seat_order

        /// </summary>
        /// <param name="seatorderDto">seat_order实体</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> InsertSeatOrder(SeatOrderDto seatorderDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Same pattern as update: the mapped entity is inserted, and success requires
                // SaveChanges to report a row.
                Repository.Insert(Mapper.Map<SeatOrderEntity>(seatorderDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "添加seat_order出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据Id删除seat_order

        /// </summary>
        /// <param name="id">seat_order的id</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> DeleteSeatOrder(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is set, so the row is addressed by key without loading it first.
                Repository.Delete(new SeatOrderEntity { Id = id });
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "删除seat_order出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
        /// <summary>
        /// Removes every seat_order row with one statement that runs immediately, outside the
        /// change tracker, and stores the affected-row count in Result. Success is true even when
        /// the table was already empty.
        /// </summary>
        public BaseDto<int> DeleteSeatOrderAllBySql()
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                result.Result = Repository.GetDbContext().Database.ExecuteSqlCommand("delete from seat_order");
                Repository.SaveChanges();
                result.IsSuccess = true; ;
            }
            catch (Exception exception)
            {
                string message = "删除seat_order出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
        /// <summary>
        /// Returns the seat of the first seat_order found for orderId, or 0 when none exists. With
        /// no ordering, the database decides which row wins when an order has several. Errors are
        /// not caught here.
        /// </summary>
        public int SearchSeatIdByOrderId(int orderId)
        {
            var entity=Repository.GetDbSet().Where(p => p.Order_id == orderId).FirstOrDefault();
            if (entity != null)
            {
                return entity.Seat_id;
            }
            return 0;
        }
    }
}
