/*
 * Handles voucher order records. Paged listing, update, insert and delete by id run through a
 * repository from RepositoryFactory, and GetVoucherOrder looks up one order by its number. The
 * CRUD methods convert between VoucherOrdersEntity and VoucherOrdersDto with AutoMapper and report
 * through BaseDto, logging any exception and setting a fixed Message instead of throwing.
 * GetVoucherOrder instead returns a DTO or null and sends any exception to
 * SystemValue.RecordAlertInfoLog, so a null result can mean either no match or a failed query.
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
using LorveZo.Tool.Config;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 抵用券下单记录表服务类。
    /// </summary>
    public class VoucherOrdersService
    {
        /// <summary>
        /// Created once in the constructor and used by every method, including the DbSet read in
        /// GetVoucherOrder.
        /// </summary>
        private IRepository<VoucherOrdersEntity> _repository;
        /// <summary>
        /// Initializes a new instance of the <see cref="VoucherOrdersService" /> class.
        /// </summary>
        public VoucherOrdersService()
        {
            // These maps live on AutoMapper's static Mapper and serve the paged query and the
            // write methods. GetVoucherOrder fills its DTO field by field and does not use them.
            Mapper.CreateMap<VoucherOrdersEntity, VoucherOrdersDto>();
            Mapper.CreateMap<VoucherOrdersDto, VoucherOrdersEntity>();
            _repository = RepositoryFactory<VoucherOrdersEntity>.GetRepository();
        }

        /// <summary>
        /// 查询抵用券下单记录表列表。
        /// </summary>
        public BaseDto<PageDto<VoucherOrdersDto>> QueryVoucherOrders(VoucherOrdersCondDto voucherordersCondDto)
        {
            var result = new BaseDto<PageDto<VoucherOrdersDto>>();
            try
            {
                
                if (voucherordersCondDto != null)
                {
                    var query = _repository.Query(null, null);
                    // Paging reads only CurrentPageIndex and PageSize, with pages numbered from 1.
                    // Entity Framework needs the Id ordering before the skip that paging emits.
                    // For example, 12 orders with PageSize 5 give PageCount 3, and page 3 holds
                    // the last 2. A page index or size below 1 throws inside ToPagedList and is
                    // handled by the catch.
                    var list = query.OrderBy(o => o.Id).ToPagedList(voucherordersCondDto.CurrentPageIndex, voucherordersCondDto.PageSize);
                    result.IsSuccess=true;
                    var data = new PageDto<VoucherOrdersDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<VoucherOrdersDto>()
                    };
                    list.ToList().ForEach(c => data.Items.Add(Mapper.Map<VoucherOrdersDto>(c)));
                    result.Result = data;
                }
                
            }
            catch (Exception ex)
            {
                const string errMessage = "查询c_voucher_orders列表出错";
                LogHelper.Instance.LogError(errMessage, ex);
                result.IsSuccess = false;
                result.Message = errMessage;
            }
            return result;
        }

        /// <summary>
        /// 更新抵用券下单记录表实体。
        /// </summary>
        /// <param name="voucherordersDto">The voucherorders dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> UpdateVoucherOrders(VoucherOrdersDto voucherordersDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<VoucherOrdersEntity>(voucherordersDto));
                // A save that reports zero affected rows gives IsSuccess false with Message left
                // unset, whereas an exception sets the Message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "更新c_voucher_orders出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 插入抵用券下单记录表实体。
        /// </summary>
        /// <param name="voucherordersDto">The voucherorders dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> InsertVoucherOrders(VoucherOrdersDto voucherordersDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<VoucherOrdersEntity>(voucherordersDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "添加c_voucher_orders出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 删除抵用券下单记录表实体。
        /// </summary>
        /// <param name="id">ID.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> DeleteVoucherOrders(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only the key is filled in, so the order is deleted by Id without being read
                // first.
                _repository.Delete(new VoucherOrdersEntity{Id=id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "删除c_voucher_orders出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        public VoucherOrdersDto GetVoucherOrder(string voucherNumber)
        {
            try
            {
                // The comparison on Number is translated to SQL, with the captured voucherNumber
                // sent as a query parameter.
                Expression<Func<VoucherOrdersEntity, bool>> predicate = it => it.Number == voucherNumber;

                // AsNoTracking leaves the result detached from the context. The projection selects
                // only the eight listed columns into the DTO, so any other DTO properties keep
                // their default values.
                var entity = _repository.GetDbSet().AsNoTracking().Where(predicate).Select(o => new VoucherOrdersDto 
                {
                    Id=o.Id,
                    Voucher_id=o.Voucher_id,
                    Active=o.Active,
                    Mobile=o.Mobile,
                    Number=o.Number,
                    Start_time=o.Start_time,
                    End_time=o.End_time,
                    Is_use=o.Is_use
                });

                // FirstOrDefault returns null when no order has this number. If several orders
                // share it, whichever row the database returns first is used, because no ordering
                // is applied.
                return entity == null ? null : entity.FirstOrDefault();

            }
            catch (Exception ex)
            {

                // Only the stack trace and message are recorded before null is returned, so the
                // exception never reaches the caller.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return null;
            }

            

        }
        
    }
}
