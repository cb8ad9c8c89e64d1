/*
 * Serves the queue-setting records. It reads one setting row directly from the base service's
 * context and, through a repository, pages, updates, inserts and deletes rows. The query and write
 * methods each wrap their work in a try/catch that logs any exception and returns a BaseDto. Its
 * IsSuccess flag and fixed Message carry the outcome, so callers check the flag instead of
 * catching. The constructor has to run first: it registers the entity/DTO maps that every later
 * Map call depends on, and it obtains the repository used by every method except GetQueueSetting.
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
    /// c_queue_setting 领域服务
    /// </summary>
    public class QueueSettingService : BaseService<QueueSettingEntity>
    {
        /// <summary>
        /// Shared by the paging, update, insert and delete methods; assigned once in the
        /// constructor.
        /// </summary>
        private IRepository<QueueSettingEntity> _repository;

        /// <summary>
        /// The optional dbContext goes only to the base class, where GetQueueSetting reaches it as
        /// CurrentDbContext; the repository below is requested with null rather than with this
        /// context.
        /// </summary>
        public QueueSettingService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // Both directions are needed: queries map entity to DTO and writes map DTO to entity.
            // The static AutoMapper Mapper throws when Map is called for a pair that was never
            // registered.
            AutoMapper.Mapper.CreateMap<QueueSettingEntity, QueueSettingDto>();
            AutoMapper.Mapper.CreateMap<QueueSettingDto, QueueSettingEntity>();
            // The repository is obtained once per service instance and reused by every call on it.
            _repository = RepositoryFactory<QueueSettingEntity>.GetRepository(null);
        }

        /// <summary>
        /// 获取客户端呼叫方式
        /// </summary>
        /// <returns></returns>
        public QueueSettingDto GetQueueSetting()
        {
            // Reads without change tracking and projects only Id and Call_advance_number, so all
            // other DTO members keep their default values. There is no OrderBy, so the database
            // decides which row counts as first; an empty table gives null, which callers must
            // handle.
            var queueSettingEntity = CurrentDbContext.Set<QueueSettingEntity>().AsNoTracking().Select(o => new QueueSettingDto()
            {
                Id = o.Id,
                Call_advance_number = o.Call_advance_number,
            }).FirstOrDefault();

            return queueSettingEntity;
        }



        /// <summary>
        /// 分页查询c_queue_setting，可根据条件过滤
        /// </summary>
        /// <param name="queuesettingCondDto">c_queue_setting过滤条件</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<PageDto<QueueSettingDto>> QueryQueueSetting(QueueSettingCondDto queuesettingCondDto)
        {
            var baseDto = new BaseDto<PageDto<QueueSettingDto>>();

            try
            {
                // A null condition skips the query entirely, and the method returns a BaseDto on
                // which neither IsSuccess nor Result has been set.
                if (queuesettingCondDto != null)
                {
                    var querySetting = _repository.Query();

                    // Entity Framework rejects Skip on an unordered query, so the OrderBy by Id is
                    // required for paging. PagedList numbers pages from 1 and throws when the page
                    // index or size is below 1; that exception lands in the catch. Example: 23
                    // rows with PageSize 10 and CurrentPageIndex 3 give PageCount 3,
                    // TotalItemCount 23 and rows 21–23.
                    var pageModel = querySetting.OrderBy(o => o.Id).ToPagedList(queuesettingCondDto.CurrentPageIndex, queuesettingCondDto.PageSize);

                    // Success is set before the mapping step; if mapping throws, the catch resets
                    // it to false.
                    baseDto.IsSuccess = true;
                    var queuesetting = new PageDto<QueueSettingDto>
                    {
                        ToalPage = pageModel.PageCount,
                        CurrentPageIndex = pageModel.PageNumber,
                        PageSize = pageModel.PageSize,
                        TotalItem = pageModel.TotalItemCount,
                        Items = new List<QueueSettingDto>()
                    };

                    pageModel.ToList().ForEach(c => queuesetting.Items.Add(AutoMapper.Mapper.Map<QueueSettingDto>(c)));

                    baseDto.Result = queuesetting;
                }
            }
            catch (Exception ex)
            {
                // Only this fixed text reaches the caller; the exception detail goes to the log
                // alone.
                var msg = "查询c_queue_setting列表出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id更新c_queue_setting实体
        /// </summary>
        /// <param name="queuesettingDto">c_queue_setting实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> UpdateQueueSetting(QueueSettingDto queuesettingDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // The DTO is mapped into a fresh entity instance that was never loaded, so the row
                // to update is identified only by the Id the caller supplies.
                _repository.Update(AutoMapper.Mapper.Map<QueueSettingEntity>(queuesettingDto));

                // If SaveChanges affects no rows, IsSuccess is false and Message stays unset,
                // unlike the exception path; Result is never filled by this method.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_queue_setting出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 添加c_queue_setting实体
        /// </summary>
        /// <param name="queuesettingDto">c_queue_setting实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> InsertQueueSetting(QueueSettingDto queuesettingDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // Same success rule as the update: at least one affected row counts as success.
                _repository.Insert(AutoMapper.Mapper.Map<QueueSettingEntity>(queuesettingDto));

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_queue_setting出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id删除c_queue_setting实体
        /// </summary>
        /// <param name="id">c_queue_setting实体编码</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> DeleteQueueSetting(int id)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // A stub that carries only the Id is handed to the repository, so no row is loaded
                // first. A missing id ends with IsSuccess false whether SaveChanges returns 0 or
                // throws.
                _repository.Delete(new QueueSettingEntity { Id = id });

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_queue_setting出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }


    }
}
