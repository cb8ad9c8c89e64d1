/*
 * Shapes one page of the hall order list. RespondHallOrderDTO wraps an observable list of OrderDTO
 * entries and the paging block, and each OrderDTO nests the seat number, the order summary and the
 * user name in their own small contract types. The IgnoreDataMember properties (tab index,
 * page-button states, target page, search text, time range) are never read from or written to the
 * wire, so they keep client list state next to the received data.
 * RespondHallOrderInfoCancelReasonDTO carries the server's list of cancel reasons, each with a
 * client-only IsChecked flag, plus a client-only text.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class RespondHallOrderDTO
    {
        [DataMember(Name = "order")]
        public ObservableCollection<OrderDTO> Order { get; set; }

        [DataMember(Name = "paging")]
        public PagingDTO PagingDTO { get; set; }

        /// <summary>
        /// Unmarked members of a DataContract type are already skipped, and IgnoreDataMember states
        /// it explicitly. After deserialization these view fields hold defaults (0, false, null),
        /// so both page-button flags read false until code sets them.
        /// </summary>
        [IgnoreDataMember]
        public int TabControlIndex { get; set; }//tabcontrol的索引

        [IgnoreDataMember]
        public bool UpPageBtnEnabled { get; set; }//PageUp按钮是否可用

        [IgnoreDataMember]
        public bool NextPageBtnEnabled { get; set; }//NextPage按钮是否可用

        [IgnoreDataMember]
        public string PageNo { get; set; }//跳转页码

        [IgnoreDataMember]
        public string SearchContent { get; set; }//搜索框的内容

        [IgnoreDataMember]
        public string StartTime { get; set; }//开始时间

        [IgnoreDataMember]
        public string EndTime { get; set; }//结束时间
    }

    [DataContract]
    public class OrderDTO
    {
        [DataMember(Name = "CSeat")]
        public CSeatDTO CSeat { get; set; }

        [DataMember(Name = "COrder")]
        public COrderDTO COrder { get; set; }

        [DataMember(Name = "User")]
        public UserDTO User { get; set; }
    }

    [DataContract]
    public class CSeatDTO
    {
        #region DataMember
        /// <summary>
        /// No binds "no" and is the only field CSeatDTO maps.
        /// </summary>
        [DataMember(Name = "no")]
        public string No { get; set; }
        #endregion
    }

    [DataContract]
    public class COrderDTO
    {
        #region DataMember
        /// <summary>
        /// 订单ID
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        /// "sn":"DT000000106-0001",  //订单的流水号
        /// </summary>
        [DataMember(Name = "sn")]
        public string SN { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        [DataMember(Name = "order_from")]
        public string OrderFrom { get; set; }

        /// <summary>
        /// index is an int row number taken from the payload, unlike the string fields around it.
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }

        /// <summary>
        /// 日期操作
        /// </summary>
        [DataMember(Name = "updated")]
        public string UpdatedTime { get; set; }

        /// <summary>
        ///是否已经交班
        /// </summary>
        [DataMember(Name = "is_hand_over")]
        public string IsHandOver { get; set; }

        [DataMember(Name = "privilege_name")]
        public string PrivilegeName { get; set; }

        [DataMember(Name = "employee_name")]
        public string EmployeeName { get; set; }

        /// <summary>
        /// 是否处于确认状态
        /// 0:正常状态
        /// 1:待确认状态
        /// 2:待确认状态发起换台操作
        /// </summary>
        [DataMember(Name = "order_audit")]
        public int OrderAudit { get; set; }
        #endregion
    }

    [DataContract]
    public class UserDTO
    {
        #region DataMember
        [DataMember(Name = "name")]
        public string Name { get; set; }
        #endregion
    }

    [DataContract]
    public class RespondHallOrderInfoCancelReasonDTO
    {
        [IgnoreDataMember]
        public string CancelReasonText { get; set; }

        /// <summary>
        /// The reasons arrive under "list"; CancelReasonText beside them is client-only, so text
        /// entered there is not sent when this object is serialized.
        /// </summary>
        [DataMember(Name = "list")]
        public List<RespondHallOrderInfoCancelReasonElementDTO> LogCancelReasonText { get; set; }
    }

    [DataContract]
    public class RespondHallOrderInfoCancelReasonElementDTO
    {
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        /// <summary>
        /// IsChecked is never serialized, so every reason reads false after a response is loaded;
        /// selection exists only on the client.
        /// </summary>
        [IgnoreDataMember]
        public bool IsChecked { get; set; }
    }
}
