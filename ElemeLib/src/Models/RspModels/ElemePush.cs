/*
 * Holds a raw push envelope. Data keeps the message body as a JSON string, which must be parsed
 * again into a typed push model, and Task_id identifies the push.
 */
namespace ElemeLib.Models.RspModels
{
    public class ElemePush
    {
        /// <summary>
        /// 消息数组,包含一个订单 Id 或者订单状态更新信息,具体参考具体消息类型
        /// </summary>
       private string data;
        public string Data
        {
            get { return data; }
            set { data = value; }
        }


        /// <summary>
        /// 推送任务ID
        /// </summary>
        private string task_id;
        public string Task_id
        {
            get { return task_id; }
            set { task_id = value; }
        }

        
    }
}
