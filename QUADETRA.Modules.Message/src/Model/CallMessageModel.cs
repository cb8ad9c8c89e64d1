using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;
using Microsoft.Practices.Prism.ViewModel;

namespace WpfClient.Moudlues.Message.Model
{
    /// <summary>
    /// 呼叫消息(服务员通知/门口通知)
    /// </summary>
    [DataContract]
    public class CallMessageModelDTO
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary>
        /// 结果数据
        /// </summary>
        [DataMember(Name = "data")]
        public CallMessageData Data { get; set; }
        /// <summary>
        /// 返回消息
        /// </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary>
        /// 跳转html
        /// </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    /// <summary>
    /// 一页呼叫消息及分页
    /// </summary>
    [DataContract]
    public class CallMessageData
    {
        /// <summary>
        /// 呼叫消息集合
        /// </summary>
        [DataMember(Name = "list")]
        public IList<MessageBody> List { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        [DataMember(Name = "paging")]
        public Paging Paging { get; set; }
    }

    /// <summary>
    /// 分页信息
    /// </summary>
    [DataContract]
    public class Paging : PagingDTO
    {
    }

    /// <summary>
    /// 一条呼叫记录(c_seat_call_records)
    /// </summary>
    [DataContract]
    public class MessageBody : NotificationObject
    {
        private bool _isMarked;

        /// <summary>
        /// 编号
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }
        /// <summary>
        /// 角色(waiter 服务员通知，customer 门口通知)
        /// </summary>
        [DataMember(Name = "role")]
        public string Role { get; set; }
        /// <summary>
        /// 服务员
        /// </summary>
        [DataMember(Name = "staff_name")]
        public string StaffName { get; set; }
        /// <summary>
        /// 呼叫动作
        /// </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        [DataMember(Name = "content")]
        public string Content { get; set; }
        /// <summary>
        /// 座位
        /// </summary>
        [DataMember(Name = "seat_id")]
        public string SeatId { get; set; }
        /// <summary>
        /// 是否已处理
        /// </summary>
        [DataMember(Name = "is_done")]
        public bool IsDone { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        [DataMember(Name = "from")]
        public string From { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// 界面勾选，标记全部时只提交勾选的消息
        /// </summary>
        public bool IsMarked
        {
            get { return _isMarked; }
            set
            {
                if (_isMarked != value)
                {
                    _isMarked = value;
                    this.RaisePropertyChanged(() => this.IsMarked);
                }
            }
        }
    }
}
