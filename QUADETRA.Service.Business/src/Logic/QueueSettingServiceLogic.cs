/*
 * Returns the queue setting through one call to the queue setting service from
 * ServiceFactory.Intance, behind an instance created when the type is first used.
 */
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business.Logic
{
    public class QueueSettingServiceLogic
    {
        private static QueueSettingServiceLogic _instance = new QueueSettingServiceLogic();

        private QueueSettingServiceLogic() { }

        public static QueueSettingServiceLogic Instance
        {
            get { return _instance; }
        }

        private readonly object _lockObjPayType = new object();

        /// <summary>
        /// 获得排队设置
        /// </summary>
        /// <returns></returns>
        public QueueSettingDto GetQueueSetting()
        {
            // Nothing is cached here, so each call asks the service again.
            return ServiceFactory.Intance.QueueSettingServiceObj.GetQueueSetting();
        }
    }
}
