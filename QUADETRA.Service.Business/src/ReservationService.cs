/*
 * Serves ReservationEntity records to callers as ReservationDto objects: a paged listing plus
 * single-record insert, update and delete. Data passes from DTO to entity through AutoMapper on
 * the way in and back on the way out, using maps the constructor registers. Every database step
 * goes through the repository the constructor fetches. Each method catches all exceptions, logs
 * them and reports failure in the returned BaseDto.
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
    public class ReservationService
    {
        private IRepository<ReservationEntity> _repository;
        public ReservationService()
        {
            Mapper.CreateMap<ReservationEntity, ReservationDto>();
            Mapper.CreateMap<ReservationDto, ReservationEntity>();
            // The repository comes from RepositoryFactory, not from the caller, so this class has
            // no way to receive a different one.
            _repository = RepositoryFactory<ReservationEntity>.GetRepository();
        }

        public BaseDto<PageDto<ReservationDto>> QueryReservation(ReservationCondDto reservationCondDto)
        {
            var dto = new BaseDto<PageDto<ReservationDto>>();
            try
            {
                if (reservationCondDto != null)
                {
                    var query = _repository.Query();
                    // The whole table is ordered by Id and cut into one page; no condition field
                    // besides CurrentPageIndex and PageSize is read. With PageSize 20 and 41 rows,
                    // PageCount is 3 and the third page holds one item.
                    var list = query.OrderBy(o => o.Id).ToPagedList(reservationCondDto.CurrentPageIndex, reservationCondDto.PageSize);
                    dto.IsSuccess = true;
                    var result = new PageDto<ReservationDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<ReservationDto>()
                    };
                    // ToList materialises the page before each entity is mapped to a new
                    // ReservationDto.
                    list.ToList().ForEach(c => result.Items.Add(Mapper.Map<ReservationDto>(c)));
                    dto.Result = result;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "查询c_reservation列表出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 修改c_reservation
        /// </summary>
        /// <param name="reservationDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateReservation(ReservationDto reservationDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<ReservationEntity>(reservationDto), false);
                // A count of zero from SaveChanges is treated as failure without a Message, so
                // callers see IsSuccess false with no text.
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "更新c_reservation出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 添加c_reservation
        /// </summary>
        /// <param name="reservationDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertReservation(ReservationDto reservationDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<ReservationEntity>(reservationDto));
                dto.IsSuccess = _repository.SaveChanges()>0;
            }
            catch (Exception ex)
            {
                string errorMsg = "添加c_reservation出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 删除c_reservation
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteReservation(int id)
        {
            var dto = new BaseDto<int>();
            try
            {
                // Only the Id is set on the entity passed to Delete; its other properties keep
                // their default values.
                _repository.Delete(new ReservationEntity() { Id = id });
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // This fixed message stands in the result in place of the exception's own text;
                // the exception goes to the log.
                string errorMsg = "删除c_reservation出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }
    }
}
