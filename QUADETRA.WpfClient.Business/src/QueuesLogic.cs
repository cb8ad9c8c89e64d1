/*
 * Looks up the queue for a server ID through a lazily created singleton that forwards the ID to
 * the QueuesServiceLogic singleton.
 */
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    public class QueuesLogic
    {
        public QueuesLogic() { }

        private static readonly object _lockObj = new object();
        private static QueuesLogic _instance;

        public static QueuesLogic Instance
        {
            get
            {
                // The lock makes the null check and the creation a single step, although the
                // public constructor still allows separate instances.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new QueuesLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 通过叫号机Id获取队伍信息
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public QueuesDto GetQueueByServerId(int serverId)
        {
            return Service.Business.Logic.QueuesServiceLogic.Instance.GetQueueByServerId(serverId);
        }

    }
}
