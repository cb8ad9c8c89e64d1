/*
 * Returns the consume point setting through one eagerly created shared instance, passing the call
 * straight to the point setting service from ServiceFactory.Intance.
 */
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business.Logic
{
    public class PointSettingServiceLogic
    {
        /// <summary>
        /// The static initializer builds the instance once, when the type is first used, so
        /// Instance needs no lock.
        /// </summary>
        private static PointSettingServiceLogic _instance = new PointSettingServiceLogic();

        private PointSettingServiceLogic() { }

        public static PointSettingServiceLogic Instance
        {
            get { return _instance; }
        }

        private readonly object _lockObjPayType = new object();


        /// <summary>
        /// 获得消费积分设置
        /// </summary>
        /// <returns></returns>
        public PointSettingDto GetConsumePointSetting()
        {
            return ServiceFactory.Intance.PointSettingServiceObj.GetConsumePointSetting();
        }
    }
}
