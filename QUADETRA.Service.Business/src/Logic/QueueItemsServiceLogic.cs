/*
 * Reads and updates queue items through one eagerly created shared instance. Each method forwards
 * its arguments unchanged to the queue items service from ServiceFactory.Intance.
 */
namespace LorveZo.Service.Business.Logic
{
    using LorveZo.Service.Core.Dto;
    using LorveZo.Service.Repository;

    public class QueueItemsServiceLogic
    {
        private static QueueItemsServiceLogic _instance = new QueueItemsServiceLogic();

        private QueueItemsServiceLogic() { }

        public static QueueItemsServiceLogic Instance
        {
            get { return _instance; }
        }

        private readonly object _lockObjPayType = new object();

        /// <summary>
        /// 获取排队项信息
        /// </summary>
        /// <param name="queueItemId">排队项ID</param>
        /// <returns></returns>
        public QueueItemsDto GetQueueItem(int queueItemId)
        {
            return ServiceFactory.Intance.QueueItemsServiceObj.GetQueueItem(queueItemId);
        }

        public void UpdateQueueItemsNew(QueueItemsDto queueItem)
        {
            // This method returns nothing, so it gives its caller no sign of whether the update
            // succeeded.
            ServiceFactory.Intance.QueueItemsServiceObj.UpdateQueueItemsNew(queueItem);
        }

        public int GetNoticeItemId(int queueId, string itemId, int limit)
        {
            // queueId, itemId and limit reach GetNoticeItemId unchanged, and its int result comes
            // back as is.
            return ServiceFactory.Intance.QueueItemsServiceObj.GetNoticeItemId(queueId, itemId, limit);
        }
    }

}
