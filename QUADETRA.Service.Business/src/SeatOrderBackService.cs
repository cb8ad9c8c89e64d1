/*
 * Serves order records kept after payment: paged reading, plus insert, update and delete by a
 * string Id, each returning a BaseDto envelope. It holds its own repository from RepositoryFactory
 * rather than taking a DbContext, and all four methods use that field. AutoMapper turns entities
 * into SeatOrderBackDto for reads and turns DTOs into entities for writes. Every write stages one
 * entity and commits it with SaveChanges, and any exception is logged and becomes IsSuccess false
 * with a fixed message.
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
    /// 付款后订单查询表
    /// </summary>
    public class SeatOrderBackService
    {
        /// <summary>
        /// Fetched once for each service instance, and every query and write of that instance runs
        /// through it.
        /// </summary>
        private IRepository<SeatOrderBackEntity> _repository;

        public SeatOrderBackService()
        {
            Mapper.CreateMap<SeatOrderBackEntity, SeatOrderBackDto>();
            Mapper.CreateMap<SeatOrderBackDto, SeatOrderBackEntity>();
            // Building the service puts both maps in place before any method calls Mapper.Map.
            _repository = RepositoryFactory<SeatOrderBackEntity>.GetRepository();
        }

         /// <summary>
        /// 查询付款后订单查询表列表
        /// </summary>
        /// <param name="seatorderbackCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<SeatOrderBackDto>> QuerySeatOrderBack(SeatOrderBackCondDto seatorderbackCondDto)
        {
            BaseDto<PageDto<SeatOrderBackDto>> _seatorderbackDto = new BaseDto<PageDto<SeatOrderBackDto>>();
            try
            {
                if (seatorderbackCondDto != null)
                {
                    IQueryable<SeatOrderBackEntity> _seatorderbackList = _repository.Query();
                    // The order by Id is applied before paging, so each page is a fixed slice.
                    // Example: 12 orders with PageSize 5 and page 3 give orders 11 and 12, with
                    // PageCount 3. Page 4 would return an empty Items list.
                    IPagedList<SeatOrderBackEntity> _seatorderbackPageList = _seatorderbackList.OrderBy(o => o.Id).ToPagedList(seatorderbackCondDto.CurrentPageIndex, seatorderbackCondDto.PageSize);
                    // Success is set before the DTOs are built, so a mapping exception after this
                    // point still ends with IsSuccess false in the catch.
                    _seatorderbackDto.IsSuccess = true;
                    PageDto<SeatOrderBackDto> _page = new PageDto<SeatOrderBackDto> { 
                        ToalPage = _seatorderbackPageList.PageCount, 
                        CurrentPageIndex = _seatorderbackPageList.PageNumber, 
                        PageSize = _seatorderbackPageList.PageSize, 
                        TotalItem = _seatorderbackPageList.TotalItemCount ,
                        Items = new List<SeatOrderBackDto>()
                    };
                    _seatorderbackPageList.ToList().ForEach(c => _page.Items.Add(Mapper.Map<SeatOrderBackDto>(c)));
                    _seatorderbackDto.Result = _page;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged here, and this message is the only failure detail
                // callers receive.
                string strMsg = "查询seat_order_back列表出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatorderbackDto.IsSuccess = false;
                _seatorderbackDto.Message = strMsg;
            }
            return _seatorderbackDto;
        }

        /// <summary>
        /// 修改付款后订单查询表
        /// </summary>
        /// <param name="seatorderbackDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateSeatOrderBack(SeatOrderBackDto seatorderbackDto)
        {
            BaseDto<int> _seatorderbackDto = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a fresh entity and passed to Update, and nothing is loaded
                // from the store first.
                _repository.Update(Mapper.Map<SeatOrderBackEntity>(seatorderbackDto));
                // At least one affected row is needed for success.
                _seatorderbackDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "更新seat_order_back出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatorderbackDto.IsSuccess = false;
                _seatorderbackDto.Message = strMsg;
            }
            return _seatorderbackDto;
        }

        /// <summary>
        /// 添加付款后订单查询表
        /// </summary>
        /// <param name="seatorderbackDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertSeatOrderBack(SeatOrderBackDto seatorderbackDto)
        {
            BaseDto<int> _seatorderbackDto = new BaseDto<int>();
            try
            {
                // Result is not filled, so callers get only IsSuccess and, on failure, Message.
                _repository.Insert(Mapper.Map<SeatOrderBackEntity>(seatorderbackDto));
                _seatorderbackDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "添加seat_order_back出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatorderbackDto.IsSuccess = false;
                _seatorderbackDto.Message = strMsg;
            }
            return _seatorderbackDto;
        }

        /// <summary>
        /// 删除付款后订单查询表ById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteSeatOrderBack(string id)
        {
            // The key here is a string, unlike the integer keys that the other services take.
            BaseDto<int> _seatorderbackDto = new BaseDto<int>();
            try
            {
                // The entity passed to Delete holds only the Id, so the order is not read before
                // it is deleted.
                _repository.Delete(new SeatOrderBackEntity {Id = id});
                _seatorderbackDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "删除seat_order_back出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatorderbackDto.IsSuccess = false;
                _seatorderbackDto.Message = strMsg;
            }
            return _seatorderbackDto;
        }
    }
}
