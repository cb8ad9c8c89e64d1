/*
 * Provides paged listing plus single-record update, insert and delete for one entity type, with
 * AutoMapper translating between entity and DTO on the way into and out of a repository. A query
 * builds a PageDto from the repository's Id-ordered rows. Each write maps the incoming DTO, queues
 * it on the repository and saves at once. Failures never propagate: any exception is logged and
 * turned into IsSuccess false with a fixed Message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core;
using System.Transactions;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class KitchenOutSendMsgLogService
    {
        /// <summary>
        /// Obtained from RepositoryFactory in the constructor and shared by every method of the
        /// instance.
        /// </summary>
        private IRepository<KitchenOutSendMsgLogEntity> _repository;

        public KitchenOutSendMsgLogService()
        {
            // Both maps are required: entity to DTO for query results, and DTO to entity for the
            // three write methods. They are registered on AutoMapper's static configuration, not
            // per instance.
            Mapper.CreateMap<KitchenOutSendMsgLogEntity, KitchenOutSendMsgLogDto>();
            Mapper.CreateMap<KitchenOutSendMsgLogDto, KitchenOutSendMsgLogEntity>();
            _repository = RepositoryFactory<KitchenOutSendMsgLogEntity>.GetRepository();
        }

        /// <summary>
        /// 查询厨打机发送消息日志服务数据
        /// </summary>
        public BaseDto<PageDto<KitchenOutSendMsgLogDto>> QueryKitchenOutSendMsgLog(KitchenOutSendMsgLogCondDto kitchenoutsendmsglogCondDto)
        {
            BaseDto<PageDto<KitchenOutSendMsgLogDto>> result = new BaseDto<PageDto<KitchenOutSendMsgLogDto>>();
            try
            {
                if (kitchenoutsendmsglogCondDto != null)
                {
                    var query = _repository.Query();
                    // PagedList takes a 1-based page number. A page index or page size below 1
                    // makes it throw, which the catch reports as a failure. Sorting by Id first
                    // gives a deterministic order for the page slices.
                    var kitchenoutsendmsglogList = query.OrderBy(o => o.Id).ToPagedList(kitchenoutsendmsglogCondDto.CurrentPageIndex, kitchenoutsendmsglogCondDto.PageSize);
                    // Success is flagged before the page is built; if mapping a row then throws,
                    // the catch sets it back to false.
                    result.IsSuccess = true;
                    PageDto<KitchenOutSendMsgLogDto> pageResult = new PageDto<KitchenOutSendMsgLogDto>
                    {
                        ToalPage = kitchenoutsendmsglogList.PageCount,
                        CurrentPageIndex = kitchenoutsendmsglogList.PageNumber,
                        PageSize = kitchenoutsendmsglogList.PageSize,
                        TotalItem = kitchenoutsendmsglogList.TotalItemCount,
                        Items = new List<KitchenOutSendMsgLogDto>()
                    };
                    // Each entity on the current page is mapped to a fresh DTO, keeping the page's
                    // Id order.
                    kitchenoutsendmsglogList.ToList().ForEach(c =>
                    {
                        pageResult.Items.Add(Mapper.Map<KitchenOutSendMsgLogDto>(c));
                    });
                    result.Result = pageResult;
                }
            }
            catch (Exception e)
            {
                var message = "查询c_kitchen_out_send_msg_log列表出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 更新厨打机发送消息日志
        /// </summary>
        public BaseDto<int> UpdateKitchenOutSendMsgLog(KitchenOutSendMsgLogDto kitchenoutsendmsglogDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<KitchenOutSendMsgLogEntity>(kitchenoutsendmsglogDto));
                // Result is never assigned in the write methods. The outcome is carried by
                // IsSuccess alone, which is true only when at least one row was affected.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_kitchen_out_send_msg_log出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加厨打机发送消息日志
        /// </summary>
        public BaseDto<int> InsertKitchenOutSendMsgLog(KitchenOutSendMsgLogDto kitchenoutsendmsglogDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<KitchenOutSendMsgLogEntity>(kitchenoutsendmsglogDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_kitchen_out_send_msg_log出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 删除厨打机发送消息日志
        /// </summary>
        public BaseDto<int> DeleteKitchenOutSendMsgLog(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Delete(new KitchenOutSendMsgLogEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_kitchen_out_send_msg_log出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }



    }
}
