/*
 * Gives the WPF client one shared entry point for recharge-activity lookups. Both methods pass
 * their integer argument unchanged to the service layer's ActivityServiceLogic singleton and
 * return its DTO as is, with no caching or error handling here.
 */
namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 充值活动逻辑
    /// </summary>
    public class ActivityRechargeLogic
    {
        public static readonly object objLock = new object();
        private static ActivityRechargeLogic _instance;
        public static ActivityRechargeLogic Instance
        {
            get
            {
                // The null check and the creation sit under one lock, so concurrent first callers
                // still get the same instance; every later read also takes the lock.
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ActivityRechargeLogic();
                    }
                }
                return _instance;
            }
        }
        private ActivityRechargeLogic() { }
        #region 充值活动
        /// <summary>
        /// 充值活动信息
        /// </summary>
        /// <param name="activityRecharge">活动赠送记录ID</param>
        /// <returns></returns>
        public Service.Core.Dto.ActivityRechargeDto GetActivityRecharge(int activityRecharge)
        {
            return Service.Business.Logic.ActivityServiceLogic.Instance.GetActivityRecharge(activityRecharge);
        }
        public Service.Core.Dto.ActivityRechargeDto GetActivityRechargeRate(int rechargeId)
        {
            return Service.Business.Logic.ActivityServiceLogic.Instance.GetActivityRechargeRate(rechargeId);
        }
        #endregion
    }
}
