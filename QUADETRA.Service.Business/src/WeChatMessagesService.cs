/*
 * Wraps the WeChatMessagesEntity repository with a paged listing ordered by Id and single-row
 * update, insert and delete, exchanging WeChatMessagesDto objects with callers. Construction
 * registers both AutoMapper directions in the static Mapper and creates the repository, so it must
 * precede any call. Each method reports its result through a BaseDto; on exception it logs a fixed
 * message naming we_chat_messages, sets IsSuccess false and copies that message into Message.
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
    /// Each instance holds its own repository, obtained once in the constructor and reused by every
    /// method.
    /// </summary>
    public class WeChatMessagesService 
    {
        /// <summary>
        /// 当前Service的仓储对象（每一个Service都会有一个）
        /// </summary>
        private IRepository<WeChatMessagesEntity> _repository;
        /// <summary>
        /// Registering here means the Map calls in every method work only after an instance has
        /// been built; the registration itself is global to Mapper.
        /// </summary>
        public WeChatMessagesService()
        {
            //实体和DTO类转换注册
            Mapper.CreateMap<WeChatMessagesEntity, WeChatMessagesDto>();
            Mapper.CreateMap<WeChatMessagesDto, WeChatMessagesEntity>();
            //初始化仓储对象
            _repository = RepositoryFactory<WeChatMessagesEntity>.GetRepository(null);
        }
        /// <summary>
        /// 查询列表
        /// </summary>
        /// <param name="wechatmessagesCondDto">查询条件</param>
        /// <returns>返回执行结果以及分页的数据</returns>
        public BaseDto<PageDto<WeChatMessagesDto>> QueryWeChatMessages(WeChatMessagesCondDto wechatmessagesCondDto)
        {
            // When the condition is null, this object goes back with its fields as constructed,
            // because nothing inside the if runs.
            BaseDto<PageDto<WeChatMessagesDto>> resultDto = new BaseDto<PageDto<WeChatMessagesDto>>();
            try
            {
                if (wechatmessagesCondDto != null)
                {
                    // Paging follows Id order, so a given page number always covers the same
                    // slice. For example, 30 rows at PageSize 12 give PageCount 3, with 6 rows on
                    // page 3. Values under 1 make ToPagedList throw, which the catch handles.
                    var entityPages = _repository.Query(null).OrderBy(o => o.Id).ToPagedList(wechatmessagesCondDto.CurrentPageIndex,wechatmessagesCondDto.PageSize);
                    resultDto.IsSuccess = true;
                    var pageDto = new PageDto<WeChatMessagesDto>()
                    {
                        ToalPage = entityPages.PageCount,
                        CurrentPageIndex = entityPages.PageNumber,
                        PageSize = entityPages.PageSize,
                        TotalItem = entityPages.TotalItemCount,
                        Items = new List<WeChatMessagesDto>(),
                    };
                    // One query brings the page into memory, and each entity is converted to a DTO
                    // via the registered map.
                    entityPages.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<WeChatMessagesDto>(c)));
                    resultDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                // A failed query or mapping overrides the earlier IsSuccess true and returns this
                // text in Message.
                string message = "查询we_chat_messages列表出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
           
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="wechatmessagesDto">传入的更新数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> UpdateWeChatMessages(WeChatMessagesDto wechatmessagesDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Update(Mapper.Map<WeChatMessagesEntity>(wechatmessagesDto));
                // The update counts only if SaveChanges reports at least one changed row; a zero
                // count gives false with Message left empty.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "更新we_chat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="wechatmessagesDto">传入的插入数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> InsertWeChatMessages(WeChatMessagesDto wechatmessagesDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Insert(Mapper.Map<WeChatMessagesEntity>(wechatmessagesDto));
                // Insert success likewise depends solely on SaveChanges returning a positive
                // count.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "添加we_chat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> DeleteWeChatMessages(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // The delete request carries an entity built from the Id alone, and the result is
                // judged from the following SaveChanges count.
                _repository.Delete(new WeChatMessagesEntity 
                {
                    Id = id,
                });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "删除we_chat_messages出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
    }
}
