/*
 * Reads and writes voucher rows through one repository and returns them to callers as DTOs wrapped
 * in BaseDto results. The constructor registers the entity/DTO maps in AutoMapper's static Mapper,
 * and every Map call below depends on them, so construction must come first. The query, update,
 * insert and delete methods catch every exception, log a fixed message, and report failure through
 * IsSuccess and Message instead of throwing. GetVoucher works differently: it joins vouchers to
 * voucher orders by order number, fills the DTO by hand, and returns either a bare DTO or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using AutoMapper;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using LorveZo.Tool.Config;
using LorveZo.Service.Core;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class VouchersService 
    {
        /// <summary>
        /// 当前Service的仓储对象（每一个Service都会有一个）
        /// </summary>
        private IRepository<VouchersEntity> _repository;
        /// <summary>
        /// Both directions are registered because QueryVouchers maps entity to DTO, while
        /// UpdateVouchers and InsertVouchers map DTO to entity. The maps live in the static Mapper,
        /// so other code using Mapper shares them.
        /// </summary>
        public VouchersService()
        {
            //实体和DTO类转换注册
            Mapper.CreateMap<VouchersEntity, VouchersDto>();
            Mapper.CreateMap<VouchersDto, VouchersEntity>();
            //初始化仓储对象
            _repository = RepositoryFactory<VouchersEntity>.GetRepository(null);
        }
        /// <summary>
        /// 获取当前的Repository
        /// </summary>
        /// <returns>当前Service的仓储对象</returns>
        public IRepository<VouchersEntity> Repository
        {
            get { return _repository; }
        } 
        /// <summary>
        /// 查询优惠券列表
        /// </summary>
        /// <param name="vouchersCondDto">查询条件</param>
        /// <returns>返回执行结果以及分页的优惠券数据</returns>
        public BaseDto<PageDto<VouchersDto>> QueryVouchers(VouchersCondDto vouchersCondDto)
        {
            // This is created before the try so that every path returns it. With a null condition
            // nothing below runs, and IsSuccess and Result stay as constructed.
            BaseDto<PageDto<VouchersDto>> resultDto = new BaseDto<PageDto<VouchersDto>>();
            try
            {
                if (vouchersCondDto != null)
                {
                    // Ordering by Id fixes which rows land on each page. ToPagedList takes a
                    // 1-based page number: with 45 rows and PageSize 10, page 5 holds rows 41 to
                    // 45 and PageCount is 5. A page number or size below 1 makes PagedList throw,
                    // which ends in the catch.
                    var entityPages = _repository.Query(null).OrderBy(o => o.Id).ToPagedList(vouchersCondDto.CurrentPageIndex,vouchersCondDto.PageSize);
                    resultDto.IsSuccess = true;
                    var pageDto = new PageDto<VouchersDto>()
                    {
                        ToalPage = entityPages.PageCount,
                        CurrentPageIndex = entityPages.PageNumber,
                        PageSize = entityPages.PageSize,
                        TotalItem = entityPages.TotalItemCount,
                        Items = new List<VouchersDto>(),
                    };
                    // ToList runs the paged query once, and each entity is then converted with the
                    // map registered in the constructor.
                    entityPages.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<VouchersDto>(c)));
                    resultDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                // Query, paging and mapping failures all return this same text; the exception
                // itself goes only to the log.
                string message = "查询c_vouchers列表出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
           
        }

        /// <summary>
        /// 更新优惠券信息
        /// </summary>
        /// <param name="vouchersDto">传入的更新数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> UpdateVouchers(VouchersDto vouchersDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Update(Mapper.Map<VouchersEntity>(vouchersDto));
                // Success means SaveChanges reported at least one written row. Zero rows gives
                // IsSuccess false with no Message, and Result is never set.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "更新c_vouchers出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 插入优惠券信息
        /// </summary>
        /// <param name="vouchersDto">传入的插入数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> InsertVouchers(VouchersDto vouchersDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Insert(Mapper.Map<VouchersEntity>(vouchersDto));
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "添加c_vouchers出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 删除优惠券信息
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> DeleteVouchers(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // Only Id is filled in, so the repository gets a key-only stub rather than a
                // loaded row. The outcome is judged by the SaveChanges count alone.
                _repository.Delete(new VouchersEntity 
                {
                    Id = id,
                });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "删除c_vouchers出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }

        /// <summary>
        /// 获取用户优惠券信息
        /// </summary>
        /// <param name="voucherNumber">优惠券编号</param>
        /// <returns>返回优惠券信息</returns>
        public VouchersDto GetVoucher(string voucherNumber)
        {
            try
            {
                 // This query is only defined here and runs inside the join below. It is filtered
                 // to orders whose Number equals voucherNumber, and AsNoTracking keeps the rows
                 // out of change tracking.
                 var voucherOrders =  _repository.GetDbContext().Set<VoucherOrdersEntity>().AsNoTracking().
                       Where(it => it.Number == voucherNumber);
                 // Each voucher is paired with every matching order. FirstOrDefault takes one
                 // pair, and with no ordering nothing decides which one when several match.
                 var vouchers = (from o in _repository.GetDbSet().AsNoTracking()
                                 join cc in voucherOrders on o.Id equals cc.Voucher_id
                                 select new VouchersDto
                                 {
                                     // Fields are copied by hand rather than through the
                                     // registered map, so a DTO property not listed here keeps its
                                     // default value.
                                     Consume_times = o.Consume_times,
                                     Id = o.Id,
                                     Count = o.Count,
                                     Coupon_cash_type = o.Coupon_cash_type,
                                     Coupon_cash_value = o.Coupon_cash_value,
                                     Coupon_discount_value = o.Coupon_discount_value,
                                     Coupon_rule_type = o.Coupon_rule_type,
                                     End_time = o.End_time,
                                     Name = o.Name,
                                     Type = o.Type,
                                     Start_time = o.Start_time,
                                     Url = o.Url,
                                     User_id = o.User_id
                                 }).FirstOrDefault();
                return vouchers;
            }
            catch (Exception e)
            {
                // Errors are recorded and then reported as null, the same value as "no matching
                // order", so callers cannot tell a failure from a missing voucher.
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message);
                return null;
            }
        }
    }
}
