/*
 * Provides one shared instance that forwards recharge-discount queries to the services held by
 * ServiceFactory.Intance. Each public method makes exactly one factory call and returns its result
 * unchanged, so lookup rules, null results and exceptions all come from the factory's services.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Helpers;
using PagedList;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Repository;
using System.Data.Entity;

namespace LorveZo.Service.Business.Logic
{
    public class ActivityServiceLogic
    {
        private static readonly object _lockObj = new object();
        private static ActivityServiceLogic _instance = null;

        private ActivityServiceLogic()
        {
        }

        public static ActivityServiceLogic Instance
        {
            get
            {
                // The lock covers both the null check and the construction, so callers arriving
                // together on first access all get the same object; it is taken on every read, not
                // just the first.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new ActivityServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获得充值优惠
        /// </summary>
        /// <param name="rechargeId">充值Id</param>
        /// <returns></returns>
        public ActivityRechargeDto GetActivityRecharge(int rechargeId)
        {
            // The id is passed straight through; no validation or caching happens at this level.
            return ServiceFactory.Intance.ActivityRechargeServiceObj.QueryActivityRechargeById(rechargeId);
        }

        /// <summary>
        /// 获得充值优惠比率
        /// </summary>
        /// <param name="rechargeId">充值Id</param>
        /// <returns></returns>
        public ActivityRechargeDto GetActivityRechargeRate(int rechargeId)
        {
            return ServiceFactory.Intance.ActivityRechargeServiceObj.QueryActivityRechargeRate(rechargeId);
        }

        /// <summary>
        /// 取出门售充值折扣活动
        /// </summary>
        /// <returns></returns>
        public ActivityDto GetRechargeActivity()
        {
            // Which activity counts as the in-store recharge discount is decided by the activity
            // service, not here.
            return ServiceFactory.Intance.ActivityServiceObj.GetRechargeActivity();
        }
    }
}
