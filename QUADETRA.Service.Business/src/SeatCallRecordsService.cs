/*
 * Handles call records: paged reading, plus insert, update and delete of one record by Id, each
 * answering with a BaseDto envelope. This class keeps its own repository instead of inheriting
 * one. The constructor obtains it from RepositoryFactory without passing in a DbContext, and every
 * method uses that one field. Reads map entities to SeatCallRecordsDto through AutoMapper, and
 * writes map the DTO back to an entity, stage it and call SaveChanges at once. Exceptions are
 * logged and reported through IsSuccess and Message rather than thrown.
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
    /// 叫房记录Service
    /// </summary>
    public class SeatCallRecordsService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method of the instance, so staging and
        /// SaveChanges always go through the same repository.
        /// </summary>
        private IRepository<SeatCallRecordsEntity> _repository;

        public SeatCallRecordsService()
        {
            // The maps are registered before the repository is fetched, and both directions are
            // used below.
            Mapper.CreateMap<SeatCallRecordsEntity, SeatCallRecordsDto>();
            Mapper.CreateMap<SeatCallRecordsDto, SeatCallRecordsEntity>();
            _repository = RepositoryFactory<SeatCallRecordsEntity>.GetRepository();
        }

         /// <summary>
        /// 查询叫房记录列表
        /// </summary>
        /// <param name="seatcallrecordsCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<SeatCallRecordsDto>> QuerySeatCallRecords(SeatCallRecordsCondDto seatcallrecordsCondDto)
        {
            BaseDto<PageDto<SeatCallRecordsDto>> _seatcallrecordsDto = new BaseDto<PageDto<SeatCallRecordsDto>>();
            try
            {
                // With no condition, the method returns without querying and without a Result.
                if (seatcallrecordsCondDto != null)
                {
                    IQueryable<SeatCallRecordsEntity> _seatcallrecordsList = _repository.Query();
                    // PagedList counts pages from 1, and a page or size below 1 raises an
                    // exception that ends in the catch. Example: 7 records with PageSize 3 and
                    // page 3 give only record 7, with PageCount 3.
                    IPagedList<SeatCallRecordsEntity> _seatcallrecordsPageList = _seatcallrecordsList.OrderBy(o => o.Id).ToPagedList(seatcallrecordsCondDto.CurrentPageIndex, seatcallrecordsCondDto.PageSize);
                    _seatcallrecordsDto.IsSuccess = true;
                    PageDto<SeatCallRecordsDto> _page = new PageDto<SeatCallRecordsDto> { 
                        ToalPage = _seatcallrecordsPageList.PageCount, 
                        CurrentPageIndex = _seatcallrecordsPageList.PageNumber, 
                        PageSize = _seatcallrecordsPageList.PageSize, 
                        TotalItem = _seatcallrecordsPageList.TotalItemCount ,
                        Items = new List<SeatCallRecordsDto>()
                    };
                    // Each entity of the fetched page is mapped into a new DTO and added to Items
                    // in Id order.
                    _seatcallrecordsPageList.ToList().ForEach(c => _page.Items.Add(Mapper.Map<SeatCallRecordsDto>(c)));
                    _seatcallrecordsDto.Result = _page;
                }
            }
            catch (Exception ex)
            {
                string strMsg = "查询c_seat_call_records列表出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatcallrecordsDto.IsSuccess = false;
                _seatcallrecordsDto.Message = strMsg;
            }
            return _seatcallrecordsDto;
        }

        /// <summary>
        /// 修改叫房记录
        /// </summary>
        /// <param name="seatcallrecordsDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateSeatCallRecords(SeatCallRecordsDto seatcallrecordsDto)
        {
            BaseDto<int> _seatcallrecordsDto = new BaseDto<int>();
            try
            {
                // The repository receives the entity built from the DTO, and nothing is read from
                // the store to merge with it.
                _repository.Update(Mapper.Map<SeatCallRecordsEntity>(seatcallrecordsDto));
                // A count of 0 from SaveChanges is reported as failure even though no exception
                // occurred.
                _seatcallrecordsDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "更新c_seat_call_records出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatcallrecordsDto.IsSuccess = false;
                _seatcallrecordsDto.Message = strMsg;
            }
            return _seatcallrecordsDto;
        }

        /// <summary>
        /// 添加叫房记录
        /// </summary>
        /// <param name="seatcallrecordsDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertSeatCallRecords(SeatCallRecordsDto seatcallrecordsDto)
        {
            BaseDto<int> _seatcallrecordsDto = new BaseDto<int>();
            try
            {
                // Result stays at its default, and IsSuccess is the only outcome reported.
                _repository.Insert(Mapper.Map<SeatCallRecordsEntity>(seatcallrecordsDto));
                _seatcallrecordsDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strMsg = "添加c_seat_call_records出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatcallrecordsDto.IsSuccess = false;
                _seatcallrecordsDto.Message = strMsg;
            }
            return _seatcallrecordsDto;
        }

        /// <summary>
        /// 删除叫房记录ById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteSeatCallRecords(int id)
        {
            BaseDto<int> _seatcallrecordsDto = new BaseDto<int>();
            try
            {
                // The entity passed to Delete carries only the key, so deleting needs no earlier
                // read.
                _repository.Delete(new SeatCallRecordsEntity {Id = id});
                _seatcallrecordsDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // The handling matches the other methods: log the exception, mark the call failed
                // and return the fixed message.
                string strMsg = "删除c_seat_call_records出错";
                LogHelper.Instance.LogError(strMsg, ex);
                _seatcallrecordsDto.IsSuccess = false;
                _seatcallrecordsDto.Message = strMsg;
            }
            return _seatcallrecordsDto;
        }
    }
}
