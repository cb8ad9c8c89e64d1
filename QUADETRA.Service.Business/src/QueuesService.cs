/*
 * Looks up a queue record by its server-side number, and pages, updates, inserts and deletes queue
 * rows. The lookup reads through the base service's CurrentDbContext. Paging and writes go through
 * a QueuesEntity repository that the constructor obtains separately. Writes map the incoming DTO
 * to an entity, call SaveChanges, and treat a positive affected-row count as success. Any
 * exception is logged and returned as a failed BaseDto with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// c_queues 领域服务
    /// </summary>
    public class QueuesService : BaseService<QueueItemsEntity>
    {
        /// <summary>
        /// Typed to QueuesEntity, while the base class is given QueueItemsEntity; the base type
        /// argument does not limit what GetQueueByServerId reads, because that method calls
        /// Set&lt;QueuesEntity&gt;() directly.
        /// </summary>
        private IRepository<QueuesEntity> _repository;

        /// <summary>
        /// The optional dbContext reaches only the base class; the repository below is requested
        /// with null, not with this context.
        /// </summary>
        public QueuesService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // The static maps must exist before any Map call in the paging and write methods
            // below.
            AutoMapper.Mapper.CreateMap<QueuesEntity, QueuesDto>();
            AutoMapper.Mapper.CreateMap<QueuesDto, QueuesEntity>();
            _repository = RepositoryFactory<QueuesEntity>.GetRepository(null);
        }

        /// <summary>
        /// 通过服务器端编号获取窗口号
        /// </summary>
        /// <param name="queueId">服务器端编号</param>
        /// <returns>窗口对应对象</returns>
        public QueuesDto GetQueueByServerId(int queueId)
        {
            // Matches Server_id, not Id, against queueId and projects only Pass, Unpass, Id and
            // Alias_prefix, so other DTO members stay at their defaults. No match gives null. With
            // several matches and no ordering, which row is returned is not fixed.
            var queueEntity = CurrentDbContext.Set<QueuesEntity>().AsNoTracking()
                .Where(p => p.Server_id == queueId).Select(o => new QueuesDto()
                                                               {
                                                                   Pass = o.Pass,
                                                                   Unpass = o.Unpass,
                                                                   Id = o.Id,
                                                                   Alias_prefix = o.Alias_prefix,
                                                               }).FirstOrDefault();

            return queueEntity;
        }

        /// <summary>
        /// 分页查询c_queues，可根据条件过滤
        /// </summary>
        /// <param name="queuesCondDto">c_queues过滤条件</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<PageDto<QueuesDto>> QueryQueues(QueuesCondDto queuesCondDto)
        {
            var baseDto = new BaseDto<PageDto<QueuesDto>>();

            try
            {
                // A null condition returns a BaseDto with IsSuccess and Result both unassigned,
                // and no query is run.
                if (queuesCondDto != null)
                {
                    var querySettings = _repository.Query();

                    // Ordering by Id makes the pages stable and is needed for Entity Framework's
                    // Skip. Example: 12 rows, PageSize 5, page 3 gives PageCount 3, TotalItemCount
                    // 12 and 2 rows. Page index or size below 1 throws inside PagedList and is
                    // caught below.
                    var pageModel = querySettings.OrderBy(o => o.Id).ToPagedList(queuesCondDto.CurrentPageIndex, queuesCondDto.PageSize);

                    // Assigned before mapping; a mapping failure is turned back into false by the
                    // catch.
                    baseDto.IsSuccess = true;
                    var queues = new PageDto<QueuesDto>
                    {
                        ToalPage = pageModel.PageCount,
                        CurrentPageIndex = pageModel.PageNumber,
                        PageSize = pageModel.PageSize,
                        TotalItem = pageModel.TotalItemCount,
                        Items = new List<QueuesDto>()
                    };

                    pageModel.ToList().ForEach(c => queues.Items.Add(AutoMapper.Mapper.Map<QueuesDto>(c)));

                    baseDto.Result = queues;
                }
            }
            catch (Exception ex)
            {
                // Only this fixed text is returned to the caller; the exception details are only
                // logged.
                var msg = "查询c_queues列表出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id更新c_queues实体
        /// </summary>
        /// <param name="queuesDto">c_queues实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> UpdateQueues(QueuesDto queuesDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                _repository.Update(AutoMapper.Mapper.Map<QueuesEntity>(queuesDto));

                // A zero affected-row count yields false with no Message; Result is never set by
                // the write methods.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_queues出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 添加c_queues实体
        /// </summary>
        /// <param name="queuesDto">c_queues实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> InsertQueues(QueuesDto queuesDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // The mapped entity is inserted as given; success again requires SaveChanges to
                // report more than zero rows.
                _repository.Insert(AutoMapper.Mapper.Map<QueuesEntity>(queuesDto));

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_queues出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id删除c_queues实体
        /// </summary>
        /// <param name="id">c_queues实体编码</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> DeleteQueues(int id)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // Only the Id is set on the stub passed to Delete, so the row is not read first.
                // An unknown id gives IsSuccess false, whether SaveChanges returns 0 or throws.
                _repository.Delete(new QueuesEntity { Id = id });

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_queues出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }


    }
}
