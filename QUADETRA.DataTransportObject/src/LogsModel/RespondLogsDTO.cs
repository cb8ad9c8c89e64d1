/*
 * Combines a page of operation-log entries and its paging data, both mapped from the payload, with
 * view state that the IgnoreDataMember tags keep out of serialization. The Logs list is an
 * ObservableCollection, so bound views see rows as they are added or removed. Each
 * OperationlogShowModel keeps the raw created value as an int, with a separate CreatedStr for
 * display text.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.LogsModel
{
    /// <summary>
    /// 响应操作日志数据
    /// </summary>
    [DataContract]
    public class RespondLogsDTO
    {
        /// <summary>
        /// 操作日志
        /// </summary>
        [DataMember(Name="logs")]
        public ObservableCollection<OperationlogShowModel> Logs { get; set; }

        /// <summary>
        /// 分页数据
        /// </summary>
        [DataMember(Name="paging")]
        public PagingDTO PagingData { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [IgnoreDataMember]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [IgnoreDataMember]
        public string EntTime { get; set; }

        /// <summary>
        /// 查找内容
        /// </summary>
        [IgnoreDataMember]
        public string SearchContent { get; set; }

        /// <summary>
        /// 是否显示按钮
        /// </summary>
        [IgnoreDataMember]
        public bool IsShowButton { get; set; }

        /// <summary>
        /// Enable flag for the previous-page button, kept only in memory and never taken from the
        /// payload.
        /// </summary>
        [IgnoreDataMember]
        public bool UpPageBtnEnabled { get; set; }

        /// <summary>
        /// Enable flag for the next-page button, which is likewise local only.
        /// </summary>
        [IgnoreDataMember]
        public bool NextPageBtnEnabled { get; set; }

        /// <summary>
        /// Page number text for display; it is not serialized.
        /// </summary>
        [IgnoreDataMember]
        public string PageNoText { get; set; }

        //是否显示外接员工
        [IgnoreDataMember]
        public bool ShowThirdPartState { get; set; }
    }

    /// <summary>
    /// 操作日志
    /// </summary>
    [DataContract]
    public class OperationlogShowModel
    {
        /// <summary>
        /// 订单NO
        /// </summary>
        [DataMember(Name = "sn")]
        public long Sn { get; set; }

        /// <summary>
        /// 餐桌NO
        /// </summary>
        [DataMember(Name = "no")]
        public string DeskNo { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "operatorInfo")]
        public string OperatorInfo { get; set; }

        /// <summary>
        /// 授权人
        /// </summary>
        [DataMember(Name = "authorizerInfo")]
        public string AuthorizerInfo { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        [DataMember(Name = "type")]
        public string OperType { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember(Name = "created")]
        public int Created { get; set; }

        /// <summary>
        /// Display text for Created. The serializer ignores it, so it stays null after
        /// deserialization until code assigns it.
        /// </summary>
        [IgnoreDataMember]
        public string CreatedStr { get; set; }

        /// <summary>
        /// 操操作内容
        /// </summary>
        [DataMember(Name = "content")]
        public string Content { get; set; }

        /// <summary>
        /// 操作来源
        /// </summary>
        [DataMember(Name = "come_from")]
        public string ComeFrom { get; set; }
    }
}
