/*
 * Gives paged listing, single-row insert, update and delete, and a delete-all for rooms, each
 * wrapped in a BaseDto envelope instead of throwing. All methods act through the Repository
 * inherited from BaseService, which is built from the optional DbContext given to the constructor.
 * AutoMapper turns entities into RoomDto on reads and turns DTOs into entities before writes. Each
 * write is committed at once by SaveChanges, and its affected-row count decides success.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 房间Service
    /// </summary>
    public class RoomService :BaseService<RoomEntity>
    {
        /// <summary>
        /// Passing null leaves the choice of context to BaseService. Both maps are registered on
        /// AutoMapper's static configuration each time an instance is built, and every Mapper.Map
        /// call below depends on them.
        /// </summary>
        public RoomService(DbContext dbContext = null):base(dbContext)
        {
            Mapper.CreateMap<RoomEntity, RoomDto>();
            Mapper.CreateMap<RoomDto, RoomEntity>();
        }

         /// <summary>
        /// 查询房间列表
        /// </summary>
        /// <param name="roomCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<RoomDto>> QueryRoom(RoomCondDto roomCondDto)
        {
            BaseDto<PageDto<RoomDto>> _roomDto = new BaseDto<PageDto<RoomDto>>();
            try
            {
                // A null condition skips the query, so the envelope returns as constructed, with
                // no Result.
                if (roomCondDto != null)
                {
                    IQueryable<RoomEntity> _roomList = Repository.Query();
                    // PagedList pages start at 1, and a page number or size below 1 makes
                    // ToPagedList throw into the catch. Ordering by Id lets Entity Framework skip
                    // rows in a fixed order. Example: 45 rooms, PageSize 10 and page 2 give rooms
                    // 11 to 20, with PageCount 5 and TotalItemCount 45.
                    IPagedList<RoomEntity> _roomPageList = _roomList.OrderBy(o => o.Id).ToPagedList(roomCondDto.CurrentPageIndex, roomCondDto.PageSize);
                    _roomDto.IsSuccess = true;
                    PageDto<RoomDto> _page = new PageDto<RoomDto> { 
                        ToalPage = _roomPageList.PageCount, 
                        CurrentPageIndex = _roomPageList.PageNumber, 
                        PageSize = _roomPageList.PageSize, 
                        TotalItem = _roomPageList.TotalItemCount ,
                        Items = new List<RoomDto>()
                    };
                    _roomPageList.ToList().ForEach(c => _page.Items.Add(Mapper.Map<RoomDto>(c)));
                    _roomDto.Result = _page;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers see the failure only
                // through IsSuccess and Message.
                string strMsg = "查询c_room列表出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomDto.IsSuccess = false;
                _roomDto.Message = strMsg;
            }
            return _roomDto;
        }

        /// <summary>
        /// 修改房间
        /// </summary>
        /// <param name="roomDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateRoom(RoomDto roomDto)
        {
            BaseDto<int> _roomDto = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<RoomEntity>(roomDto));
                // Success needs at least one affected row. A count of zero is a failure even
                // though no exception was raised.
                _roomDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "更新c_room出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomDto.IsSuccess = false;
                _roomDto.Message = strMsg;
            }
            return _roomDto;
        }

        /// <summary>
        /// 添加房间
        /// </summary>
        /// <param name="roomDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertRoom(RoomDto roomDto)
        {
            BaseDto<int> _roomDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<RoomEntity>(roomDto));
                _roomDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "添加c_room出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomDto.IsSuccess = false;
                _roomDto.Message = strMsg;
            }
            return _roomDto;
        }

        /// <summary>
        /// 删除房间ById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteRoom(int id)
        {
            BaseDto<int> _roomDto = new BaseDto<int>();
            try
            {
                // The entity handed over holds only the Id, so the row is not loaded before it is
                // deleted.
                Repository.Delete(new RoomEntity {Id = id});
                _roomDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "删除c_room出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomDto.IsSuccess = false;
                _roomDto.Message = strMsg;
            }
            return _roomDto;
        }
        /// <summary>
        /// 删除房间所有
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeleteRoomAll()
        {
            BaseDto<int> _roomDto = new BaseDto<int>();
            try
            {
                // Because the null is typed, the call binds to the Delete overload that takes an
                // expression rather than the one that takes an entity.
                Expression<Func<RoomEntity, bool>> _allRooms = null;
                Repository.Delete(_allRooms);
                // Unlike the other writes, Result holds the affected-row count, and success does
                // not require that count to be above 0.
                _roomDto.Result = Repository.SaveChanges();
                _roomDto.IsSuccess =true;
            }
            catch (Exception ex)
            {
                string strMsg = "删除c_room出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomDto.IsSuccess = false;
                _roomDto.Message = strMsg;
            }
            return _roomDto;
        }
    }
}
