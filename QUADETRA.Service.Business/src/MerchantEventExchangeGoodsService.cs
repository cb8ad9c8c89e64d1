/*
 * Pages through, updates, inserts and deletes merchant event exchange goods records through one
 * generic repository obtained in the constructor. Entities and DTOs are converted by AutoMapper
 * maps that the constructor registers, so every method relies on construction having run first.
 * Each method runs inside a try block and reports through a BaseDto: IsSuccess carries the
 * outcome, and any exception is logged and turned into a fixed message naming the
 * c_merchant_event_exchange_goods table instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PagedList;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using AutoMapper;
using LorveZo.Service.Core;

namespace LorveZo.Service.Business
{
     public class MerchantEventExchangeGoodsService
    {
        private IRepository<MerchantEventExchangeGoodsEntity> _repository;
        
		 public MerchantEventExchangeGoodsService()
        {
			// Maps are registered both ways: entity to DTO for query results, DTO to entity for
			// update and insert; the static AutoMapper API keeps them in global configuration, so
			// each new service registers them again.
			Mapper.CreateMap<MerchantEventExchangeGoodsEntity, MerchantEventExchangeGoodsDto>();
            Mapper.CreateMap<MerchantEventExchangeGoodsDto, MerchantEventExchangeGoodsEntity>();
            _repository = RepositoryFactory<MerchantEventExchangeGoodsEntity>.GetRepository();
        }

		 /// <summary>
        /// 获取商户活动兑换商品列表
        /// </summary>
		/// <param name="merchanteventexchangegoodsCondDto">商户活动兑换商品列表查询条件</param>
        /// <returns>商户活动兑换商品列表查询结果</returns>
        public BaseDto<PageDto<MerchantEventExchangeGoodsDto>> QueryMerchantEventExchangeGoods(MerchantEventExchangeGoodsCondDto merchanteventexchangegoodsCondDto)
        {
            var baseDto = new BaseDto<PageDto<MerchantEventExchangeGoodsDto>>();
            try
            {
                // With a null condition the query is skipped and the returned BaseDto gets neither
                // Result nor Message; only CurrentPageIndex and PageSize are read, so no filter
                // narrows the rows.
                if (merchanteventexchangegoodsCondDto != null)
                {
                    var queryResult = _repository.Query();
                    // Ordering by Id gives paging a stable order; ToPagedList takes a 1-based page
                    // number, so 45 rows with PageSize 10 give PageCount 5 and page 2 holds rows
                    // 11 to 20; an index or size below 1 makes PagedList throw into the catch
                    // below.
                    var pageEntity = queryResult.OrderBy(o => o.Id).ToPagedList(merchanteventexchangegoodsCondDto.CurrentPageIndex, merchanteventexchangegoodsCondDto.PageSize);

                    //获取成功后进行数据转换
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<MerchantEventExchangeGoodsDto>()
                    {
                        ToalPage = pageEntity.PageCount,
                        CurrentPageIndex = pageEntity.PageNumber,
                        PageSize = pageEntity.PageSize,
                        TotalItem = pageEntity.TotalItemCount,
                        Items = new List<MerchantEventExchangeGoodsDto>()
                    };
                    // Only the current page's entities are mapped; a page past the end leaves
                    // Items empty while the totals still describe all rows.
                    pageEntity.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MerchantEventExchangeGoodsDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var message = "查询c_merchant_event_exchange_goods列表出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 更新商户活动兑换商品
        /// </summary>
		/// <param name="merchanteventexchangegoodsDto">商户活动兑换商品实体</param>
        /// <returns>商户活动兑换商品更新操作结果</returns>
        public BaseDto<int> UpdateMerchantEventExchangeGoods(MerchantEventExchangeGoodsDto merchanteventexchangegoodsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				// The DTO becomes a fresh entity instance, not one loaded from the store, so the
				// repository receives exactly the caller's values, including its Id.
				var merchantEventExchangeGoodsEntity = Mapper.Map<MerchantEventExchangeGoodsEntity>(merchanteventexchangegoodsDto);
                _repository.Update(merchantEventExchangeGoodsEntity);
                // Success means SaveChanges returned a count above zero; the int Result is left
                // unassigned.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_merchant_event_exchange_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 添加商户活动兑换商品
        /// </summary>
		/// <param name="merchanteventexchangegoodsDto">商户活动兑换商品实体</param>
        /// <returns>商户活动兑换商品插入操作结果</returns>
        public BaseDto<int> InsertMerchantEventExchangeGoods(MerchantEventExchangeGoodsDto merchanteventexchangegoodsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				var merchantEventExchangeGoodsEntity = Mapper.Map<MerchantEventExchangeGoodsEntity>(merchanteventexchangegoodsDto);
                _repository.Insert(merchantEventExchangeGoodsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_merchant_event_exchange_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 删除商户活动兑换商品
        /// </summary>
		/// <param name="id">商户活动兑换商品id</param>
        /// <returns>商户活动兑换商品插删除操作结果</returns>
        public BaseDto<int> DeleteMerchantEventExchangeGoods(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // A stub carrying only the Id is passed to Delete, so this method never loads the
                // row; whether a row was removed shows only in the count from SaveChanges.
                var merchanteventexchangegoodsEntity = new MerchantEventExchangeGoodsEntity() { Id = id };
                _repository.Delete(merchanteventexchangegoodsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_merchant_event_exchange_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
	
    }
}
