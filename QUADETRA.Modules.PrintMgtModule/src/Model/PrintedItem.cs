/*
 * Data contracts for the JSON that the print log query returns. PrintedItemsModel carries a result
 * flag, a message and Data, which holds one page of PrintedItem rows plus paging information. Each
 * row joins a seat, an order serial number and the print task record. Every field of the task
 * record, including counts and flags, is kept as a string. PrintMgtViewModel adds the rows to a
 * bound collection and copies Paging for the pager.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace WpfClient.Modules.PrintMgtModule.Model
{
    /// 座位
    [DataContract]
    public class CSeat
    {
        /// 编号
        [DataMember(Name="no")]
        public string No { get; set; }
    }
    /// 订单
    [DataContract]
    public class COrder
    {
        /// 单号序列号
        [DataMember(Name="sn")]
        public string Sn { get; set; }
    }

    /// 打印日志数据
    [DataContract]
    public class CPrinterTask
    {
        /// 标识编号
        [DataMember(Name="id")]
        public string Id { get; set; }
        /// 创建时间
        [DataMember(Name="created")]
        public string Created { get; set; }
        /// IP地址
        [DataMember(Name="ip")]
        public string Ip { get; set; }
        /// 是否成功
        [DataMember(Name = "is_succ")]
        public string IsSucc { get; set; }
        /// 是否已打印
        [DataMember(Name="is_done")]
        public string IsDone { get; set; }
        /// 打印次数
        [DataMember(Name = "print_repeat_times")]
        public string PrintRepeatTimes { get; set; }
        /// 活动
        [DataMember(Name="active")]
        public string Active { get; set; }
        /// 错误消息
        [DataMember(Name="failure_msg")]
        public string FailureMsg { get; set; }

    }

    /// 打印日志
    [DataContract]
    public class PrintedItem
    {
        /// 座位
        [DataMember(Name="CSeat")]
        public CSeat CSeat { get; set; }
        /// 订单序列号
        [DataMember(Name = "COrder")]
        public COrder COrder { get; set; }
        /// 打印任务
        [DataMember(Name = "CPrinterTask")]
        public CPrinterTask CPrinterTask { get; set; }

    }

    /// <summary>
    /// Payload for one page of logs: the rows and the paging block the view model copies into its
    /// Paging property. List may be missing, and the loader checks for that before use.
    /// </summary>
    [DataContract]
    public class Data
    {
        /// 打印日志列表
        [DataMember(Name="list")]
        public IList<PrintedItem> List { get; set; }

        /// 分页
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }
    }

    /// 打印日志返回数据模型
    [DataContract]
    public class PrintedItemsModel
    {
        /// 打印日志结果
        [DataMember(Name="result")]
        public bool Result { get; set; }
        /// 打印日志数据
        [DataMember(Name="data")]
        public Data Data { get; set; }

        /// 消息
        [DataMember(Name="msg")]
        public string Msg { get; set; }

        /// 活动类型
        [DataMember(Name="action")]
        public string Action { get; set; }
    }
}
