/*
 * Manages payment records through a generic repository. It offers paged listing, a lookup of one
 * record by platform name and platform id, and a status change for the record linked to a platform
 * id. It also offers whole-record update, insert and delete. Entities and DTOs are converted
 * through static AutoMapper maps registered in the constructor. The single lookup and the status
 * change start with IsSuccess true, so a missing record is not a failure; they show it through a
 * null or false Result. Whole-DTO writes succeed only when SaveChanges returns a positive count,
 * and every exception is logged and mapped to IsSuccess false with a fixed message.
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
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 交费记录服务
    /// </summary>
    public class PaymentRecordService
    {
        /// <summary>
        /// Created once in the constructor and used by every method, so a method's changes are
        /// committed by its own SaveChanges call on this instance.
        /// </summary>
        private IRepository<PaymentRecordEntity> _repository;

        public PaymentRecordService()
        {
            // Each construction registers both maps on AutoMapper's static Mapper; every
            // Mapper.Map call in the class depends on them.
            Mapper.CreateMap<PaymentRecordEntity, PaymentRecordDto>();
            Mapper.CreateMap<PaymentRecordDto, PaymentRecordEntity>();
            _repository = RepositoryFactory<PaymentRecordEntity>.GetRepository();
        }

        #region 交费记录

        /// <summary>
        /// 查询交费记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PaymentRecordDto>> QueryPaymentRecord(PaymentRecordCondDto paymentrecordCondDto)
        {
            var baseDto = new BaseDto<PageDto<PaymentRecordDto>>();
            try
            {
                // A null condition object means no query runs: IsSuccess is not assigned and
                // Result stays unset, with no Message.
                if (paymentrecordCondDto != null)
                {
                    var result = _repository.Query();
                    // Ordering by Id gives the paging a fixed row order. Page numbers start at 1:
                    // with 7 records and PageSize 3, PageCount is 3 and page 3 holds only the
                    // seventh record. A page number or size under 1 throws in PagedList and is
                    // reported through the catch.
                    var list = result.OrderBy(o => o.Id).ToPagedList(paymentrecordCondDto.CurrentPageIndex, paymentrecordCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<PaymentRecordDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<PaymentRecordDto>()
                    };

                    // Maps only the rows on the requested page; an index beyond the last page
                    // leaves Items empty while TotalItem still counts all records.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<PaymentRecordDto>(c)));
                    baseDto.Result = pageDto;
                }

            }
            catch (Exception ex)
            {
                // Covers failures in the query, paging and mapping alike; the text goes to the log
                // with the exception and into Message.
                var msg = "查询c_payment_record列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// Finds one record by both platform name and Platform_id and returns it as a DTO, or a
        /// null Result when none matches. With several matches, FirstOrDefault returns whichever
        /// comes first.
        /// </summary>
        public BaseDto<PaymentRecordDto> QueryPaymentRecord(string platform,int platformId)
        {
            var baseDto = new BaseDto<PaymentRecordDto>();
            // Success is assumed before the lookup, so "not found" and "found" both return
            // IsSuccess true and differ only in Result.
            baseDto.IsSuccess = true;
            try
            {
                var entity = _repository.Query(q => q.Platform == platform && q.Platform_id==platformId).FirstOrDefault();
                 if (entity != null)
                     baseDto.Result = Mapper.Map<PaymentRecordDto>(entity);
            }
            catch (Exception ex)
            {
                // Uses the same text as the list query, so log entries alone do not tell the two
                // lookups apart.
                var msg = "查询c_payment_record列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// Matches on Platform_id and on the platform of the member scan recharge, its only caller,
        /// as the lookup above matches on both: other platforms' records can hold the same id.
        /// </summary>
        public BaseDto<bool> UpdatePaymentRecordStatus(int platformId, string status)
        {
            var baseDto = new BaseDto<bool>();
            // Not finding a record still leaves IsSuccess true; Result stays false unless a
            // matching record is found and saved.
            baseDto.IsSuccess = true;
            try
            {
                // FirstOrDefault picks a single record, so if several share this platform and id,
                // only the first one returned gets the new status.
                var record = _repository.Query(q => q.Platform == "client_scan_recharge" && q.Platform_id == platformId).FirstOrDefault();
                if (record != null)
                {
                    record.Status = status;
                    // The tracked entity read above is changed in place and passed back with Id as
                    // the key selector, so only that row's Status changes.
                    _repository.Update(record, key => key.Id);

                    // The returned change count is ignored; reaching the next line without an
                    // exception is enough for Result to be true.
                    _repository.SaveChanges();
                    baseDto.Result = true;
                }
            }
            catch (Exception ex)
            {
                var msg = "更新c_payment_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 交费记录

        /// <summary>
        /// 更新交费记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePaymentRecord(PaymentRecordDto paymentrecordDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Maps the full DTO to a new entity without reading the stored row first, so all
                // mapped fields are passed on as the caller filled them.
                _repository.Update(Mapper.Map<PaymentRecordEntity>(paymentrecordDto), false);
                // IsSuccess is true only when SaveChanges reports at least one change; a zero
                // count yields false with no Message, and Result is never set.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_payment_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 交费记录

        /// <summary>
        /// 添加交费记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPaymentRecord(PaymentRecordDto paymentrecordDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // The entity to insert is built wholly from the DTO; success then depends on
                // SaveChanges returning a positive count.
                _repository.Insert(Mapper.Map<PaymentRecordEntity>(paymentrecordDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_payment_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 交费记录

        /// <summary>
        /// 删除交费记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePaymentRecord(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Deletes with a stub entity holding only Id instead of loading the record first;
                // success again needs SaveChanges to return more than zero.
                _repository.Delete(new PaymentRecordEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_payment_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion
    }
}
