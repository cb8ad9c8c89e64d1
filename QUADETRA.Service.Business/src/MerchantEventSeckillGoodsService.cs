/*
 * Pages through, updates, inserts and deletes merchant seckill goods records via a repository
 * taken from RepositoryFactory in the constructor, which also registers the entity and DTO maps
 * that all four methods use. Every method catches its own exceptions, logs them, and returns a
 * BaseDto whose IsSuccess and Message describe the outcome; writes count as successful only when
 * SaveChanges reports affected rows.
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
     public class MerchantEventSeckillGoodsService
    {
        private IRepository<MerchantEventSeckillGoodsEntity> _repository;
        
		 public MerchantEventSeckillGoodsService()
        {
			// The reverse map is what update and insert use to build entities from incoming DTOs.
			Mapper.CreateMap<MerchantEventSeckillGoodsEntity, MerchantEventSeckillGoodsDto>();
            Mapper.CreateMap<MerchantEventSeckillGoodsDto, MerchantEventSeckillGoodsEntity>();
            _repository = RepositoryFactory<MerchantEventSeckillGoodsEntity>.GetRepository();
        }

		 /// <summary>
        /// 获取商户秒杀活动件管理列表
        /// </summary>
		/// <param name="merchanteventseckillgoodsCondDto">商户秒杀活动件管理列表查询条件</param>
        /// <returns>商户秒杀活动件管理列表查询结果</returns>
        public BaseDto<PageDto<MerchantEventSeckillGoodsDto>> QueryMerchantEventSeckillGoods(MerchantEventSeckillGoodsCondDto merchanteventseckillgoodsCondDto)
        {
            var baseDto = new BaseDto<PageDto<MerchantEventSeckillGoodsDto>>();
            try
            {
                // A null condition skips the query entirely, returning a BaseDto with no Result
                // and no Message set here.
                if (merchanteventseckillgoodsCondDto != null)
                {
                    var queryResult = _repository.Query();
                    // Rows are ordered by Id and cut into 1-based pages, for example 23 rows with
                    // PageSize 5 give 5 pages, the last holding 3 rows; a page index or size under
                    // 1 makes PagedList throw, which the catch turns into a failed result.
                    var pageEntity = queryResult.OrderBy(o => o.Id).ToPagedList(merchanteventseckillgoodsCondDto.CurrentPageIndex, merchanteventseckillgoodsCondDto.PageSize);

                    //获取成功后进行数据转换
                    baseDto.IsSuccess = true;
                    // These totals come from the paged list itself, so they report what PagedList
                    // computed rather than echoing the request.
                    var pageDto = new PageDto<MerchantEventSeckillGoodsDto>()
                    {
                        ToalPage = pageEntity.PageCount,
                        CurrentPageIndex = pageEntity.PageNumber,
                        PageSize = pageEntity.PageSize,
                        TotalItem = pageEntity.TotalItemCount,
                        Items = new List<MerchantEventSeckillGoodsDto>()
                    };
                    pageEntity.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MerchantEventSeckillGoodsDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var message = "查询c_merchant_event_seckill_goods列表出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 更新商户秒杀活动件管理
        /// </summary>
		/// <param name="merchanteventseckillgoodsDto">商户秒杀活动件管理实体</param>
        /// <returns>商户秒杀活动件管理更新操作结果</returns>
        public BaseDto<int> UpdateMerchantEventSeckillGoods(MerchantEventSeckillGoodsDto merchanteventseckillgoodsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				// A new entity is built from the DTO, so any field the caller leaves unset reaches
				// Update with its default value.
				var merchantEventSeckillGoodsEntity = Mapper.Map<MerchantEventSeckillGoodsEntity>(merchanteventseckillgoodsDto);
                _repository.Update(merchantEventSeckillGoodsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                // The exception goes only to the log; the caller sees just this fixed text.
                var message = "更新c_merchant_event_seckill_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 添加商户秒杀活动件管理
        /// </summary>
		/// <param name="merchanteventseckillgoodsDto">商户秒杀活动件管理实体</param>
        /// <returns>商户秒杀活动件管理插入操作结果</returns>
        public BaseDto<int> InsertMerchantEventSeckillGoods(MerchantEventSeckillGoodsDto merchanteventseckillgoodsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				var merchantEventSeckillGoodsEntity = Mapper.Map<MerchantEventSeckillGoodsEntity>(merchanteventseckillgoodsDto);
                _repository.Insert(merchantEventSeckillGoodsEntity);
                // IsSuccess is true only when SaveChanges returns more than zero; no generated key
                // is copied back into Result.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_merchant_event_seckill_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 删除商户秒杀活动件管理
        /// </summary>
		/// <param name="id">商户秒杀活动件管理id</param>
        /// <returns>商户秒杀活动件管理插删除操作结果</returns>
        public BaseDto<int> DeleteMerchantEventSeckillGoods(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Deletion works from an entity holding nothing but the Id, without fetching the
                // row first.
                var merchanteventseckillgoodsEntity = new MerchantEventSeckillGoodsEntity() { Id = id };
                _repository.Delete(merchanteventseckillgoodsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_merchant_event_seckill_goods出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
	
    }
}
