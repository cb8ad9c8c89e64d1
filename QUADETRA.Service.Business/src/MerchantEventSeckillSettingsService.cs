/*
 * Pages through, updates, inserts and deletes merchant seckill settings records, using a
 * repository obtained in the constructor and AutoMapper maps registered there. Reads flow from the
 * repository query through PagedList into a PageDto of mapped DTOs; writes map the incoming DTO to
 * an entity, hand it to the repository and then call SaveChanges. Every failure is caught, logged
 * with a fixed message naming the c_merchant_event_seckill_settings table, and reported through
 * IsSuccess false rather than thrown.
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
     public class MerchantEventSeckillSettingsService
    {
        /// <summary>
        /// Shared by all four methods; each write calls SaveChanges on it immediately after its own
        /// change.
        /// </summary>
        private IRepository<MerchantEventSeckillSettingsEntity> _repository;
        
		 public MerchantEventSeckillSettingsService()
        {
			// Both directions are needed: entity to DTO for listing, DTO to entity for writes.
			Mapper.CreateMap<MerchantEventSeckillSettingsEntity, MerchantEventSeckillSettingsDto>();
            Mapper.CreateMap<MerchantEventSeckillSettingsDto, MerchantEventSeckillSettingsEntity>();
            _repository = RepositoryFactory<MerchantEventSeckillSettingsEntity>.GetRepository();
        }

		 /// <summary>
        /// 获取商户秒杀活动列表
        /// </summary>
		/// <param name="merchanteventseckillsettingsCondDto">商户秒杀活动列表查询条件</param>
        /// <returns>商户秒杀活动列表查询结果</returns>
        public BaseDto<PageDto<MerchantEventSeckillSettingsDto>> QueryMerchantEventSeckillSettings(MerchantEventSeckillSettingsCondDto merchanteventseckillsettingsCondDto)
        {
            var baseDto = new BaseDto<PageDto<MerchantEventSeckillSettingsDto>>();
            try
            {
                // Only CurrentPageIndex and PageSize are read from the condition; a null condition
                // leaves Result and Message unset.
                if (merchanteventseckillsettingsCondDto != null)
                {
                    var queryResult = _repository.Query();
                    // With 7 rows and PageSize 20 there is a single page, and any CurrentPageIndex
                    // above 1 yields an empty page while TotalItemCount still reports 7; ordering
                    // by Id keeps pages from overlapping.
                    var pageEntity = queryResult.OrderBy(o => o.Id).ToPagedList(merchanteventseckillsettingsCondDto.CurrentPageIndex, merchanteventseckillsettingsCondDto.PageSize);

                    //获取成功后进行数据转换
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<MerchantEventSeckillSettingsDto>()
                    {
                        ToalPage = pageEntity.PageCount,
                        CurrentPageIndex = pageEntity.PageNumber,
                        PageSize = pageEntity.PageSize,
                        TotalItem = pageEntity.TotalItemCount,
                        Items = new List<MerchantEventSeckillSettingsDto>()
                    };
                    // Each entity on the current page becomes its own DTO, added in Id order.
                    pageEntity.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MerchantEventSeckillSettingsDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var message = "查询c_merchant_event_seckill_settings列表出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 更新商户秒杀活动
        /// </summary>
		/// <param name="merchanteventseckillsettingsDto">商户秒杀活动实体</param>
        /// <returns>商户秒杀活动更新操作结果</returns>
        public BaseDto<int> UpdateMerchantEventSeckillSettings(MerchantEventSeckillSettingsDto merchanteventseckillsettingsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				var merchantEventSeckillSettingsEntity = Mapper.Map<MerchantEventSeckillSettingsEntity>(merchanteventseckillsettingsDto);
                _repository.Update(merchantEventSeckillSettingsEntity);
                // The int Result is never filled; callers learn the outcome only from IsSuccess.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_merchant_event_seckill_settings出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 添加商户秒杀活动
        /// </summary>
		/// <param name="merchanteventseckillsettingsDto">商户秒杀活动实体</param>
        /// <returns>商户秒杀活动插入操作结果</returns>
        public BaseDto<int> InsertMerchantEventSeckillSettings(MerchantEventSeckillSettingsDto merchanteventseckillsettingsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				// Whatever Id the incoming DTO carries is copied onto the new entity before
				// insertion.
				var merchantEventSeckillSettingsEntity = Mapper.Map<MerchantEventSeckillSettingsEntity>(merchanteventseckillsettingsDto);
                _repository.Insert(merchantEventSeckillSettingsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_merchant_event_seckill_settings出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 删除商户秒杀活动
        /// </summary>
		/// <param name="id">商户秒杀活动id</param>
        /// <returns>商户秒杀活动插删除操作结果</returns>
        public BaseDto<int> DeleteMerchantEventSeckillSettings(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Only the Id is set on this entity, which is all that Delete receives.
                var merchanteventseckillsettingsEntity = new MerchantEventSeckillSettingsEntity() { Id = id };
                _repository.Delete(merchanteventseckillsettingsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                // The caller gets only this fixed text, while the exception itself goes to the
                // log.
                var message = "删除c_merchant_event_seckill_settings出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
	
    }
}
