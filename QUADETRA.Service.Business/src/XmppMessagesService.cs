/*
 * Provides paged listing, update, insert and delete for XmppMessagesEntity records, exposed to
 * callers as XmppMessagesDto through AutoMapper. The constructor registers both mappings and takes
 * a repository from RepositoryFactory, and every method works through that repository. Errors do
 * not escape: each catch logs the exception, sets IsSuccess to false and sets a fixed message. A
 * write counts as successful when SaveChanges reports at least one affected row.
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
    /// 类名: XmppMessagesService
    /// 功能: xmppmessages
    /// </summary>
    public class XmppMessagesService
    {
        // 数据访问层实例
        private IRepository<XmppMessagesEntity> _repository;

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public XmppMessagesService()
        {
            // 初始化实体映射
            AutoMapper.Mapper.CreateMap<XmppMessagesEntity, XmppMessagesDto>();
            // Reads need entity-to-DTO maps and writes need DTO-to-entity maps, so both are
            // registered. They go onto the static Mapper each time the service is constructed.
            AutoMapper.Mapper.CreateMap<XmppMessagesDto, XmppMessagesEntity>();
            _repository = RepositoryFactory<XmppMessagesEntity>.GetRepository();
        }

        #region 查询列表

        /// <summary>
        /// 查询xmppmessages列表
        /// </summary>
        /// <param name="xmppmessagesCondDto">查询条件</param>
        /// <returns>数据列表</returns>
        public BaseDto<PageDto<XmppMessagesDto>> QueryXmppMessages(XmppMessagesCondDto xmppmessagesCondDto)
        {
            BaseDto<PageDto<XmppMessagesDto>> result = new BaseDto<PageDto<XmppMessagesDto>>();
            try
            {
                // With null criteria nothing is queried, and the result is returned with IsSuccess
                // at its default and Result unset.
                if (xmppmessagesCondDto != null)
                {
                    // Ordering by Id comes before paging, because Entity Framework needs an
                    // ordered query before it can skip rows. For example, with 12 rows, PageSize 5
                    // and page 2, rows six to ten are returned and PageCount is 3.
                    var query = _repository.Query();
                    // 分页
                    var pageList = query.OrderBy(o => o.Id).ToPagedList(xmppmessagesCondDto.CurrentPageIndex, xmppmessagesCondDto.PageSize);
                    result.IsSuccess = true;
                    // The page figures are copied from PagedList, whose page numbers start at 1.
                    // ToalPage and TotalItem give the total pages and rows.
                    var tmpPageDto = new PageDto<XmppMessagesDto>
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<XmppMessagesDto>()
                    };
                    // The page is materialized, and each entity is mapped to a DTO in Id order.
                    pageList.ToList()
                            .ForEach(c => tmpPageDto.Items.Add(AutoMapper.Mapper.Map<XmppMessagesDto>(c)));
                    result.Result = tmpPageDto;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including PagedList rejecting a page number or page size below 1,
                // is logged and reported as IsSuccess false with this message.
                string msg = "查询xmpp_messages列表出错";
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
        /// 更新xmpp_messages记录
        /// </summary>
        /// <param name="xmppmessagesDto">数据传输对象</param>
        ///<returns>更新结果</returns>
        public BaseDto<int> UpdateXmppMessages(XmppMessagesDto xmppmessagesDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A new entity is mapped from the DTO, so the DTO's Id decides which row is
                // updated.
                _repository.Update(AutoMapper.Mapper.Map<XmppMessagesEntity>(xmppmessagesDto),false);
                // The change is written only by SaveChanges. Zero affected rows gives IsSuccess
                // false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新xmpp_messages出错";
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
        /// 添加xmpp_messages记录
        /// </summary>
        /// <param name="xmppmessagesDto">数据传输对象</param>
        ///<returns>添加结果</returns>
        public BaseDto<int> InsertXmppMessages(XmppMessagesDto xmppmessagesDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The mapped entity is queued by Insert and written by the SaveChanges call that
                // follows.
                _repository.Insert(AutoMapper.Mapper.Map<XmppMessagesEntity>(xmppmessagesDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加xmpp_messages出错";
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
        /// 删除xmpp_messages记录
        /// </summary>
        /// <param name="id">xmpp_messages.主键标识</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteXmppMessages(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is filled in, so the row is identified by its key without being loaded.
                _repository.Delete(new XmppMessagesEntity { Id = id });
                // If no row is deleted, SaveChanges returns 0 and IsSuccess is false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除xmpp_messages出错";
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
