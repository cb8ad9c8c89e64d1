/*
 * Fetches a queue record by its server queue id by forwarding the id to the queues service from
 * ServiceFactory.Intance, through an eagerly created shared instance.
 */
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Business.Logic
{
    public class QueuesServiceLogic
    {
        private static QueuesServiceLogic _instance = new QueuesServiceLogic();

        private QueuesServiceLogic() { }

        public static QueuesServiceLogic Instance
        {
            get { return _instance; }
        }

        private readonly object _lockObjPayType = new object();

        /// <summary>
        /// 通过服务器排队ID获取排队信息
        /// </summary>
        /// <param name="queueId">服务器排队ID</param>
        /// <returns></returns>
        public QueuesDto GetQueueByServerId(int queueId)
        {
            // An id of zero or less is not rejected here and goes to GetQueueByServerId as given.
            return ServiceFactory.Intance.QueuesServiceObj.GetQueueByServerId(queueId);
        }
    }
}
