/*
 * Shapes one page of the customer-display order list: an observable collection of KcOrderDTO rows
 * and the paging block, plus client-only list state (tab index, page-button flags, target page,
 * search text, time range) that serialization skips. Each KcOrderDTO row carries ids, prices,
 * times, origin, cashier name, hand-over state and privilege name as strings, with index as the
 * only integer.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.PagingModel;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class RespondKcOrderDTO
    {
        #region Datamember
        [DataMember(Name = "order")]
        public ObservableCollection<KcOrderDTO> Order { get; set; }

        [DataMember(Name = "paging")]
        public PagingDTO PagingDTO { get; set; }

        /// <summary>
        /// These view fields read their defaults (0, false, null) after deserialization until
        /// client code sets them.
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
        #endregion
    }
    [DataContract]
    public class KcOrderDTO
    {
        #region Datamember

        /// <summary>
        /// ID binds "order_id", not "id" as in COrderDTO, so the two list row types read their
        /// identifier from different keys.
        /// </summary>
        [DataMember(Name = "order_id")]
        public string ID { get; set; }

        /// <summary>
        /// 订单流水
        /// </summary>
        [DataMember(Name = "sn")]
        public string SN { get; set; }

        /// <summary>
        /// "serial": "DT000000055-0003", //订单流水号
        /// </summary>
        [DataMember(Name = "serial")]
        public string Serial { get; set; }


        [DataMember(Name = "total_price")]
        public string Total_price { get; set; }

        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        [DataMember(Name = "order_from")]
        public string OrderFrom { get; set; }

        [DataMember(Name = "cashier_name")]
        public string Cashier_name { get; set; }

        /// <summary>
        /// 行号
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }

        /// <summary>
        /// "is_hand_over": "1",                //是否已经交班
        /// </summary>
        [DataMember(Name = "is_hand_over")]
        public string IsHandOver { get; set; }

        [DataMember(Name = "privilege_name")]
        public string PrivilegeName { get; set; }
        #endregion
    }
}
