/*
 * Provides paged listing, whole-record update, insert and delete for recharge payment records
 * through a generic repository. It also has a status update that finds a record by its Vcode and
 * writes the given status into Charge_ok. Entities and DTOs are converted through static
 * AutoMapper maps registered in the constructor. Whole-DTO writes report success only when
 * SaveChanges returns a positive count. The status update sets IsSuccess to true before it starts
 * and uses Result to show whether it found a record. Exceptions are logged and returned as
 * IsSuccess false with a fixed message.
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
    /// 支付宝或者是微信支付记录服务
    /// </summary>
    public class PaymentAliwxRechargeService
    {
        /// <summary>
        /// Created by RepositoryFactory in the constructor and shared by every method, so each
        /// SaveChanges call commits changes made through this one instance.
        /// </summary>
        private IRepository<PaymentAliwxRechargeEntity> _repository;

        public PaymentAliwxRechargeService()
        {
            // Registered on AutoMapper's static Mapper each time the service is constructed; the
            // list, update and insert methods need these maps before they can convert.
            Mapper.CreateMap<PaymentAliwxRechargeEntity, PaymentAliwxRechargeDto>();
            Mapper.CreateMap<PaymentAliwxRechargeDto, PaymentAliwxRechargeEntity>();
            _repository = RepositoryFactory<PaymentAliwxRechargeEntity>.GetRepository();
        }

        #region 支付宝或者是微信支付记录

        /// <summary>
        /// 查询支付宝或者是微信支付记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PaymentAliwxRechargeDto>> QueryPaymentAliwxRecharge(PaymentAliwxRechargeCondDto paymentaliwxrechargeCondDto)
        {
            var baseDto = new BaseDto<PageDto<PaymentAliwxRechargeDto>>();
            try
            {
                // A null condition object skips the query entirely, leaving IsSuccess unassigned
                // and Result empty without any Message.
                if (paymentaliwxrechargeCondDto != null)
                {
                    var result = _repository.Query();
                    // Sorting by Id before paging gives each page a fixed set of rows. Pages are
                    // 1-based: 30 records with PageSize 10 give PageCount 3, and page 2 holds
                    // records 11 to 20 in Id order. A page number or size below 1 throws inside
                    // PagedList and ends in the catch.
                    var list = result.OrderBy(o => o.Id).ToPagedList(paymentaliwxrechargeCondDto.CurrentPageIndex, paymentaliwxrechargeCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<PaymentAliwxRechargeDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<PaymentAliwxRechargeDto>()
                    };

                    // Only the rows of the requested page are mapped; totals come from the paged
                    // list, so TotalItem counts every record, not just this page.
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<PaymentAliwxRechargeDto>(c)));
                    baseDto.Result = pageDto;
                }

            }
            catch (Exception ex)
            {
                // Query, paging and mapping errors all end up here, logged with the exception and
                // reported through Message.
                var msg = "查询c_payment_aliwx_recharge列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        /// <summary>
        /// 更新支付宝或者是微信支付记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePaymentAliwxRecharge(PaymentAliwxRechargeDto paymentaliwxrechargeDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Maps the whole DTO to a fresh entity without reading the stored row, so every
                // mapped field, not just the changed ones, is passed to Update.
                _repository.Update(Mapper.Map<PaymentAliwxRechargeEntity>(paymentaliwxrechargeDto), false);
                // Success needs SaveChanges to report more than zero changes; otherwise IsSuccess
                // is false and no Message is set. Result stays at its default.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_payment_aliwx_recharge出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// Looks up the record whose Vcode equals vCode and stores status in its Charge_ok field.
        /// If several records share a Vcode, FirstOrDefault updates only the first one returned.
        /// </summary>
        public BaseDto<bool> UpdatePaymentScanRecordStatus(string vCode, int status)
        {
            var baseDto = new BaseDto<bool>();
            // Set up front, so a Vcode with no matching record still counts as success; callers
            // must check Result, which stays false in that case.
            baseDto.IsSuccess = true;
            try
            {
                var payment = _repository.Query(p => p.Vcode == vCode).FirstOrDefault();
                if (payment != null)
                {
                    payment.Charge_ok = status;
                    // The loaded entity is modified and passed back with Id as the key selector,
                    // so the stored row with that Id receives the new Charge_ok.
                    _repository.Update(payment, key => key.Id);

                    // The count from SaveChanges is not checked, so Result becomes true once a
                    // record was found and saving did not throw.
                    _repository.SaveChanges();
                    baseDto.Result = true;
                }
            }
            catch (Exception ex)
            {
                // A failed lookup or save turns the pre-set success into false and logs this text
                // with the exception.
                var msg = "更新c_payment_aliwx_recharge";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        #region 支付宝或者是微信支付记录

        /// <summary>
        /// 添加支付宝或者是微信支付记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPaymentAliwxRecharge(PaymentAliwxRechargeDto paymentaliwxrechargeDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Insert receives an entity mapped field by field from the DTO; success is read
                // from the SaveChanges count just after.
                _repository.Insert(Mapper.Map<PaymentAliwxRechargeEntity>(paymentaliwxrechargeDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_payment_aliwx_recharge出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion

        #region 支付宝或者是微信支付记录

        /// <summary>
        /// 删除支付宝或者是微信支付记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePaymentAliwxRecharge(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Deletes by key with a stub entity carrying only Id, without loading the record;
                // IsSuccess is true only when SaveChanges returns more than zero.
                _repository.Delete(new PaymentAliwxRechargeEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_payment_aliwx_recharge出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        #endregion
    }
}
