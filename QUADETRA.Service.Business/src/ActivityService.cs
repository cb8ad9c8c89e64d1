/*
 * Manages activity rows through the repository supplied by BaseService. The constructor registers
 * AutoMapper maps that convert between ActivityEntity and ActivityDto. The paged list, insert,
 * update and delete methods log any exception and wrap the outcome in a BaseDto with IsSuccess
 * and, on failure, a fixed Message. GetRechargeActivity instead returns one currently running
 * recharge discount activity, or null when none matches or the query fails. Each write is
 * committed by a SaveChanges call inside the same method.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.Tool.Config;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 活动service
    /// </summary>
    public class ActivityService : BaseService<ActivityEntity>
    {
        /// <summary>
        /// The optional DbContext is handed to BaseService, which decides what a null argument
        /// means. The AutoMapper maps are registered again on every construction, and the Map calls
        /// below depend on them.
        /// </summary>
        public ActivityService(System.Data.Entity.DbContext dbContext = null):base(dbContext)
        {
            //实体转换为dto
            Mapper.CreateMap<ActivityEntity, ActivityDto>();
            //dto转换为实体
            Mapper.CreateMap<ActivityDto, ActivityEntity>();
        }


        /// <summary>
        /// 根据条件查询活动
        /// </summary>
        /// <param name="activityCondDto">活动查询dto</param>
        /// <returns>活动dtoList</returns>
        public BaseDto<PageDto<ActivityDto>> QueryActivity(ActivityCondDto activityCondDto)
        {
            var result = new BaseDto<PageDto<ActivityDto>>();
            try
            {
                // A null condition skips the query, leaving IsSuccess and Result as the new
                // BaseDto has them and no Message.
                if (activityCondDto != null)
                {
                    var query = this.Repository.Query();

                    // Only paging fields are read, with rows ordered by Id. For example, 7 rows
                    // with PageSize 5 give PageCount 2, and page 2 holds rows 6 and 7. A page
                    // index or size below 1 makes PagedList throw into the catch.
                    var entityList = query.OrderBy(o => o.Id).ToPagedList(activityCondDto.CurrentPageIndex, activityCondDto.PageSize);

                    result.IsSuccess = true;

                    var dto = new PageDto<ActivityDto>()
                    {
                        ToalPage = entityList.PageCount,
                        CurrentPageIndex = entityList.PageNumber,
                        PageSize = entityList.PageSize,
                        TotalItem = entityList.TotalItemCount,
                        Items = new List<ActivityDto>()
                    };

                    // Materializes the page and maps each entity with the constructor's map,
                    // keeping the Id order.
                    entityList.ToList().ForEach(c => dto.Items.Add(Mapper.Map<ActivityDto>(c)));

                    result.Result = dto;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "查询c_activity列表出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 更新活动记录
        /// </summary>
        /// <param name="activityDto">活动记录dto</param>
        /// <returns>活动记录受影响行数</returns>
        public BaseDto<int> UpdateActivity(ActivityDto activityDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO becomes a fresh entity rather than a loaded row before the update is
                // queued.
                this.Repository.Update(Mapper.Map<ActivityEntity>(activityDto), false);
                // IsSuccess reflects whether at least one row changed; Result is not assigned
                // here.
                result.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "更新c_activity出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 添加活动记录
        /// </summary>
        ///<param name="activityDto">活动记录dto</param>
        /// <returns>活动记录受影响行数</returns>
        public BaseDto<int> InsertActivity(ActivityDto activityDto)
        {
            var result = new BaseDto<int>();
            try
            {
                this.Repository.Insert(Mapper.Map<ActivityEntity>(activityDto));
                // Success likewise means SaveChanges affected at least one row.
                result.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "添加c_activity出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除活动记录
        /// </summary>
        ///<param name="id">活动记录id</param>
        /// <returns>活动记录受影响行数</returns>
        public BaseDto<int> DeleteActivity(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // A stub entity with only Id identifies the row to remove.
                this.Repository.Delete(new ActivityEntity { Id = id });
                result.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "删除c_activity出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除活动记录全部
        /// </summary>
        /// <returns>活动记录受影响行数</returns>
        public BaseDto<int> DeleteActivityAll()
        {
            var result = new BaseDto<int>();
            try
            {
                // Targets every row whose Id is positive.
                this.Repository.Delete(d => d.Id > 0);
                // Result carries the SaveChanges count, and IsSuccess is true even when no rows
                // were removed.
                result.Result = this.Repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                string errInfo = "删除c_activity出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }
        /// <summary>
        /// 查找充值活动
        /// </summary>
        /// <returns></returns>
        public ActivityDto GetRechargeActivity()
        {
            // Filled by a projection, so only Active_type, End_time, Id, Name and Start_time are
            // set; other ActivityDto fields keep their defaults.
            IQueryable<ActivityDto> activity;
            ActivityDto rechargeActivity;

            try
            {
                // Matches only activities whose type is exactly "recharge_discount" that have
                // started and whose End_time is later than the server's local clock.
                activity = this.Repository.GetDbSet().AsNoTracking().Where(o =>o.Active_type=="recharge_discount"&& o.Start_time<=DateTime.Now&& o.End_time>DateTime.Now).Select(
                    o =>
                    new ActivityDto
                    {
                        Active_type = o.Active_type,
                        End_time = o.End_time,
                        Id = o.Id,
                        Name = o.Name,
                        Start_time = o.Start_time
                    });
                // FirstOrDefault runs the query. With no ordering, when several activities match,
                // this query does not fix which one is returned.
                rechargeActivity = activity.FirstOrDefault();
            }
            catch (Exception ex)
            {

                // The failure goes to the alert log and is reported as null, the same as when no
                // activity is running.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                rechargeActivity = null;
            }

            return rechargeActivity;
        }
    }
}
