/*
 * Manages room service price records: a paged list, plus insert, update and delete of one record
 * by Id, all returning a BaseDto envelope. The class works through the Repository property of
 * BaseService, which it builds from the optional DbContext. AutoMapper converts
 * RoomServicePricesEntity to its DTO when listing and converts the DTO back when writing. Each
 * write is followed directly by SaveChanges on the same repository, and a failure is logged and
 * reported through IsSuccess and Message.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;

using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using PagedList;
using System.Transactions;
using System.Data.Entity;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 房间服务设置价格
    /// </summary>
    public class RoomServicePricesService : BaseService<RoomServicePricesEntity>
    {
        /// <summary>
        /// Both map directions are needed: entity to DTO for the query, and DTO to entity for
        /// insert and update.
        /// </summary>
        public RoomServicePricesService(DbContext dbContext = null):base(dbContext)
        {
            Mapper.CreateMap<RoomServicePricesEntity, RoomServicePricesDto>();
            Mapper.CreateMap<RoomServicePricesDto, RoomServicePricesEntity>();
        }

         /// <summary>
        /// 查询房间服务设置价格列表
        /// </summary>
        /// <param name="roomservicepricesCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<RoomServicePricesDto>> QueryRoomServicePrices(RoomServicePricesCondDto roomservicepricesCondDto)
        {
            BaseDto<PageDto<RoomServicePricesDto>> _roomservicepricesDto = new BaseDto<PageDto<RoomServicePricesDto>>();
            try
            {
                // Without a condition there is no page number or size to use, so nothing is read
                // and Result stays unset.
                if (roomservicepricesCondDto != null)
                {
                    IQueryable<RoomServicePricesEntity> _roomservicepricesList = Repository.Query();
                    // Sorting by Id fixes which rows fall on each page from one call to the next.
                    // Example: 23 records with PageSize 5 and page 5 return records 21 to 23, with
                    // PageCount 5 and TotalItemCount 23.
                    IPagedList<RoomServicePricesEntity> _roomservicepricesPageList = _roomservicepricesList.OrderBy(o => o.Id).ToPagedList(roomservicepricesCondDto.CurrentPageIndex, roomservicepricesCondDto.PageSize);
                    _roomservicepricesDto.IsSuccess = true;
                    // The page metadata is read back from the paged list rather than copied from
                    // the request.
                    PageDto<RoomServicePricesDto> _page = new PageDto<RoomServicePricesDto> { 
                        ToalPage = _roomservicepricesPageList.PageCount, 
                        CurrentPageIndex = _roomservicepricesPageList.PageNumber, 
                        PageSize = _roomservicepricesPageList.PageSize, 
                        TotalItem = _roomservicepricesPageList.TotalItemCount ,
                        Items = new List<RoomServicePricesDto>()
                    };
                    // ToList loads just the current page, and then each entity is mapped and
                    // appended in Id order.
                    _roomservicepricesPageList.ToList().ForEach(c => _page.Items.Add(Mapper.Map<RoomServicePricesDto>(c)));
                    _roomservicepricesDto.Result = _page;
                }
            }
            catch (Exception ex)
            {
                // The message names the table, while the exception details go only to the log.
                string strMsg = "查询c_room_service_prices列表出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomservicepricesDto.IsSuccess = false;
                _roomservicepricesDto.Message = strMsg;
            }
            return _roomservicepricesDto;
        }

        /// <summary>
        /// 修改房间服务设置价格
        /// </summary>
        /// <param name="roomservicepricesDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateRoomServicePrices(RoomServicePricesDto roomservicepricesDto)
        {
            BaseDto<int> _roomservicepricesDto = new BaseDto<int>();
            try
            {
                // The DTO becomes a new entity object, so the repository receives every mapped
                // field of the record with that Id, not just the fields that changed.
                Repository.Update(Mapper.Map<RoomServicePricesEntity>(roomservicepricesDto));
                _roomservicepricesDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "更新c_room_service_prices出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomservicepricesDto.IsSuccess = false;
                _roomservicepricesDto.Message = strMsg;
            }
            return _roomservicepricesDto;
        }

        /// <summary>
        /// 添加房间服务设置价格
        /// </summary>
        /// <param name="roomservicepricesDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertRoomServicePrices(RoomServicePricesDto roomservicepricesDto)
        {
            BaseDto<int> _roomservicepricesDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<RoomServicePricesEntity>(roomservicepricesDto));
                // Result is left at its default, so only IsSuccess tells whether a row was
                // written.
                _roomservicepricesDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "添加c_room_service_prices出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomservicepricesDto.IsSuccess = false;
                _roomservicepricesDto.Message = strMsg;
            }
            return _roomservicepricesDto;
        }

        /// <summary>
        /// 删除房间服务设置价格ById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteRoomServicePrices(int id)
        {
            BaseDto<int> _roomservicepricesDto = new BaseDto<int>();
            try
            {
                // Only Id is filled on the entity passed to Delete, so the record is not fetched
                // first.
                Repository.Delete(new RoomServicePricesEntity {Id = id});
                _roomservicepricesDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "删除c_room_service_prices出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _roomservicepricesDto.IsSuccess = false;
                _roomservicepricesDto.Message = strMsg;
            }
            return _roomservicepricesDto;
        }
    }
}
