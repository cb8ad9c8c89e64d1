/*
 * Holds two independent, lazily created singletons. One returns the consume-point setting and the
 * other the queue-call setting, each forwarding to its own service singleton and returning the DTO
 * unchanged. Both classes have public constructors, so Instance is the shared object but other
 * instances can still be created.
 */
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 积分设置相关逻辑
    /// </summary>
    public class PointSettingLogic
    {
        public PointSettingLogic() { }

        private static readonly object _lockObj = new object();
        private static PointSettingLogic _instance;

        public static PointSettingLogic Instance
        {
            get
            {
                // The lock keeps the check and the creation together, so concurrent first calls
                // see one shared object. Each class has its own lock object, so the two never
                // block each other.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new PointSettingLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取消费积分设置
        /// </summary>
        /// <returns></returns>
        public PointSettingDto GetConsumePointSetting()
        {
            return Service.Business.Logic.PointSettingServiceLogic.Instance.GetConsumePointSetting();
        }
    }


    /// <summary>
    /// 叫号设置相关逻辑
    /// </summary>
    public class QueueSettingLogic
    {
        public QueueSettingLogic() { }

        private static readonly object _lockObj = new object();
        private static QueueSettingLogic _instance;

        public static QueueSettingLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new QueueSettingLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取叫号设置
        /// </summary>
        /// <returns></returns>
        public QueueSettingDto GetQueueSetting()
        {
            // The setting comes straight from QueueSettingServiceLogic; no defaults are filled in
            // here.
            return Service.Business.Logic.QueueSettingServiceLogic.Instance.GetQueueSetting();
        }


    }
}
