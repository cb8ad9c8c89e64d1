/*
 * Provides a lazily created singleton that holds its own OrderServiceLogic, separate from the one
 * OrderLogic keeps; the class has no operations beyond Instance.
 */
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 外卖订单
    /// </summary>
    public class TakeawayOrderLogic
    {
        public static readonly object objLock = new object();
        private static TakeawayOrderLogic _instance;
        public static TakeawayOrderLogic Instance
        {
            get
            {
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new TakeawayOrderLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// Built when the singleton is first created, because field initializers run before the
        /// private constructor body.
        /// </summary>
        private Service.Business.Logic.OrderServiceLogic _orderServiceLogic = new Service.Business.Logic.OrderServiceLogic();
        private TakeawayOrderLogic() { }

    }
}
