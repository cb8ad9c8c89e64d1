/*
 * Plain holder that carries a task id, source tag, push payload object and TakeawayServerId
 * together.
 */
namespace MiviDor
{
    public class CallBackPara
    {
        public string TaskId { get; set; }
        public string ComeFrom { get; set; }
        public object PushObj { get; set; }//推送消息的JsonObj对象
        public string TakeawayServerId { get; set; }
    }
}
