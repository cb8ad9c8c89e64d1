/*
 * Pages, updates, inserts and deletes c_queue_reserves rows through a repository, mapping between
 * QueueReservesEntity and QueueReservesDto with AutoMapper. The constructor has to run first,
 * because it registers both mappings and obtains the repository every method uses. Each method
 * catches any exception, logs a fixed message and returns that message in a BaseDto with IsSuccess
 * false, so callers check the flag instead of catching.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using PagedList;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Entity;
namespace LorveZo.Service.Business
{
    /// <summary>
    /// c_queue_reserves服务类
    /// </summary>
    public class QueueReservesService
    {
        #region 构造函数
        /// <summary>
        /// Obtained from RepositoryFactory in the constructor; it is the only data path in this
        /// class.
        /// </summary>
        private IRepository<QueueReservesEntity> _repository;
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueueReservesService()
        {
            // Both map directions are registered in the static Mapper configuration each time a
            // service is built; the Map calls in the methods rely on them.
            Mapper.CreateMap<QueueReservesEntity, QueueReservesDto>();
            Mapper.CreateMap<QueueReservesDto, QueueReservesEntity>();
            _repository = RepositoryFactory<QueueReservesEntity>.GetRepository();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 查询c_queue_reserves列表
        /// </summary>
        /// <param name="queuereservesCondDto">c_queue_reserves查询条件</param>
        /// <returns>c_queue_reserves列表</returns>
        public BaseDto<PageDto<QueueReservesDto>> QueryQueueReserves(QueueReservesCondDto queuereservesCondDto)
        {
            var result = new BaseDto<PageDto<QueueReservesDto>>();
            try
            {
                // With a null condition nothing runs, and the result keeps its default IsSuccess
                // and a null Result.
                if (queuereservesCondDto != null)
                {
                    var queuereservess = _repository.Query();
                    // The condition supplies only page index and page size, so every row is paged
                    // with no filter. Sorting by Id is needed before the skip/take that
                    // ToPagedList sends to the database. Example: 12 rows with PageSize 5 and page
                    // 2 yields rows 6 to 10 and PageCount 3.
                    var page = queuereservess.OrderBy(o => o.Id).ToPagedList(queuereservesCondDto.CurrentPageIndex, queuereservesCondDto.PageSize);
                    result.IsSuccess = true;
                    var pageDto = new PageDto<QueueReservesDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<QueueReservesDto>()
                    };
                    page.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<QueueReservesDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // The fixed message goes into the result, while the exception detail goes only to
                // the log.
                var error = "查询c_queue_reserves列表出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 更新c_queue_reserves信息
        /// </summary>
        /// <param name="queuereservesDto">c_queue_reserves数据传输对象</param>
        /// <returns>更新结果</returns>
        public BaseDto<int> UpdateQueueReserves(QueueReservesDto queuereservesDto)
        {
            var result = new BaseDto<int>();
            try
            {
                var queuereserves = Mapper.Map<QueueReservesEntity>(queuereservesDto);
                // The entity is built from the DTO rather than read from the database, so its
                // values come entirely from the caller.
                _repository.Update(queuereserves, false);
                // IsSuccess is true only if SaveChanges reports at least one changed row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "更新c_queue_reserves出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;

        }

        /// <summary>
        /// 添加c_queue_reserves
        /// </summary>
        /// <param name="queuereservesDto">c_queue_reserves数据传输对象</param>
        /// <returns>添加结果</returns>
        public BaseDto<int> InsertQueueReserves(QueueReservesDto queuereservesDto)
        {
            var result = new BaseDto<int>();
            try
            {
                var queuereserves = Mapper.Map<QueueReservesEntity>(queuereservesDto);
                _repository.Insert(queuereserves);
                // Under the same rule, at least one written row counts as success.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "添加c_queue_reserves出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 删除c_queue_reserves
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteQueueReserves(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only Id is set on this entity; nothing is loaded before it is passed to Delete.
                QueueReservesEntity queuereserve = new QueueReservesEntity()
                {
                    Id = id
                };
                _repository.Delete(queuereserve);
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "删除c_queue_reserves出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }
        #endregion
    }
}
