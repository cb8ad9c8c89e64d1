/*
 * Reads and writes coupon usage records tied to orders through one repository that the constructor
 * creates, along with object maps between the record entity and its dto. The queries do three
 * things: page through all records, fetch the records of one order, or join an order's records
 * with their coupon definitions. The writes map a dto to a fresh entity and save at once. Paged
 * queries and writes wrap results in BaseDto with a success flag and a fixed message on failure.
 * The order lookups log failures and fall back to null or an empty list.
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
using LorveZo.Tool.Config;

namespace LorveZo.Service.Business
{
    public class MerchantEventCashCouponRecordService
    {
        /// <summary>
        /// Made once in the constructor and shared by every method, so all queries and saves of one
        /// instance go through the same repository and its context.
        /// </summary>
        private IRepository<MerchantEventCashCouponRecordEntity> _repository;

        /// <summary>
        /// 记录的DbContext
        /// </summary>
        public DbContext CurrentDbContext
        {
            get
            {
                // GetCashCouponRecordsPartProps takes the coupon set from this context, so both
                // sides of its join come from one context.
                return _repository.GetDbContext();
            }
        }

        /// <summary>
        /// 给当前MerchantEventCashCouponRecordEntity使用的数据生成DbSet,供外部统一调用SaveChanges方法保存
        /// </summary>
        /// <returns></returns>
        public DbSet<MerchantEventCashCouponRecordEntity> GetDbSet(DbContext dbContext)
        {
            // Builds a separate repository on the given context instead of using _repository, so
            // changes made through this set belong to that caller's context.
            return RepositoryFactory<MerchantEventCashCouponRecordEntity>.GetRepository(dbContext).GetDbSet();
        }

        public MerchantEventCashCouponRecordService()
        {
            // Registers both map directions in AutoMapper's static configuration on every
            // construction; each Mapper.Map call below depends on these maps.
            Mapper.CreateMap<MerchantEventCashCouponRecordEntity, MerchantEventCashCouponRecordDto>();
            Mapper.CreateMap<MerchantEventCashCouponRecordDto, MerchantEventCashCouponRecordEntity>();
            _repository = RepositoryFactory<MerchantEventCashCouponRecordEntity>.GetRepository(null);
        }

        //根据条件查询顾客的活动代金券列表
        public BaseDto<PageDto<MerchantEventCashCouponRecordDto>> QueryMerchantEventCashCouponRecord(MerchantEventCashCouponRecordCondDto merchanteventcashcouponrecordCondDto)
        {
            BaseDto<PageDto<MerchantEventCashCouponRecordDto>> returnValue = new BaseDto<PageDto<MerchantEventCashCouponRecordDto>>();
            try
            {
                // With a null condition nothing is queried: Result stays unset and IsSuccess keeps
                // its BaseDto default.
                if (merchanteventcashcouponrecordCondDto != null)
                {
                    IQueryable<MerchantEventCashCouponRecordEntity> retEntities = _repository.Query();
                    // Only the paging fields of the condition are used, so every record counts,
                    // and ordering by Id keeps pages stable. PagedList takes a 1-based page number
                    // and throws for a page or size below 1, which the catch reports as a failure.
                    // Example: 25 records, PageSize 10 and CurrentPageIndex 3 give PageCount 3 and
                    // records 21 to 25; page 4 gives an empty page.
                    IPagedList<MerchantEventCashCouponRecordEntity> pageList = retEntities.OrderBy(o => o.Id).ToPagedList(merchanteventcashcouponrecordCondDto.CurrentPageIndex, merchanteventcashcouponrecordCondDto.PageSize);
                    returnValue.IsSuccess = true;
                    var itemPageDto = new PageDto<MerchantEventCashCouponRecordDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<MerchantEventCashCouponRecordDto>()
                    };
                    // The page is loaded first, then each entity is mapped to a dto.
                    pageList.ToList().ForEach(c => itemPageDto.Items.Add(Mapper.Map<MerchantEventCashCouponRecordDto>(c)));
                    returnValue.Result = itemPageDto;
                }
            }
            catch (Exception e)
            {
                string errorMsg = "查询c_merchant_event_cash_coupon_record列表出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //根据订单id获取优惠券记录
        public List<MerchantEventCashCouponRecordDto> GetCashCouponRecords(int orderId)
        {
            List<MerchantEventCashCouponRecordDto> dtos = null;
            try
            {
                // AsNoTracking reads the rows without adding them to the context's change tracker.
                var ccrEntities = _repository.GetDbSet().AsNoTracking().Where(q => q.Order_id == orderId);
                // Mapping runs the query; an order with no records gives an empty list, while a
                // failure leaves dtos null after logging.
                dtos = Mapper.Map<List<MerchantEventCashCouponRecordDto>>(ccrEntities);
            }
            catch (Exception e)
            {
                LogHelper.Instance.LogError("GetCashCouponRecords", e);
            }
            return dtos;
        }

        /// <summary>
        /// 获取指定订单中使用的代金券相关信息（Number -使用数量  Sell_price -使用价格  Cate_no -编号  Name -名称）
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public List<CustomCashCouponRecord> GetCashCouponRecordsPartProps(int orderId)
        {
            try
            {
                // Taking the coupon set from the same context lets Entity Framework translate the
                // join into one query.
                var dbCoupon = CurrentDbContext.Set<MerchantEventCashCouponEntity>().AsNoTracking();
                // Inner join of record Event_id to coupon Id: records whose Event_id matches no
                // coupon are left out, and each match yields one row combining the record's price
                // and number with the coupon's Name, Par and Cate_no.
                var retrnValue = _repository.GetDbSet().AsNoTracking().Where(it => it.Order_id == orderId).Join(dbCoupon, o => o.Event_id, cc => cc.Id,
                        (o, cc) => new CustomCashCouponRecord
                        {
                            Id = o.Id,
                            Event_id = o.Event_id,
                            Sell_price = o.Sell_price,
                            Number = o.Number,
                            Name = cc.Name,
                            Par = cc.Par,
                            Cate_no = cc.Cate_no
                        });
                return retrnValue != null ? retrnValue.ToList() : new List<CustomCashCouponRecord>();
            }
            catch (Exception ex)
            {
                // A failure is logged with its stack trace and message and returns an empty list,
                // the same as an order with no records, so callers cannot tell the two apart.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return new List<CustomCashCouponRecord>();
            }
        }

        //修改顾客的活动代金券
        public BaseDto<int> UpdateMerchantEventCashCouponRecord(MerchantEventCashCouponRecordDto merchanteventcashcouponrecordDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // The entity is built from the dto alone rather than loaded from the database, so
                // the values passed to Update come only from the dto.
                _repository.Update(Mapper.Map<MerchantEventCashCouponRecordEntity>(merchanteventcashcouponrecordDto), false);
                // Success requires SaveChanges to report at least one affected row; zero rows
                // gives IsSuccess false with no Message.
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "更新c_merchant_event_cash_coupon_record出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //添加顾客的活动代金券
        public BaseDto<int> InsertMerchantEventCashCouponRecord(MerchantEventCashCouponRecordDto merchanteventcashcouponrecordDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // Result is not set here, so callers learn only whether at least one row was
                // written.
                _repository.Insert(Mapper.Map<MerchantEventCashCouponRecordEntity>(merchanteventcashcouponrecordDto));
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "添加c_merchant_event_cash_coupon_record出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //删除顾客的活动代金券
        public BaseDto<int> DeleteMerchantEventCashCouponRecord(int id)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // A stub entity holding only the Id is passed to Delete, so the row is not read
                // before removal.
                MerchantEventCashCouponRecordEntity merchanteventcashcouponrecordEntity = new MerchantEventCashCouponRecordEntity()
                {
                    Id = id
                };
                _repository.Delete(merchanteventcashcouponrecordEntity);
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "删除c_merchant_event_cash_coupon_record出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }
    }
}
