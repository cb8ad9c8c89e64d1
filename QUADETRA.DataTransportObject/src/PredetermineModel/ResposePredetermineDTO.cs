/*
 * Reply shapes for reservation lists and for the detail of one reservation. List replies put an
 * "order" array and a "paging" PagingDTO side by side. Each array element is a wrapper whose
 * CReservation, CSeat and, in one variant, User keys each hold a nested object. Two list shapes
 * exist: RespondPredetermineByStateDTO keeps full reservation rows in an ObservableCollection, and
 * RespondPredetermineDTO keeps a slimmer element in a plain array. Properties marked
 * IgnoreDataMember are never read from the reply; client code sets them itself for things such as
 * selection, row index and button states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.PredetermineModel
{
    /// <summary>
    ///     无check的订单状态
    /// </summary>
    [DataContract]
    public class CReservationByRespondPredetermineDTO
    {
        /// <summary>
        /// These are the reservation fields shown for each row; only id, mobile, name, ontime,
        /// active and from are shared with the slimmer CReservationElement.
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "ontime")]
        public string OnTime { get; set; }

        [DataMember(Name = "active")]
        public string Active { get; set; }

        [DataMember(Name = "from")]
        public string From { get; set; }

        /// <summary>
        ///     是否使用
        /// </summary>
        [DataMember(Name = "use")]
        public string Use { get; set; }

        /// <summary>
        ///     人数
        /// </summary>
        [DataMember(Name = "number")]
        public string Number { get; set; }

        /// <summary>
        ///     房台
        /// </summary>
        [DataMember(Name = "seat_name")]
        public string SeatName { get; set; }

        /// <summary>
        ///     备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        ///     订金
        /// </summary>
        [DataMember(Name = "earnest")]
        public decimal Earnest { get; set; }

        /// <summary>
        ///     创建时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        ///     序号
        /// </summary>
        [IgnoreDataMember]
        public int Index { get; set; }
    }

    /// <summary>
    /// Only the seat number is taken from the CSeat object.
    /// </summary>
    [DataContract]
    public class CSeatByRespondPredetermineDTO
    {
        [DataMember(Name="no")]
        public string No { get; set; }
    }

    [DataContract]
    public class CSeatUserDTO
    {
        [DataMember(Name="name")]
        public string UserName { get; set; }
    }


    /// <summary>
    ///     订单
    /// </summary>
    [DataContract]
    public class OrderByRespondPredetermineDTO
    {
        /// <summary>
        ///     是否选择
        /// </summary>
        [IgnoreDataMember]
        public bool IsChecked { get; set; }

        /// <summary>
        /// The three keys are capitalized object names rather than snake case; a row that lacks one
        /// of them leaves that property null.
        /// </summary>
        [DataMember(Name = "CReservation")]
        public CReservationByRespondPredetermineDTO CReservation { get; set; }
        [DataMember(Name="CSeat")]
        public CSeatByRespondPredetermineDTO CSeat { get; set; }
        [DataMember(Name = "User")]
        public CSeatUserDTO User { get; set; }

        /// <summary>
        /// Not read from the reply and null until client code sets it; like IsChecked, it raises no
        /// change event, because this class does not implement INotifyPropertyChanged.
        /// </summary>
        [IgnoreDataMember]
        public string Operation { get; set; }
    }

    /// <summary>
    ///     预定订单列表状态
    /// </summary>
    [DataContract]
    public class RespondPredetermineByStateDTO
    {
       
        /// <summary>
        ///     订单数据
        /// </summary>
        [DataMember(Name = "order")]
        public ObservableCollection<OrderByRespondPredetermineDTO> Order { get; set; }

        /// <summary>
        ///     分页数据
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }

        /// <summary>
        ///     分页数据
        /// </summary>
        [IgnoreDataMember]
        public string PageViewData { get; set; }

        /// <summary>
        ///     上页按钮是否可用
        /// </summary>
        [IgnoreDataMember]
        public bool UpPageBtnEnabled { get; set; }

        /// <summary>
        ///     下页按钮是否可用
        /// </summary>
        [IgnoreDataMember]
        public bool NextPageBtnEnabled { get; set; }

        /// <summary>
        ///     预定日期
        /// </summary>
        [IgnoreDataMember]
        public string StartDate { get; set; }

        /// <summary>
        /// StartDate, EndDate and PredetermineID, like the page-button flags above, are set by
        /// client code and raise no change events. Nothing here copies PagingDTO.PrevPage or
        /// NextPage into UpPageBtnEnabled or NextPageBtnEnabled. The Order collection reports rows
        /// being added or removed, but not a change to a row's IsChecked.
        /// </summary>
        [IgnoreDataMember]
        public string EndDate { get; set; }

        [IgnoreDataMember]
        public string PredetermineID { get; set; }
    }

    /// <summary>
    /// A slimmer list reply: the same order and paging keys as RespondPredetermineByStateDTO, but
    /// the rows are CReservationDatas in a fixed-size array and the paging object is exposed as
    /// PagingData.
    /// </summary>
    [DataContract]
    public class RespondPredetermineDTO
    {
        /// <summary>
        ///     订单数据
        /// </summary>
        [DataMember(Name = "order")]
        public CReservationDatas[] Order { get; set; }

        /// <summary>
        ///     分页数据
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO PagingData { get; set; }
    }

    [DataContract]
    public class CReservationDatas {
        /// <summary>
        /// Element reads the CReservation key and CSeat reads the CSeat key, mirroring
        /// OrderByRespondPredetermineDTO but without the User object.
        /// </summary>
        [DataMember(Name = "CReservation")]
        public CReservationElement Element { get; set; }
        [DataMember(Name = "CSeat")]
        public CReservationCSeat CSeat { get; set; }
    }

    [DataContract]
    public class CReservationElement
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "ontime")]
        public string OnTime { get; set; }

        [DataMember(Name = "active")]
        public string Active { get; set; }

        [DataMember(Name = "from")]
        public string From { get; set; }
    }

    [DataContract]
    public class CReservationCSeat {
        [DataMember(Name = "no")]
        public string No { get; set; }
    }

    /// <summary>
    /// The CReserveProduct key holds a list here, and each element nests another object under the
    /// same CReserveProduct key, next to CGood and CGoodsKind.
    /// </summary>
    [DataContract]
    public class RespondReserveOrderInfoDTO
    {
        /// <summary>
        /// 信息
        /// </summary>
        [DataMember(Name = "CReservation")]
        public RespondReserveOrderInfoCReservationDTO CReservation { get; set; }

        /// <summary>
        /// 选择菜品
        /// </summary>
        [DataMember(Name = "CReserveProduct")]
        public List<RespondReserveOrderInfoCReserveProductsDTO> CReserveProducts { get; set; }

        /// <summary>
        /// ShowMask and the two cancel-window flags are never read from the reply; they start false
        /// and only client code changes them.
        /// </summary>
        [IgnoreDataMember]
        public bool ShowMask { get; set; }

        [IgnoreDataMember]
        public bool ShowCancelWindow1 { get; set; }

        [IgnoreDataMember]
        public bool ShowCancelWindow2 { get; set; }
    }

    /// <summary>
    /// Most fields, including money amounts, times and seat details, arrive as strings; only number
    /// has another type, an int.
    /// </summary>
    [DataContract]
    public class RespondReserveOrderInfoCReservationDTO
    {
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "ontime")]
        public string OnTime { get; set; }

        /// <summary>
        /// Earnest is a string here but a decimal in CReservationByRespondPredetermineDTO, so it
        /// must be parsed before any arithmetic.
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        [DataMember(Name = "expired")]
        public string Expired { get; set; }

        [DataMember(Name = "from")]
        public string From { get; set; }

        [DataMember(Name = "seat_id")]
        public string SeatID { get; set; }

        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        [DataMember(Name = "active")]
        public string Active { get; set; }

        [DataMember(Name = "use")]
        public string Use { get; set; }

        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        [DataMember(Name = "cancel_time")]
        public string CancelTime { get; set; }

        [DataMember(Name = "operator")]
        public string OperatingPersonnel { get; set; }

        [DataMember(Name = "room")]
        public string Room { get; set; }

        [DataMember(Name = "seat_no")]
        public string SeatNo { get; set; }

        [DataMember(Name = "seat_name")]
        public string SeatName { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "create_order_seat_no")]
        public string CreateOrderSeatNo { get; set; }

        [DataMember(Name = "create_order_time")]
        public string CreateOrderTime { get; set; }

        [DataMember(Name = "auto_expired_time")]
        public string AutoExpiredTime { get; set; }

        /// <summary>
        /// An int here, while CReservationByRespondPredetermineDTO holds the head count as a
        /// string.
        /// </summary>
        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "refund_money")]
        public string RefundMoney { get; set; }
    }

    [DataContract]
    public class RespondReserveOrderInfoCReserveProductsDTO
    {
        [DataMember(Name = "CReserveProduct")]
        public RespondReserveOrderInfoCReserveProductDTO CReserveProduct { get; set; }

        [DataMember(Name = "CGood")]
        public RespondReserveOrderInfoCGoodDTO CGood { get; set; }

        [DataMember(Name = "CGoodsKind")]
        public RespondReserveOrderInfoCGoodsKindDTO CGoodsKind { get; set; }
    }

    [DataContract]
    public class RespondReserveOrderInfoCReserveProductDTO
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "goods_id")]
        public string GoodsID { get; set; }

        [DataMember(Name = "kinds_id")]
        public string KindsID { get; set; }

        [DataMember(Name = "is_give")]
        public bool IsGive { get; set; }

        /// <summary>
        /// Price and Number are doubles, while their retail_ counterparts stay strings.
        /// </summary>
        [DataMember(Name = "price")]
        public double Price { get; set; }

        [DataMember(Name = "retail_price")]
        public string RetailPrice { get; set; }

        [DataMember(Name = "number")]
        public double Number { get; set; }

        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }

        /// <summary>
        /// Not part of the reply; it stays 0 until client code sets it, and nothing in this class
        /// derives it from Price and Number.
        /// </summary>
        [IgnoreDataMember]
        public double Total { get; set; }
    }

    [DataContract]
    public class RespondReserveOrderInfoCGoodDTO
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }
    }

    /// <summary>
    /// The goods-kind part of a product line; only its id and attr_name are bound.
    /// </summary>
    [DataContract]
    public class RespondReserveOrderInfoCGoodsKindDTO
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "attr_name")]
        public string AttrName { get; set; }
    }
}
