/*
 * Gives callers paged listing, insert, update and delete of ReservationSeatEntity records, each
 * returning a BaseDto that carries a success flag, a message and, for listings, a page of
 * ReservationSeatDto. All methods share the repository obtained in the constructor and rely on the
 * two AutoMapper maps registered there, so the constructor must run before any mapping. Errors
 * never escape: they are logged and reported through the result.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorveZo.Service.Business
{
    public class ReservationSeatService
    {
        /// <summary>
        /// Filled once by the constructor from RepositoryFactory and used by every method of the
        /// instance; nothing below reassigns it.
        /// </summary>
        private IRepository<ReservationSeatEntity> _repository;
        public ReservationSeatService()
        {
            Mapper.CreateMap<ReservationSeatEntity, ReservationSeatDto>();
            Mapper.CreateMap<ReservationSeatDto, ReservationSeatEntity>();
            _repository = RepositoryFactory<ReservationSeatEntity>.GetRepository();
        }

        public BaseDto<PageDto<ReservationSeatDto>> QueryReservationSeat(ReservationSeatCondDto reservationseatCondDto)
        {
            var dto = new BaseDto<PageDto<ReservationSeatDto>>();
            try
            {
                if (reservationseatCondDto != null)
                {
                    var query = _repository.Query();
                    var list = query.OrderBy(o => o.Id).ToPagedList(reservationseatCondDto.CurrentPageIndex, reservationseatCondDto.PageSize);
                    // IsSuccess turns true before the page is mapped; if a Map call then throws,
                    // the catch block resets it to false and Result stays unset.
                    dto.IsSuccess = true;
                    // Page metadata is copied from the paged list rather than from the condition,
                    // and TotalItem counts all rows in the table, not just those on this page.
                    var result = new PageDto<ReservationSeatDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<ReservationSeatDto>()
                    };
                    list.ToList().ForEach(c => result.Items.Add(Mapper.Map<ReservationSeatDto>(c)));
                    dto.Result = result;
                }
            }
            catch (Exception ex)
            {
                // The caller sees only this fixed message; the exception details go to the log
                // through LogHelper.
                string errorMsg = "查询c_reservation_seat列表出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 修改c_reservation_seat
        /// </summary>
        /// <param name="reservationseatDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateReservationSeat(ReservationSeatDto reservationseatDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                // The DTO is mapped into a new entity object before Update, so the DTO instance
                // itself is never passed to the repository.
                _repository.Update(Mapper.Map<ReservationSeatEntity>(reservationseatDto), false);
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "更新c_reservation_seat出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 添加c_reservation_seat
        /// </summary>
        /// <param name="reservationseatDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertReservationSeat(ReservationSeatDto reservationseatDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<ReservationSeatEntity>(reservationseatDto));
                // Success is judged solely by SaveChanges reporting at least one affected row;
                // Result is left at its default.
                dto.IsSuccess = _repository.SaveChanges()>0;
            }
            catch (Exception ex)
            {
                string errorMsg = "添加c_reservation_seat出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 删除c_reservation_seat
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteReservationSeat(int id)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Delete(new ReservationSeatEntity() { Id = id });
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "删除c_reservation_seat出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }
    }
}
