/*
 * Reads and writes online recharge activity rows through a repository obtained from
 * RepositoryFactory. The constructor registers AutoMapper maps that convert between
 * ActivityRechargeEntity and ActivityRechargeDto. The single-row lookups return a DTO or null. The
 * paged list, insert, update and delete methods wrap their outcome in a BaseDto carrying IsSuccess
 * and, on failure, a fixed Message. Every method catches and logs its own exceptions, so callers
 * see failures only as null or IsSuccess false. Each write is committed by a SaveChanges call
 * inside the same method.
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

namespace LorveZo.Service.Business
{
    //在线充值活动service
    public class ActivityRechargeService
    {
        /// <summary>
        /// Set once in the constructor and used by every method, so all calls on one instance share
        /// this repository and any state it keeps.
        /// </summary>
        private IRepository<ActivityRechargeEntity> _repository;

        /// <summary>
        /// Registers both AutoMapper directions on the static Mapper each time an instance is
        /// built. The Mapper.Map calls in the methods below rely on these maps existing.
        /// </summary>
        public ActivityRechargeService()
        {
            //实体转换为dto
            Mapper.CreateMap<ActivityRechargeEntity, ActivityRechargeDto>();
            //dto转换为实体
            Mapper.CreateMap<ActivityRechargeDto, ActivityRechargeEntity>();

            _repository = RepositoryFactory<ActivityRechargeEntity>.GetRepository();
        }

        /// <summary>
        /// Exposes the same repository instance the methods use, so callers can run their own
        /// queries or saves against it.
        /// </summary>
        public IRepository<ActivityRechargeEntity> Repository
        {
            get { return this._repository; }
        }

        /// <summary>
        /// 根据ID查询在线充值活动
        /// </summary>
        /// <param name="rechargeId">在线充值活动id</param>
        /// <returns>在线充值活动信息</returns>
        public ActivityRechargeDto QueryActivityRechargeById(int rechargeId)
        {
            // Stays null when no row has the given Id or when the query throws, so the return
            // value alone cannot tell a missing row from an error.
            ActivityRechargeDto activityrechargeDto = null;
            try
            {
                ActivityRechargeEntity activityRechargeEntity = _repository.Query(q => q.Id == rechargeId).FirstOrDefault();
                if (activityRechargeEntity != null)
                    activityrechargeDto = Mapper.Map<ActivityRechargeDto>(activityRechargeEntity);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("根据ID查询满减活动出错", ex);
            }
            return activityrechargeDto;
        }

        /// <summary>
        /// 查询满减活动比率
        /// </summary>
        /// <param name="rechargeId"></param>
        /// <returns></returns>
        public ActivityRechargeDto QueryActivityRechargeRate(int rechargeId)
        {
            ActivityRechargeDto recharge;
            try
            {
                // Builds the DTO inside the query instead of through AutoMapper, so it carries
                // only Id, taken from the argument, and Rate. Every other field keeps its default.
                // AsNoTracking keeps the read row out of the context's change tracking.
                recharge = _repository.GetDbSet().AsNoTracking().Where(it => it.Id == rechargeId).Select(
                  o =>
                  new ActivityRechargeDto
                  {
                      Id = rechargeId,
                      Rate = o.Rate
                  })
                  .FirstOrDefault();
            }
            catch (Exception ex)
            {

                // Errors go to the alert log instead of LogHelper, and null comes back, the same
                // result as when no row matches.
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                recharge = null;
            }
            return recharge;
        }

        /// <summary>
        /// 根据条件查询在线充值活动
        /// </summary>
        /// <param name="activityrechargeCondDto">在线充值活动查询dto</param>
        /// <returns>在线充值活动dtoList</returns>
        public BaseDto<PageDto<ActivityRechargeDto>> QueryActivityRecharge(ActivityRechargeCondDto activityrechargeCondDto)
        {
            var result = new BaseDto<PageDto<ActivityRechargeDto>>();
            try
            {
                // A null condition skips the query entirely: IsSuccess and Result are left as the
                // new BaseDto has them, and no Message is set.
                if (activityrechargeCondDto != null)
                {
                    var datas = _repository.Query();

                    // Only CurrentPageIndex and PageSize are read from the condition; no filter is
                    // applied, and ordering by Id keeps pages stable. For example, 25 rows with
                    // PageSize 10 and CurrentPageIndex 2 give PageCount 3, TotalItemCount 25 and
                    // rows 11 to 20. PagedList throws for a page index or size below 1, which
                    // lands in the catch below.
                    var epowerentityList = datas.OrderBy(o => o.Id).ToPagedList(activityrechargeCondDto.CurrentPageIndex, activityrechargeCondDto.PageSize);

                    result.IsSuccess = true;

                    var activityrechargeDto = new PageDto<ActivityRechargeDto>()
                    {
                        ToalPage = epowerentityList.PageCount,
                        CurrentPageIndex = epowerentityList.PageNumber,
                        PageSize = epowerentityList.PageSize,
                        TotalItem = epowerentityList.TotalItemCount,
                        Items = new List<ActivityRechargeDto>()
                    };

                    // Materializes the page and maps each entity through the map registered in the
                    // constructor, keeping the Id order.
                    epowerentityList.ToList().ForEach(c => activityrechargeDto.Items.Add(Mapper.Map<ActivityRechargeDto>(c)));

                    result.Result = activityrechargeDto;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "查询c_activity_recharge列表出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 更新在线充值活动记录
        /// </summary>
        /// <param name="activityrechargeDto">在线充值活动记录dto</param>
        /// <returns>在线充值活动记录受影响行数</returns>
        public BaseDto<int> UpdateActivityRecharge(ActivityRechargeDto activityrechargeDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a fresh entity rather than loading the stored row first.
                _repository.Update(Mapper.Map<ActivityRechargeEntity>(activityrechargeDto), false);
                // IsSuccess is true only when SaveChanges reports at least one affected row;
                // Result is not assigned here.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "更新c_activity_recharge出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 添加在线充值活动记录
        /// </summary>
        ///<param name="activityrechargeDto">在线充值活动记录dto</param>
        /// <returns>在线充值活动记录受影响行数</returns>
        public BaseDto<int> InsertActivityRecharge(ActivityRechargeDto activityrechargeDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // Relies on the DTO-to-entity map from the constructor; a mapping or save error
                // ends in the catch below.
                _repository.Insert(Mapper.Map<ActivityRechargeEntity>(activityrechargeDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "添加c_activity_recharge出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除在线充值活动记录
        /// </summary>
        ///<param name="id">在线充值活动记录id</param>
        /// <returns>在线充值活动记录受影响行数</returns>
        public BaseDto<int> DeleteActivityRecharge(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Passes a stub entity holding only Id, so the row is identified without being
                // read first.
                _repository.Delete(new ActivityRechargeEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "删除c_activity_recharge出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除在线充值活动记录全部
        /// </summary>
        /// <returns>在线充值活动记录受影响行数</returns>
        public BaseDto<int> DeleteActivityRechargeAll()
        {
            var result = new BaseDto<int>();
            try
            {
                // The predicate Id > 0 selects every row with a positive Id.
                _repository.Delete(d => d.Id > 0);
                // Unlike the single-row writes, Result holds the SaveChanges count and IsSuccess
                // is true even when that count is 0.
                result.Result = _repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                string errInfo = "删除c_activity_recharge出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }
    }
}
