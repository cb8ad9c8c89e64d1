/*
 * Serves the c_queue_items table of queue entries through two data paths. Generic repository calls
 * handle paging, update, insert and delete, mapping between QueueItemsEntity and QueueItemsDto
 * with AutoMapper. Direct queries and SQL on CurrentDbContext read one item, update its skip
 * fields and pick an item to notify. The constructor must run first, because it registers both
 * mappings and fetches the repository. Repository methods report failure through a BaseDto with a
 * logged message; UpdateQueueItemsNew logs and returns nothing, and GetQueueItem and
 * GetNoticeItemId let exceptions propagate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.SqlClient;
using AutoMapper;
using PagedList;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Entity;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Common;
using System.Text.RegularExpressions;
namespace LorveZo.Service.Business
{
    /// <summary>
    /// c_queue_items服务类
    /// </summary>
    public class QueueItemsService : BaseService<QueueItemsEntity>
    {
        #region 构造函数
        /// <summary>
        /// Taken from RepositoryFactory and used by QueryQueueItems, UpdateQueueItems,
        /// InsertQueueItems and DeleteQueueItems; the other methods bypass it and work on
        /// CurrentDbContext.
        /// </summary>
        private IRepository<QueueItemsEntity> _repository;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext">数据库上下文</param>
        public QueueItemsService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Registers both AutoMapper directions in the static Mapper configuration on every
            // construction; the Mapper.Map calls below depend on these maps existing.
            Mapper.CreateMap<QueueItemsEntity, QueueItemsDto>();
            Mapper.CreateMap<QueueItemsDto, QueueItemsEntity>();
            _repository = RepositoryFactory<QueueItemsEntity>.GetRepository();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 查询c_queue_items列表
        /// </summary>
        /// <param name="queueitemsCondDto">c_queue_items查询条件</param>
        /// <returns>c_queue_items列表</returns>
        public BaseDto<PageDto<QueueItemsDto>> QueryQueueItems(QueueItemsCondDto queueitemsCondDto)
        {
            var result = new BaseDto<PageDto<QueueItemsDto>>();
            try
            {
                // A null condition skips the query, so the caller gets IsSuccess left at its
                // default, a null Result and no message.
                if (queueitemsCondDto != null)
                {
                    var queueitemss = _repository.Query();
                    // Entity Framework needs a sort before the skip/take that ToPagedList issues,
                    // and ordering by Id keeps pages stable. Example: 45 rows, PageSize 20,
                    // CurrentPageIndex 3 gives PageCount 3 and rows 41 to 45. A page index or size
                    // below 1 makes PagedList throw, which lands in the catch below.
                    var page = queueitemss.OrderBy(o => o.Id).ToPagedList(queueitemsCondDto.CurrentPageIndex, queueitemsCondDto.PageSize);
                    result.IsSuccess = true;
                    var pageDto = new PageDto<QueueItemsDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<QueueItemsDto>()
                    };
                    // Each entity on the page is converted to a DTO through the map registered in
                    // the constructor.
                    page.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<QueueItemsDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                var error = "查询c_queue_items列表出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 查询队列项
        /// </summary>
        /// <param name="queueItemId">队列项短编号</param>
        /// <returns>队列项</returns>
        public QueueItemsDto GetQueueItem(int queueItemId)
        {
            // Projects only the listed columns into the DTO inside the SQL query, without change
            // tracking, so the DTO's other fields stay at their defaults; returns null when no row
            // has this Id.
            QueueItemsDto queueitems = CurrentDbContext.Set<QueueItemsEntity>()
                .AsNoTracking()
            .Where(p => p.Id == queueItemId)
                .Select(o => new QueueItemsDto
                {
                    Id = o.Id,
                    Queue_id = o.Queue_id,
                    Pass_time = o.Pass_time,
                    Is_pass = o.Is_pass,
                    Active = o.Active,
                    Call_number = o.Call_number,
                    Created = o.Created,
                    Index = o.Index
                }).FirstOrDefault();
            return queueitems;
        }

        /// <summary>
        /// 跳过队列项
        /// </summary>
        /// <param name="queueItem"></param>
        public void UpdateQueueItemsNew(QueueItemsDto queueItem)
        {
            try
            {
                // EF turns the {0} to {4} placeholders into SQL parameters, so the values are not
                // spliced into the text. Only the four listed columns change, and updated is
                // always set from the current time rather than from the DTO.
                string sql = "update c_queue_items set pass_time={0}, updated={1}, is_pass={2}, active={3} where id={4}";
                CurrentDbContext.Database.ExecuteSqlCommand(sql, queueItem.Pass_time, DatetimeHelper.ConvertDateTimeInt(DateTime.Now), queueItem.Is_pass, queueItem.Active, queueItem.Id);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the caller cannot tell whether the row
                // changed.
                SysLogsManager.Instance.AddError(ex, "EF UpdateQueueItems", "");
            }
        }

        /// <summary>
        /// 获取可推送短信Id
        /// </summary>
        /// <param name="queueId">业务队列</param>
        /// <param name="itemId">队列项</param>
        /// <param name="limit">推送顺延数</param>
        /// <returns>可推送短信Id</returns>
        public int GetNoticeItemId(int queueId, string itemId, int limit)
        {
            // Throws FormatException for a non-numeric itemId, and nothing in this method catches
            // it.
            int lastId = Int32.Parse(itemId);
            // Candidates are items of this queue after lastId that are not deleted, not passed and
            // whose Notice_time is below 1, taken in Id order. The list's last element is the
            // limit-th candidate, or the last one if fewer exist. Example: lastId 100, candidates
            // 103, 105 and 110, limit 2 takes 103 and 105 and yields 105.
            QueueItemsDto queueItem = CurrentDbContext.Set<QueueItemsEntity>()
                .AsNoTracking()
            .Where(it => it.Queue_id == queueId
                        && it.Id > lastId
                        && it.Is_delete == 0
                        && it.Is_pass == 0
                        && it.Notice_time < 1)
                .OrderBy(it => it.Id)
                .Take(limit)
                .Select(o => new QueueItemsDto
                {
                    Id = o.Id,
                    Tel = o.Tel
                })
                .ToList()
                .LastOrDefault();

            // No candidate, which includes a limit of 0, yields 0.
            if (queueItem == null)
                return 0;

            int idRet = queueItem.Id;
            string tel = queueItem.Tel;

            // The pattern is anchored only at the start, so extra characters after the digits
            // still match, and Regex.IsMatch throws on a null Tel. A non-matching number returns 0
            // rather than moving on to another candidate.
            if (Regex.IsMatch(tel, "^[1]+[3,5,7,8,9]+\\d{9}"))
            {
                return idRet;
            }
            else
                return 0;
        }

        /// <summary>
        /// 更新c_queue_items信息
        /// </summary>
        /// <param name="queueitemsDto">c_queue_items数据传输对象</param>
        /// <returns>更新结果</returns>
        public BaseDto<int> UpdateQueueItems(QueueItemsDto queueitemsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // Builds a fresh entity from the DTO rather than loading the stored row, so the
                // update carries whatever values the DTO holds for every mapped property.
                var queueitems = Mapper.Map<QueueItemsEntity>(queueitemsDto);
                _repository.Update(queueitems, false);
                // Success means SaveChanges reported at least one affected row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "更新c_queue_items出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;

        }

        /// <summary>
        /// 添加c_queue_items
        /// </summary>
        /// <param name="queueitemsDto">c_queue_items数据传输对象</param>
        /// <returns>添加结果</returns>
        public BaseDto<int> InsertQueueItems(QueueItemsDto queueitemsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                var queueitems = Mapper.Map<QueueItemsEntity>(queueitemsDto);
                _repository.Insert(queueitems);
                // As with update, the insert counts as successful only when SaveChanges reports a
                // written row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "添加c_queue_items出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 删除c_queue_items
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteQueueItems(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // A stub entity with only Id set is passed to Delete; no row is loaded here before
                // deleting.
                QueueItemsEntity queueitem = new QueueItemsEntity()
                {
                    Id = id
                };
                _repository.Delete(queueitem);
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "删除c_queue_items出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }
        #endregion
    }
}
