/*
 * Manages combine records and answers which seats in one combine currently have open orders. Paged
 * listing, insert, update and delete go through the inherited Repository with AutoMapper and turn
 * exceptions into a logged BaseDto failure. GetSeatList instead reads CurrentDbContext directly:
 * it loads the combine's seat links, then joins seats, seat orders, orders and rooms into one row
 * per seat and open order, and it lets exceptions propagate to the caller.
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
using System.Data.Entity;
using System.Transactions;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class CombineService : BaseService<CombineEntity>
    {
        public CombineService(DbContext dbContext = null)
            : base(dbContext)
        {            
             //实体配置
            Mapper.CreateMap<CombineEntity, CombineDto>();
            Mapper.CreateMap<CombineDto, CombineEntity>();
        }



        /// <summary>
        /// Builds a repository on the context passed in rather than on this service's own, so the
        /// returned set belongs to the caller's context.
        /// </summary>
        public DbSet<CombineEntity> GetDbSet(DbContext dbContext)
        {
            return RepositoryFactory<CombineEntity>.GetRepository(dbContext).GetDbSet();
        }

        public BaseDto<PageDto<CombineDto>> QueryCombine(CombineCondDto combineCondDto)
        {
            var baseDto = new BaseDto<PageDto<CombineDto>>();
            try
            {
                if (combineCondDto != null)
                {
                    var query = Repository.Query();
                    // OrderBy is needed before Skip-based paging. A page index or size below 1
                    // makes ToPagedList throw, and the error ends in the catch.
                    var result = query.OrderBy(o=>o.Id).ToPagedList(combineCondDto.CurrentPageIndex, combineCondDto.PageSize);
                    
                    baseDto.IsSuccess = true;
                    var page = new PageDto<CombineDto>{ToalPage = result.PageCount, CurrentPageIndex = result.PageNumber, PageSize = result.PageSize,TotalItem = result.TotalItemCount,Items = new List<CombineDto>()};
                    result.ToList().ForEach(c=>page.Items.Add(Mapper.Map<CombineDto>(c)));
                    baseDto.Result = page;
                }
            }
            catch (Exception ex)
            {
                var msg = "查询c_combine列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        public BaseDto<int> UpdateCombine(CombineDto combineDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<CombineEntity>(combineDto));
                
                // A save that affects no rows is reported as failure, but without any message.
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_combine出错";
                LogHelper.Instance.LogError(msg, ex);
                  baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertCombine(CombineDto combineDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<CombineEntity>(combineDto));
                
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_combine出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteCombine(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // The delete is addressed by an entity holding only Id; none of its other fields
                // are set.
                Repository.Delete(new CombineEntity{Id = id});
                
                baseDto.IsSuccess= Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_combine出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 查询并台下的各桌台及其未结账、未取消的订单
        /// </summary>
        /// <param name="combineId">并台ID</param>
        public List<QuerySeatModel> GetSeatList(int combineId)
        {
            // c_combine_seat keeps the seat id as text.
            var seatIds = CurrentDbContext.Set<CombineSeatEntity>().AsNoTracking().Where(p => p.Combine_id == combineId)
                .Select(p => p.Seat_id).ToList().Select(int.Parse).ToList();
            // Seat_id is parsed with int.Parse after ToList, in memory, because LINQ to Entities
            // cannot translate that call; a non-numeric value throws FormatException to the
            // caller. The inner joins keep only seats having an order with Is_cancel and Is_done
            // both 0, so a seat with two such orders yields two rows and a seat with none is
            // dropped. The room join is a left join, leaving RoomName null when nothing matches.
            // For example, links "3" and "7", where seat 3 has open order 12 and seat 7 has none,
            // give one row: SeatId 3, OrderId 12.
            return (from s in CurrentDbContext.Set<SeatEntity>().AsNoTracking().Where(p => seatIds.Contains(p.Id))
                    join so in CurrentDbContext.Set<SeatOrderEntity>().AsNoTracking() on s.Id equals so.Seat_id
                    join o in CurrentDbContext.Set<OrderEntity>().AsNoTracking().Where(p => p.Is_cancel == 0 && p.Is_done == 0) on so.Order_id equals o.Id
                    join r in CurrentDbContext.Set<RoomEntity>().AsNoTracking() on s.C_room_type_id equals r.Id into rooms
                    from r in rooms.DefaultIfEmpty()
                    select new QuerySeatModel { SeatId = s.Id, OrderId = so.Order_id, SeatNo = s.No, RoomName = r.Name }).ToList();
        }
    }
}
