/*
 * Pages through, updates, inserts and deletes merchant event records through one repository and
 * AutoMapper maps set up in the constructor. Each method wraps its work in a try block, logs any
 * exception with a fixed message naming the c_merchant_events table, and returns a BaseDto whose
 * IsSuccess tells the caller the outcome. Write methods end with SaveChanges and treat a count
 * above zero as success.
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
     public class MerchantEventsService
    {
        private IRepository<MerchantEventsEntity> _repository;
        
		 public MerchantEventsService()
        {
			// Registered in global AutoMapper configuration on each construction; without these
			// maps the Map calls below would fail.
			Mapper.CreateMap<MerchantEventsEntity, MerchantEventsDto>();
            Mapper.CreateMap<MerchantEventsDto, MerchantEventsEntity>();
            _repository = RepositoryFactory<MerchantEventsEntity>.GetRepository();
        }

		 /// <summary>
        /// 获取商户活动列表
        /// </summary>
		/// <param name="merchanteventsCondDto">商户活动列表查询条件</param>
        /// <returns>商户活动列表查询结果</returns>
        public BaseDto<PageDto<MerchantEventsDto>> QueryMerchantEvents(MerchantEventsCondDto merchanteventsCondDto)
        {
            var baseDto = new BaseDto<PageDto<MerchantEventsDto>>();
            try
            {
                // A null condition returns a BaseDto with no Result and no Message; otherwise
                // every row is listed, with no filter applied.
                if (merchanteventsCondDto != null)
                {
                    var queryResult = _repository.Query();
                    // For example, 12 rows with PageSize 5 and CurrentPageIndex 3 give PageCount 3
                    // and a page holding the last 2 rows by Id; an index or size below 1 throws
                    // inside PagedList and ends in the catch.
                    var pageEntity = queryResult.OrderBy(o => o.Id).ToPagedList(merchanteventsCondDto.CurrentPageIndex, merchanteventsCondDto.PageSize);

                    //获取成功后进行数据转换
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<MerchantEventsDto>()
                    {
                        ToalPage = pageEntity.PageCount,
                        CurrentPageIndex = pageEntity.PageNumber,
                        PageSize = pageEntity.PageSize,
                        TotalItem = pageEntity.TotalItemCount,
                        Items = new List<MerchantEventsDto>()
                    };
                    // Items holds only the current page, mapped one entity at a time.
                    pageEntity.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MerchantEventsDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var message = "查询c_merchant_events列表出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 更新商户活动
        /// </summary>
		/// <param name="merchanteventsDto">商户活动实体</param>
        /// <returns>商户活动更新操作结果</returns>
        public BaseDto<int> UpdateMerchantEvents(MerchantEventsDto merchanteventsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				var merchantEventsEntity = Mapper.Map<MerchantEventsEntity>(merchanteventsDto);
                _repository.Update(merchantEventsEntity);
                // A count of zero from SaveChanges leaves IsSuccess false even though no exception
                // was raised.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_merchant_events出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 添加商户活动
        /// </summary>
		/// <param name="merchanteventsDto">商户活动实体</param>
        /// <returns>商户活动插入操作结果</returns>
        public BaseDto<int> InsertMerchantEvents(MerchantEventsDto merchanteventsDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
				var merchantEventsEntity = Mapper.Map<MerchantEventsEntity>(merchanteventsDto);
                _repository.Insert(merchantEventsEntity);
                // Insert goes through the same success rule: a save count above zero, with Result
                // left unassigned.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_merchant_events出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

		 /// <summary>
        /// 删除商户活动
        /// </summary>
		/// <param name="id">商户活动id</param>
        /// <returns>商户活动插删除操作结果</returns>
        public BaseDto<int> DeleteMerchantEvents(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // The repository receives a stub with only the Id set; this method does not check
                // beforehand that the row exists.
                var merchanteventsEntity = new MerchantEventsEntity() { Id = id };
                _repository.Delete(merchanteventsEntity);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                // Callers see this fixed text only; the exception detail stays in the log.
                var message = "删除c_merchant_events出错";
                LogHelper.Instance.LogError(message, e);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
	
    }
}
