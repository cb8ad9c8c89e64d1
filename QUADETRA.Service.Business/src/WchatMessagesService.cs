/*
 * Provides paged listing, update, insert and delete for WchatMessagesEntity rows, converting
 * between entity and WchatMessagesDto with AutoMapper. The constructor must run first: it
 * registers both map directions in the static Mapper and obtains the repository that all four
 * methods share. Each method returns a BaseDto whose IsSuccess carries the outcome; exceptions are
 * caught, logged with a fixed table-specific message, and never rethrown.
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
    /// 积分消息
    /// </summary>
    public class WchatMessagesService 
    {
        /// <summary>
        /// 当前Service的仓储对象（每一个Service都会有一个）
        /// </summary>
        private IRepository<WchatMessagesEntity> _repository;
        /// <summary>
        /// The entity-to-DTO map serves the query method, and the DTO-to-entity map serves update
        /// and insert. Because Mapper is static, the registration is global rather than per
        /// instance.
        /// </summary>
        public WchatMessagesService()
        {
            //实体和DTO类转换注册
            Mapper.CreateMap<WchatMessagesEntity, WchatMessagesDto>();
            Mapper.CreateMap<WchatMessagesDto, WchatMessagesEntity>();
            //初始化仓储对象
            _repository = RepositoryFactory<WchatMessagesEntity>.GetRepository(null);
        }
        /// <summary>
        /// 查询积分消息列表
        /// </summary>
        /// <param name="wchatmessagesCondDto">查询条件</param>
        /// <returns>返回执行结果以及分页的积分消息数据</returns>
        public BaseDto<PageDto<WchatMessagesDto>> QueryWchatMessages(WchatMessagesCondDto wchatmessagesCondDto)
        {
            // With a null condition the try body does nothing, and this object is returned without
            // IsSuccess or Result being assigned.
            BaseDto<PageDto<WchatMessagesDto>> resultDto = new BaseDto<PageDto<WchatMessagesDto>>();
            try
            {
                if (wchatmessagesCondDto != null)
                {
                    // Id order keeps pages consistent between calls. For example, 23 rows with
                    // PageSize 10 give PageCount 3, and page 3 holds the last 3 rows. A page index
                    // or size under 1 makes ToPagedList throw into the catch.
                    var entityPages = _repository.Query(null).OrderBy(o => o.Id).ToPagedList(wchatmessagesCondDto.CurrentPageIndex,wchatmessagesCondDto.PageSize);
                    resultDto.IsSuccess = true;
                    var pageDto = new PageDto<WchatMessagesDto>()
                    {
                        ToalPage = entityPages.PageCount,
                        CurrentPageIndex = entityPages.PageNumber,
                        PageSize = entityPages.PageSize,
                        TotalItem = entityPages.TotalItemCount,
                        Items = new List<WchatMessagesDto>(),
                    };
                    // Materialising with ToList runs one query for the page; each entity is then
                    // mapped to a new DTO in Id order.
                    entityPages.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<WchatMessagesDto>(c)));
                    resultDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                // If paging or mapping fails, IsSuccess is forced to false even though it was
                // already set to true above.
                string message = "查询c_wchat_messages列表出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
           
        }

        /// <summary>
        /// 更新积分消息信息
        /// </summary>
        /// <param name="wchatmessagesDto">传入的更新数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> UpdateWchatMessages(WchatMessagesDto wchatmessagesDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Update(Mapper.Map<WchatMessagesEntity>(wchatmessagesDto));
                // Update counts as successful only when SaveChanges reports one or more affected
                // rows. A zero count yields false without a Message.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "更新c_wchat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 插入积分消息信息
        /// </summary>
        /// <param name="wchatmessagesDto">传入的插入数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> InsertWchatMessages(WchatMessagesDto wchatmessagesDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Insert(Mapper.Map<WchatMessagesEntity>(wchatmessagesDto));
                // Insert follows the same rule: success needs at least one saved row, and Result
                // is left unset.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "添加c_wchat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 删除积分消息信息
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> DeleteWchatMessages(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // The entity passed to Delete carries nothing but the Id; the SaveChanges count
                // below decides whether the delete is reported as done.
                _repository.Delete(new WchatMessagesEntity 
                {
                    Id = id,
                });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "删除c_wchat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
    }
}
