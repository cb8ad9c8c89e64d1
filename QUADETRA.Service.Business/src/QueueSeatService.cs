/*
 * Provides paged listing plus update, insert and delete for c_queue_seat rows, converting between
 * QueueSeatEntity and QueueSeatDto with AutoMapper and writing through a repository. Construction
 * must come first, because it registers the two mappings and fetches the repository that all four
 * methods use. Exceptions are caught in each method: it logs a fixed message and returns it with
 * IsSuccess false.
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
    /// c_queue_seat服务类
    /// </summary>
    public class QueueSeatService
    {
        #region 构造函数
        /// <summary>
        /// Repository from RepositoryFactory; every read and write in this class goes through it.
        /// </summary>
        private IRepository<QueueSeatEntity> _repository;
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueueSeatService()
        {
            // Registers entity-to-DTO and DTO-to-entity maps in AutoMapper's static configuration,
            // repeated on each construction; without them the Map calls below fail.
            Mapper.CreateMap<QueueSeatEntity, QueueSeatDto>();
            Mapper.CreateMap<QueueSeatDto, QueueSeatEntity>();
            _repository = RepositoryFactory<QueueSeatEntity>.GetRepository();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 查询c_queue_seat列表
        /// </summary>
        /// <param name="queueseatCondDto">c_queue_seat查询条件</param>
        /// <returns>c_queue_seat列表</returns>
        public BaseDto<PageDto<QueueSeatDto>> QueryQueueSeat(QueueSeatCondDto queueseatCondDto)
        {
            var result = new BaseDto<PageDto<QueueSeatDto>>();
            try
            {
                // A null condition returns a result with default IsSuccess, a null Result and no
                // message.
                if (queueseatCondDto != null)
                {
                    var queueseats = _repository.Query();
                    // No filter is applied; only page index and size come from the condition.
                    // Entity Framework requires the Id ordering before ToPagedList can skip and
                    // take. Example: 7 rows, PageSize 3 and page 3 give one row and PageCount 3; a
                    // page or size below 1 throws and ends in the catch.
                    var page = queueseats.OrderBy(o => o.Id).ToPagedList(queueseatCondDto.CurrentPageIndex, queueseatCondDto.PageSize);
                    result.IsSuccess = true;
                    var pageDto = new PageDto<QueueSeatDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<QueueSeatDto>()
                    };
                    // Materialises the page, then maps each row to a DTO.
                    page.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<QueueSeatDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                var error = "查询c_queue_seat列表出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 更新c_queue_seat信息
        /// </summary>
        /// <param name="queueseatDto">c_queue_seat数据传输对象</param>
        /// <returns>更新结果</returns>
        public BaseDto<int> UpdateQueueSeat(QueueSeatDto queueseatDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // A new entity is built from the DTO, so the values written come from the caller,
                // not from the stored row.
                var queueseat = Mapper.Map<QueueSeatEntity>(queueseatDto);
                _repository.Update(queueseat, false);
                // Success only when SaveChanges reports an affected row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "更新c_queue_seat出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;

        }

        /// <summary>
        /// 添加c_queue_seat
        /// </summary>
        /// <param name="queueseatDto">c_queue_seat数据传输对象</param>
        /// <returns>添加结果</returns>
        public BaseDto<int> InsertQueueSeat(QueueSeatDto queueseatDto)
        {
            var result = new BaseDto<int>();
            try
            {
                var queueseat = Mapper.Map<QueueSeatEntity>(queueseatDto);
                _repository.Insert(queueseat);
                // The insert counts as successful when SaveChanges reports at least one row
                // written.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "添加c_queue_seat出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }

        /// <summary>
        /// 删除c_queue_seat
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteQueueSeat(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Delete receives an entity carrying only the Id; no existing row is read first.
                QueueSeatEntity queueseat = new QueueSeatEntity()
                {
                    Id = id
                };
                _repository.Delete(queueseat);
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var error = "删除c_queue_seat出错";
                LogHelper.Instance.LogError(error, ex);
                result.IsSuccess = false;
                result.Message = error;
            }
            return result;
        }
        #endregion
    }
}
