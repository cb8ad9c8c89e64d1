/*
 * Reads and updates queue entries through a lazily created singleton, which also has a public
 * constructor. Each call forwards to the QueueItemsServiceLogic singleton to fetch an entry by ID,
 * save an entry, or get the ID of the entry at a given position.
 */
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    public class QueueItemsLogic
    {
        public QueueItemsLogic() { }

        private static readonly object _lockObj = new object();
        private static QueueItemsLogic _instance;

        public static QueueItemsLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new QueueItemsLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 根据排队Id获取排队记录
        /// </summary>
        /// <param name="queueItemId"></param>
        /// <returns></returns>
        public QueueItemsDto GetQueueItem(int queueItemId)
        {
            return Service.Business.Logic.QueueItemsServiceLogic.Instance.GetQueueItem(queueItemId);
        }

        public void UpdateQueueItemsNew(QueueItemsDto queueItem)
        {
            // Returns nothing, so the caller gets no sign of whether the update succeeded.
            Service.Business.Logic.QueueItemsServiceLogic.Instance.UpdateQueueItemsNew(queueItem);
        }

        /// <summary>
        /// 获取第limit位排队项Id
        /// </summary>
        /// <param name="queueId"></param>
        /// <param name="itemId"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public int GetNoticeItemId(int queueId, string itemId, int limit)
        {
            // The queue ID, the string item ID and limit go straight to the service, and its int
            // answer comes back unchanged. limit is not range-checked here, so 0 or a negative
            // value reaches the service as is.
            return Service.Business.Logic.QueueItemsServiceLogic.Instance.GetNoticeItemId(queueId, itemId, limit);
        }


    }
}
