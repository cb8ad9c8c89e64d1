/*
 * Pages, updates, inserts and deletes queue-web records through a single repository, using
 * AutoMapper to convert between entity and DTO. It has no base class and takes no DbContext, so
 * every operation goes through that repository. Each public method catches any exception, logs it
 * under a fixed message, and reports the outcome only through BaseDto.IsSuccess and Message. The
 * map registration in the constructor must run before any Map call.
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
    /// c_queue_web 领域服务
    /// </summary>
    public class QueueWebService
    {
        /// <summary>
        /// Created in the constructor and shared by all four operations of this instance.
        /// </summary>
        private IRepository<QueueWebEntity> _repository;

        public QueueWebService()
        {
            // Registers both directions in AutoMapper's static configuration: QueryQueueWeb needs
            // entity to DTO and the write methods need DTO to entity.
            AutoMapper.Mapper.CreateMap<QueueWebEntity, QueueWebDto>();
            AutoMapper.Mapper.CreateMap<QueueWebDto, QueueWebEntity>();
            _repository = RepositoryFactory<QueueWebEntity>.GetRepository(null);
        }

        /// <summary>
        /// 分页查询c_queue_web，可根据条件过滤
        /// </summary>
        /// <param name="queuewebCondDto">c_queue_web过滤条件</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<PageDto<QueueWebDto>> QueryQueueWeb(QueueWebCondDto queuewebCondDto)
        {
            var baseDto = new BaseDto<PageDto<QueueWebDto>>();

            try
            {
                // With a null condition nothing is queried and the returned BaseDto carries no
                // Result and no IsSuccess assignment.
                if (queuewebCondDto != null)
                {
                    var queryQueueWebs = _repository.Query();

                    // Ordering by Id gives the paging a stable order and lets Entity Framework
                    // apply Skip. Example: 5 rows, PageSize 2, page 2 gives PageCount 3 and the
                    // rows with the third and fourth smallest Ids. A page index or size below 1
                    // makes PagedList throw, which is reported as a failure.
                    var pageModel = queryQueueWebs.OrderBy(o => o.Id).ToPagedList(queuewebCondDto.CurrentPageIndex, queuewebCondDto.PageSize);

                    // Set before mapping, so a mapping exception still ends as IsSuccess false in
                    // the catch.
                    baseDto.IsSuccess = true;
                    var queuewebs = new PageDto<QueueWebDto>
                    {
                        ToalPage = pageModel.PageCount,
                        CurrentPageIndex = pageModel.PageNumber,
                        PageSize = pageModel.PageSize,
                        TotalItem = pageModel.TotalItemCount,
                        Items = new List<QueueWebDto>()
                    };

                    // The page's rows are already loaded by ToPagedList; each one is mapped to a
                    // new DTO in Id order.
                    pageModel.ToList().ForEach(c => queuewebs.Items.Add(AutoMapper.Mapper.Map<QueueWebDto>(c)));

                    baseDto.Result = queuewebs;
                }
            }
            catch (Exception ex)
            {
                // Callers see only this message; the exception goes to the log.
                var msg = "查询c_queue_web列表出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id更新c_queue_web实体
        /// </summary>
        /// <param name="queuewebDto">c_queue_web实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> UpdateQueueWeb(QueueWebDto queuewebDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                _repository.Update(AutoMapper.Mapper.Map<QueueWebEntity>(queuewebDto));

                // Success means SaveChanges reported at least one affected row. Zero rows gives
                // false with an empty Message, and Result is left unset.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_queue_web出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 添加c_queue_web实体
        /// </summary>
        /// <param name="queuewebDto">c_queue_web实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> InsertQueueWeb(QueueWebDto queuewebDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // The DTO becomes a new entity, so any key the caller puts in it is passed along
                // as it stands.
                _repository.Insert(AutoMapper.Mapper.Map<QueueWebEntity>(queuewebDto));

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_queue_web出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id删除c_queue_web实体
        /// </summary>
        /// <param name="id">c_queue_web实体编码</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> DeleteQueueWeb(int id)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // Deletes by key through a stub entity with only Id set, without loading the row.
                // Zero affected rows and a thrown exception both end as IsSuccess false.
                _repository.Delete(new QueueWebEntity { Id = id });

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_queue_web出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }


    }
}
