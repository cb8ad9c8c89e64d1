/*
 * Lists, updates, inserts and deletes discount event records through one repository created in the
 * constructor, with AutoMapper maps between the entity and its dto. The paged query returns all
 * records a page at a time. Each write maps or builds an entity, saves immediately and counts
 * success as at least one changed row. Each method catches its exceptions and logs them with a
 * fixed message. It then returns a BaseDto with IsSuccess false and that message, so callers read
 * failures from the flag rather than from exceptions.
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
    public class MerchantEventDiscountService
    {
        /// <summary>
        /// Shared by all methods of the instance, so they use one repository and its context.
        /// </summary>
        private IRepository<MerchantEventDiscountEntity> _repository;

        public MerchantEventDiscountService()
        {
            // Registers both directions in the static AutoMapper configuration on each
            // construction; the Map calls in the query, update and insert rely on them.
            Mapper.CreateMap<MerchantEventDiscountEntity, MerchantEventDiscountDto>();
            Mapper.CreateMap<MerchantEventDiscountDto, MerchantEventDiscountEntity>();
            _repository = RepositoryFactory<MerchantEventDiscountEntity>.GetRepository(null);
        }

        //根据条件查询折扣活动列表
        public BaseDto<PageDto<MerchantEventDiscountDto>> QueryMerchantEventDiscount(MerchantEventDiscountCondDto merchanteventdiscountCondDto)
        {
            BaseDto<PageDto<MerchantEventDiscountDto>> returnValue = new BaseDto<PageDto<MerchantEventDiscountDto>>();
            try
            {
                // A null condition returns a BaseDto without Result and with IsSuccess left at its
                // default.
                if (merchanteventdiscountCondDto != null)
                {
                    IQueryable<MerchantEventDiscountEntity> retEntities = _repository.Query();
                    // Only paging values from the condition are used, so all discount records
                    // count, and ordering by Id keeps page contents stable. PagedList expects a
                    // page number from 1 and a size of at least 1 and throws otherwise, which the
                    // catch reports as a failure. Example: 10 records, PageSize 4 and page 3 give
                    // PageCount 3 and records 9 and 10.
                    IPagedList<MerchantEventDiscountEntity> pageList = retEntities.OrderBy(o => o.Id).ToPagedList(merchanteventdiscountCondDto.CurrentPageIndex, merchanteventdiscountCondDto.PageSize);
                    returnValue.IsSuccess = true;
                    var itemPageDto = new PageDto<MerchantEventDiscountDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<MerchantEventDiscountDto>()
                    };
                    // Page entities are mapped one by one into the dto list after the page is
                    // loaded.
                    pageList.ToList().ForEach(c => itemPageDto.Items.Add(Mapper.Map<MerchantEventDiscountDto>(c)));
                    returnValue.Result = itemPageDto;
                }
            }
            catch (Exception e)
            {
                string errorMsg = "查询c_merchant_event_discount列表出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //修改折扣活动
        public BaseDto<int> UpdateMerchantEventDiscount(MerchantEventDiscountDto merchanteventdiscountDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // The entity is built from the dto without reading the row first, so the values
                // passed on are whatever the dto carries.
                _repository.Update(Mapper.Map<MerchantEventDiscountEntity>(merchanteventdiscountDto), false);
                // Zero affected rows counts as failure but leaves Message unset, unlike the
                // exception path.
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "更新c_merchant_event_discount出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //添加折扣活动
        public BaseDto<int> InsertMerchantEventDiscount(MerchantEventDiscountDto merchanteventdiscountDto)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<MerchantEventDiscountEntity>(merchanteventdiscountDto));
                // Result is not set, so callers learn only whether at least one row was written.
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "添加c_merchant_event_discount出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }

        //删除折扣活动
        public BaseDto<int> DeleteMerchantEventDiscount(int id)
        {
            BaseDto<int> returnValue = new BaseDto<int>();
            try
            {
                // A stub entity with only the Id is passed to Delete, so deletion needs no prior
                // read.
                MerchantEventDiscountEntity merchanteventdiscountEntity = new MerchantEventDiscountEntity()
                {
                    Id = id
                };
                _repository.Delete(merchanteventdiscountEntity);
                returnValue.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string errorMsg = "删除c_merchant_event_discount出错";
                LogHelper.Instance.LogError(errorMsg, e);
                returnValue.IsSuccess = false;
                returnValue.Message = errorMsg;
            }
            return returnValue;
        }
    }
}
