/*
 * Reads and writes seat rows, converting between SeatEntity and SeatDto with AutoMapper. It also
 * answers lookups for a seat's newest open order, its combine id, and its number and room. Paging,
 * update, insert and delete follow the same try/catch pattern as SeatOrderService: failures are
 * logged and returned as a BaseDto with IsSuccess false and a fixed message. The lookup methods do
 * not catch errors. SearchOrderIdBySeatId joins across the seat-order and order sets reached
 * through ServiceFactory.Intance.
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
    /// <summary>
    /// Seat service on BaseService; constructing it registers the seat maps that every Mapper.Map
    /// call here depends on.
    /// </summary>
    public class SeatService : BaseService<SeatEntity>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext"></param>
        public SeatService(System.Data.Entity.DbContext dbContext = null) : base(dbContext)
        {
            Mapper.CreateMap<SeatEntity, SeatDto>();
            Mapper.CreateMap<SeatDto, SeatEntity>(); 
        }

        /// <summary>
        /// 根据查询条件查询c_seat

        ///  <param name="seatCondDto">c_seat查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<SeatDto>> QuerySeat(SeatCondDto seatCondDto)
        {
            BaseDto<PageDto<SeatDto>> result = new BaseDto<PageDto<SeatDto>>();
            try
            {
                if (seatCondDto == null)
                    return result;
                //以下是linq 查询
                var allSeats = Repository.Query(null);
                // Ordered by Id so PagedList can page with Skip/Take. Pages start at 1, and a page
                // or size below 1 throws into the catch.
                IPagedList<SeatEntity> seatEntityList = allSeats.OrderBy(o => o.Id).ToPagedList(seatCondDto.CurrentPageIndex, seatCondDto.PageSize);
                result.IsSuccess = true;
                PageDto<SeatDto> pageResult = new PageDto<SeatDto>
                {
                    ToalPage = seatEntityList.PageCount,
                    CurrentPageIndex = seatEntityList.PageNumber,
                    PageSize = seatEntityList.PageSize,
                    TotalItem = seatEntityList.TotalItemCount,
                    Items = new List<SeatDto>()
                };
                seatEntityList.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<SeatDto>(c)));
                result.Result = pageResult;

            }
            catch (Exception exception)
            {
                string message = "查询c_seat列表出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 更新c_seat

        /// </summary>
        /// <param name="seatDto">c_seat实体</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> UpdateSeat(SeatDto seatDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The entity is built entirely from the DTO's values. Success means SaveChanges
                // reported at least one row, and Result stays at its default.
                Repository.Update(Mapper.Map<SeatEntity>(seatDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "更新c_seat出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加c_seat

        /// </summary>
        /// <param name="seatDto">c_seat实体</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> InsertSeat(SeatDto seatDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<SeatEntity>(seatDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "添加c_seat出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据Id删除c_seat

        /// </summary>
        /// <param name="id">c_seat的id</param>
        /// <returns>成功（true）失败（false）</returns>
        public BaseDto<int> DeleteSeat(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Delete by key through a stub entity that carries only Id.
                Repository.Delete(new SeatEntity { Id = id });
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception exception)
            {
                string message = "删除c_seat出错";
                LogHelper.Instance.LogError(message, exception);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
        /// <summary>
        /// Finds the newest open order on a seat. Seat_order links the seat to orders, only orders
        /// with Is_cancel and Is_done both 0 count, and the highest order id wins. For seat 5
        /// linked to orders 12 (done), 15 and 17, the result is 17; with no open order it returns
        /// 0.
        /// </summary>
        public int SearchOrderIdBySeatId(int seatId)
        {
            var orderId = 0;
            var resultEntity = Repository.GetDbSet().Where(p => p.Id == seatId);
            var queryResult = (from s in resultEntity
                               join so in ServiceFactory.Intance.SeatOrderServiceObj.Repository.GetDbSet() on s.Id equals so.Seat_id
                               join o in ServiceFactory.Intance.OrderServiceObj.GetDbSet().Where(p => p.Is_cancel == 0 && p.Is_done == 0) on so.Order_id equals o.Id
                               select new { so.Order_id }).OrderByDescending(p => p.Order_id).ToList();
            if (queryResult.Any())
            {
                orderId = queryResult.FirstOrDefault().Order_id;
            }
            return orderId;
        }
        /// <summary>
        /// Returns the seat's Combine_id, or the default of its type when no seat has that id;
        /// AsNoTracking keeps the read out of the change tracker.
        /// </summary>
        public int GetCombineId(int seatId)
        {
            return (from it in Repository.GetDbSet().AsNoTracking()
                    where it.Id == seatId
                    select it.Combine_id).FirstOrDefault();
        }

        /// <summary>
        /// 根据桌台ID查询桌台号与所在房间名称，没有该桌台时返回null
        /// </summary>
        public QuerySeatModel SearchSeatInfoBySeatId(int seatId)
        {
            // The group join with DefaultIfEmpty is a left join, so a seat whose C_room_type_id
            // matches no room is still returned, with RoomName null.
            return (from s in Repository.GetDbSet().AsNoTracking()
                    join r in CurrentDbContext.Set<RoomEntity>().AsNoTracking() on s.C_room_type_id equals r.Id into rooms
                    from r in rooms.DefaultIfEmpty()
                    where s.Id == seatId
                    select new QuerySeatModel { SeatId = s.Id, SeatNo = s.No, RoomName = r.Name }).FirstOrDefault();
        }
    }
}
