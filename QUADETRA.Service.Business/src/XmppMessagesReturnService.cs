/*
 * Provides paged listing, update, insert and delete for XmppMessagesReturnEntity records,
 * exchanging them with callers as XmppMessagesReturnDto through AutoMapper. The constructor
 * registers both mappings and takes a repository from RepositoryFactory, and every method works
 * through that repository. Exceptions are caught inside each method, logged, and turned into
 * IsSuccess false with a fixed message, so callers inspect the BaseDto instead of catching. Each
 * write succeeds only when SaveChanges affects at least one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PagedList;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 类名: XmppMessagesReturnService
    /// 功能: xmppmessagesreturn
    /// </summary>
    public class XmppMessagesReturnService
    {
        // 数据访问层实例
        private IRepository<XmppMessagesReturnEntity> _repository;

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public XmppMessagesReturnService()
        {
            // 初始化实体映射
            AutoMapper.Mapper.CreateMap<XmppMessagesReturnEntity, XmppMessagesReturnDto>();
            // Both directions are needed: the query maps entities to DTOs, while update and insert
            // map DTOs back to entities. The maps are registered on the static Mapper each time a
            // service is constructed.
            AutoMapper.Mapper.CreateMap<XmppMessagesReturnDto, XmppMessagesReturnEntity>();
            _repository = RepositoryFactory<XmppMessagesReturnEntity>.GetRepository();
        }

        #region 查询列表

        /// <summary>
        /// 查询xmppmessagesreturn列表
        /// </summary>
        /// <param name="xmppmessagesreturnCondDto">查询条件</param>
        /// <returns>数据列表</returns>
        public BaseDto<PageDto<XmppMessagesReturnDto>> QueryXmppMessagesReturn(XmppMessagesReturnCondDto xmppmessagesreturnCondDto)
        {
            BaseDto<PageDto<XmppMessagesReturnDto>> result = new BaseDto<PageDto<XmppMessagesReturnDto>>();
            try
            {
                // Null criteria skip the query entirely, and the returned BaseDto keeps its
                // default IsSuccess and an empty Result.
                if (xmppmessagesreturnCondDto != null)
                {
                    // The query is sorted by Id first, because Entity Framework needs an ordered
                    // query before paging can skip rows. For example, with 45 rows, PageSize 20
                    // and page 3, the first 40 rows are skipped, 5 remain, and PageCount is 3.
                    var query = _repository.Query();
                    // 分页
                    var pageList = query.OrderBy(o => o.Id).ToPagedList(xmppmessagesreturnCondDto.CurrentPageIndex, xmppmessagesreturnCondDto.PageSize);
                    result.IsSuccess = true;
                    // The page figures come from PagedList, where page numbers start at 1.
                    // ToalPage and TotalItem hold the page and row totals used by callers.
                    var tmpPageDto = new PageDto<XmppMessagesReturnDto>
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<XmppMessagesReturnDto>()
                    };
                    // The page is materialized and each entity is mapped to a DTO, keeping the Id
                    // order.
                    pageList.ToList()
                            .ForEach(c => tmpPageDto.Items.Add(AutoMapper.Mapper.Map<XmppMessagesReturnDto>(c)));
                    result.Result = tmpPageDto;
                }
            }
            catch (Exception ex)
            {
                // Failures, including PagedList rejecting a page number or page size below 1, end
                // here. They are logged with this message and returned as a failed result.
                string msg = "查询xmpp_messages_return列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 更新记录

        /// <summary>
        /// 更新xmpp_messages_return记录
        /// </summary>
        /// <param name="xmppmessagesreturnDto">数据传输对象</param>
        ///<returns>更新结果</returns>
        public BaseDto<int> UpdateXmppMessagesReturn(XmppMessagesReturnDto xmppmessagesreturnDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity, so the row to update is identified by the
                // DTO's Id, not by an entity loaded earlier.
                _repository.Update(AutoMapper.Mapper.Map<XmppMessagesReturnEntity>(xmppmessagesreturnDto),false);
                // SaveChanges performs the write. Zero affected rows gives IsSuccess false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新xmpp_messages_return出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 添加记录

        /// <summary>
        /// 添加xmpp_messages_return记录
        /// </summary>
        /// <param name="xmppmessagesreturnDto">数据传输对象</param>
        ///<returns>添加结果</returns>
        public BaseDto<int> InsertXmppMessagesReturn(XmppMessagesReturnDto xmppmessagesreturnDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Insert only queues the mapped entity; the row is written by the SaveChanges call
                // that follows.
                _repository.Insert(AutoMapper.Mapper.Map<XmppMessagesReturnEntity>(xmppmessagesreturnDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加xmpp_messages_return出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 删除记录

        /// <summary>
        /// 删除xmpp_messages_return记录
        /// </summary>
        /// <param name="id">xmpp_messages_return.主键标识</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteXmppMessagesReturn(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The stub entity carries only Id, so the row is identified by its key without
                // being read first.
                _repository.Delete(new XmppMessagesReturnEntity { Id = id });
                // If no row is removed, SaveChanges returns 0 and IsSuccess is false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除xmpp_messages_return出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion
    }
}
