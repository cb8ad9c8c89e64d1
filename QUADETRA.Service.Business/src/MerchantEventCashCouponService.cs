/*
 * Reads and writes coupon event definitions through one repository made in the constructor, with
 * object maps between the entity and its dto. QueryCashCoupon fetches one definition by Id, and
 * the paged query lists all definitions. The write methods map a dto to a new entity, save at once
 * and report success as at least one changed row. Failures in the BaseDto methods are logged and
 * return IsSuccess false with a fixed message, while QueryCashCoupon logs and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class MerchantEventCashCouponService
    {
        /// <summary>
        /// Created once per instance; every method, and the set handed out by GetDbSet, go through
        /// it.
        /// </summary>
        private IRepository<MerchantEventCashCouponEntity> _repository;

        public MerchantEventCashCouponService()
        {
            // Registers both map directions in AutoMapper's static configuration each time a
            // service is constructed; the Mapper.Map calls below depend on them.
            Mapper.CreateMap<MerchantEventCashCouponEntity, MerchantEventCashCouponDto>();
            Mapper.CreateMap<MerchantEventCashCouponDto, MerchantEventCashCouponEntity>();
            _repository = RepositoryFactory<MerchantEventCashCouponEntity>.GetRepository(null);
        }

        public MerchantEventCashCouponDto QueryCashCoupon(int couponId)
        {
            MerchantEventCashCouponDto mdto = null;
            try
            {
                // Reads without change tracking and takes the first row whose Id matches, or null
                // when none does.
                var entities = _repository.GetDbSet().AsNoTracking().Where(q => q.Id == couponId).FirstOrDefault();
                // Mapping is skipped when nothing is found, so a missing Id and a failed query
                // both return null.
                if (entities != null)
                    mdto = Mapper.Map<MerchantEventCashCouponDto>(entities);
            }
            catch (Exception e)
            {
                LogHelper.Instance.LogError("QueryCashCoupon", e);
            }
            return mdto;
        }

        //根据条件查询优惠券活动列表
        public BaseDto<PageDto<MerchantEventCashCouponDto>> QueryMerchantEventCashCoupon(MerchantEventCashCouponCondDto merchanteventcashcouponCondDto)
        {
            BaseDto<PageDto<MerchantEventCashCouponDto>> returnValue = new BaseDto<PageDto<MerchantEventCashCouponDto>>();
            try
            {
                // A null condition skips the query and returns a BaseDto with no Result and
                // IsSuccess at its default.
                if (merchanteventcashcouponCondDto != null)
                {
                    IQueryable<MerchantEventCashCouponEntity> retEntities = _repository.Query();
                    // No filter is applied: the condition supplies only the 1-based page number
                    // and the page size. Ordering by Id keeps pages stable, and a page or size
                    // below 1 makes PagedList throw, which becomes a failure. Example: 7 coupons
                    // with PageSize 3 and page 2 give PageCount 3 and coupons 4 to 6.
                    IPagedList<MerchantEventCashCouponEntity> pageList = retEntities.OrderBy(o => o.Id).ToPagedList(merchanteventcashcouponCondDto.CurrentPageIndex, merchanteventcashcouponCondDto.PageSize);
                    returnValue.IsSuccess = true;
                    var itemPageDto = new PageDto<MerchantEventCashCouponDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<MerchantEventCashCouponDto>()
                    };
                    pageList.ToList().ForEach(c => itemPageDto.Items.Add(Mapper.Map<MerchantEventCashCouponDto>(c)));
                    returnValue.Result = itemPageDto;
                }
            }
            catch (Exception e)
            {
                string errorMsg = "查询c_merchant_event_cash_coupon列表出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //修改优惠券活动
        public BaseDto<int> UpdateMerchantEventCashCoupon(MerchantEventCashCouponDto merchanteventcashcouponDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // The entity handed to Update is built from the dto alone, not loaded first.
                _repository.Update(Mapper.Map<MerchantEventCashCouponEntity>(merchanteventcashcouponDto), false);
                // IsSuccess is true only when SaveChanges reports one or more affected rows; zero
                // rows gives false with no Message.
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "更新c_merchant_event_cash_coupon出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //添加优惠券活动
        public BaseDto<int> InsertMerchantEventCashCoupon(MerchantEventCashCouponDto merchanteventcashcouponDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // Result is not set, so callers learn only whether at least one row was written.
                _repository.Insert(Mapper.Map<MerchantEventCashCouponEntity>(merchanteventcashcouponDto));
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "添加c_merchant_event_cash_coupon出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //删除优惠券活动
        public BaseDto<int> DeleteMerchantEventCashCoupon(int id)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // Only the Id is set, so the row is removed without being read first.
                MerchantEventCashCouponEntity merchanteventcashcouponEntity = new MerchantEventCashCouponEntity()
                {
                    Id = id
                };
                _repository.Delete(merchanteventcashcouponEntity);
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "删除c_merchant_event_cash_coupon出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        public DbSet<MerchantEventCashCouponEntity> GetDbSet()
        {
            // Returns the set from this instance's repository rather than building a new one, so
            // queries on it use the same repository as the other methods.
            return _repository.GetDbSet();
        }
    }
}
