/*
 * Lists queued task records page by page and inserts, updates and deletes them, mapping between
 * QueuedTasksEntity and QueuedTasksDto through AutoMapper. The constructor registers those maps
 * and fetches the repository from RepositoryFactory, and the other methods depend on both. Writes
 * call SaveChanges immediately and report success only when it affects at least one row. Any
 * exception is logged through LogHelper and turned into a failed BaseDto with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class QueuedTasksService
    {
        IRepository<QueuedTasksEntity> _repository;
        public QueuedTasksService()
        {
            // The static AutoMapper.Mapper receives both maps again every time this service is
            // constructed.
            AutoMapper.Mapper.CreateMap<QueuedTasksEntity, QueuedTasksDto>();
            AutoMapper.Mapper.CreateMap <QueuedTasksDto, QueuedTasksEntity>();
            _repository = RepositoryFactory<QueuedTasksEntity>.GetRepository();
        }
        /// <summary>  
        /// 查询QueuedTasksEntity列表    
        /// </summary>  
        /// <param name="queuedtasksCondDto">queuedtasksCondDto</param>  
        public BaseDto<PageDto<QueuedTasksDto>> QueryQueuedTasks(QueuedTasksCondDto queuedtasksCondDto)
        {
            var result = new BaseDto<PageDto<QueuedTasksDto>>();
            try
            {
                // A null condition returns the BaseDto untouched: no query runs and Result stays
                // unset.
                if (queuedtasksCondDto != null)
                {
                    var query = _repository.Query(null);
                    // The Id ordering fixes which rows fall on which page. ToPagedList reads
                    // CurrentPageIndex as 1-based, so 7 rows with PageSize 5 give PageCount 2,
                    // with page 2 holding 2 rows. A page index or size under 1 throws and is
                    // reported as failure.
                    var queuedtasksEntity = query.OrderBy(o => o.Id).ToPagedList(queuedtasksCondDto.CurrentPageIndex, queuedtasksCondDto.PageSize);
                    result.IsSuccess = true;
                    var queuedtasksDto = new PageDto<QueuedTasksDto> 
                    {   
                        ToalPage = queuedtasksEntity.PageCount, 
                        CurrentPageIndex = queuedtasksEntity.PageNumber, 
                        PageSize = queuedtasksEntity.PageSize, 
                        TotalItem = queuedtasksEntity.TotalItemCount, 
                        Items = new List<QueuedTasksDto>() 
                    };
                    // Entities of the current page are converted one by one with the entity-to-DTO
                    // map registered in the constructor.
                    queuedtasksEntity.ToList().ForEach(c => queuedtasksDto.Items.Add(AutoMapper.Mapper.Map<QueuedTasksDto>(c)));
                    result.Result = queuedtasksDto;
                }
            }
            catch (Exception ex)
            {
                var errormsg = "查询queued_tasks列表出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
        /// <summary>  
        /// 修改QueuedTasksEntity
        /// </summary>  
        /// <param name="queuedtasksDto">queuedtasksDto</param>  
        public BaseDto<int> UpdateQueuedTasks(QueuedTasksDto queuedtasksDto)
        {
            var result = new BaseDto<int> ();
            try
            {
                // The int Result of the returned BaseDto is never assigned, so callers learn the
                // outcome only from IsSuccess and Message.
                _repository.Update(AutoMapper.Mapper.Map<QueuedTasksEntity>(queuedtasksDto), false);

                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "更新queued_tasks出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 新增QueuedTasksEntity
        /// </summary>  
        /// <param name="queuedtasksDto">queuedtasksDto</param>  
        public BaseDto<int> InsertQueuedTasks(QueuedTasksDto queuedtasksDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(AutoMapper.Mapper.Map<QueuedTasksEntity>(queuedtasksDto));

                // A SaveChanges count of 0 gives IsSuccess false with no Message, while an
                // exception gives false plus the fixed message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "添加queued_tasks出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 删除QueuedTasksEntity
        /// </summary>  
        /// <param name="id">id</param>  
        public BaseDto<int> DeleteQueuedTasks(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Delete receives a new entity carrying only the int Id, so the row is not read
                // here first.
                _repository.Delete(new QueuedTasksEntity { Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "删除queued_tasks出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
    }
}
