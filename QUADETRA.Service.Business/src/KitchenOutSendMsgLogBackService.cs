/*
 * Reads one entity type a page at a time and updates, inserts or deletes single records. It
 * converts between entity and DTO with AutoMapper and passes entities to a repository obtained
 * from RepositoryFactory. Each public method catches any exception, logs it, and returns a BaseDto
 * whose IsSuccess and Message describe the outcome instead of throwing. Writes count as successful
 * only when SaveChanges reports at least one affected row. The constructor must run before any
 * method, because it sets up both the mappings and the repository.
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
    public class KitchenOutSendMsgLogBackService
    {
        /// <summary>
        /// Set once by the constructor and used by every method; each write queues one change on it
        /// and immediately calls SaveChanges.
        /// </summary>
        private IRepository<KitchenOutSendMsgLogBackEntity> _repository;

        public KitchenOutSendMsgLogBackService()
        {
            // AutoMapper's static Mapper makes these maps global and registers them again each
            // time the service is constructed. Reads need entity to DTO and writes need DTO to
            // entity, so both directions are required.
            Mapper.CreateMap<KitchenOutSendMsgLogBackEntity, KitchenOutSendMsgLogBackDto>();
            Mapper.CreateMap<KitchenOutSendMsgLogBackDto, KitchenOutSendMsgLogBackEntity>();
            _repository = RepositoryFactory<KitchenOutSendMsgLogBackEntity>.GetRepository();
        }

        /// <summary>
        /// 查询厨打机发送消息备份服务数据
        /// </summary>
        public BaseDto<PageDto<KitchenOutSendMsgLogBackDto>> QueryKitchenOutSendMsgLogBack(KitchenOutSendMsgLogBackCondDto kitchenoutsendmsglogbackCondDto)
        {
            BaseDto<PageDto<KitchenOutSendMsgLogBackDto>> result = new BaseDto<PageDto<KitchenOutSendMsgLogBackDto>>();
            try
            {
                // A null condition skips the query entirely: the result comes back with IsSuccess
                // at its default, and neither Result nor Message is set.
                if (kitchenoutsendmsglogbackCondDto != null)
                {
                    var query = _repository.Query();
                    // Only CurrentPageIndex and PageSize are taken from the condition, so every
                    // row is eligible, and ordering by Id fixes which rows land on each page. With
                    // 23 rows and PageSize 10, page 3 holds the last 3 rows, PageCount is 3 and
                    // TotalItemCount is 23.
                    var kitchenoutsendmsglogbackList = query.OrderBy(o => o.Id).ToPagedList(kitchenoutsendmsglogbackCondDto.CurrentPageIndex, kitchenoutsendmsglogbackCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<KitchenOutSendMsgLogBackDto> pageResult = new PageDto<KitchenOutSendMsgLogBackDto>
                    {
                        ToalPage = kitchenoutsendmsglogbackList.PageCount,
                        CurrentPageIndex = kitchenoutsendmsglogbackList.PageNumber,
                        PageSize = kitchenoutsendmsglogbackList.PageSize,
                        TotalItem = kitchenoutsendmsglogbackList.TotalItemCount,
                        Items = new List<KitchenOutSendMsgLogBackDto>()
                    };
                    kitchenoutsendmsglogbackList.ToList().ForEach(c =>
                    {
                        pageResult.Items.Add(Mapper.Map<KitchenOutSendMsgLogBackDto>(c));
                    });
                    result.Result = pageResult;
                }
            }
            catch (Exception e)
            {
                // The caller receives only this fixed text and IsSuccess false; the exception
                // itself goes only to the log.
                var message = "查询c_kitchen_out_send_msg_log_back列表出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 更新厨打机发送消息备份
        /// </summary>
        public BaseDto<int> UpdateKitchenOutSendMsgLogBack(KitchenOutSendMsgLogBackDto kitchenoutsendmsglogbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<KitchenOutSendMsgLogBackEntity>(kitchenoutsendmsglogbackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "更新c_kitchen_out_send_msg_log_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加厨打机发送消息备份
        /// </summary>
        public BaseDto<int> InsertKitchenOutSendMsgLogBack(KitchenOutSendMsgLogBackDto kitchenoutsendmsglogbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<KitchenOutSendMsgLogBackEntity>(kitchenoutsendmsglogbackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "添加c_kitchen_out_send_msg_log_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }


        /// <summary>
        /// 删除厨打机发送消息备份
        /// </summary>
        public BaseDto<int> DeleteKitchenOutSendMsgLogBack(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is filled in, so the row is identified by key alone; if SaveChanges
                // affects no rows, IsSuccess is false.
                _repository.Delete(new KitchenOutSendMsgLogBackEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var message = "删除c_kitchen_out_send_msg_log_back出错";
                LogHelper.Instance.LogError(message, e);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }



    }
}
