using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 获取外卖订单信息返回DTO
    /// </summary>
    [DataContract]
    public class RespondTakeAwayOrderDTO
    {
        /// <summary>
        ///外卖订单信息集合
        /// </summary>
        [DataMember(Name = "order")]
        public ObservableCollection<TakeAwayOrdersDTO> OrderDatas { get; set; }

        /// <summary>
        ///分页类
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO PagingData { get; set; }

        /// <summary>
        ///开始时间(作为上送参数的辅助) 
        /// </summary>
        [IgnoreDataMember]
        public string StartTime { get; set; }

        /// <summary>
        ///结束时间(作为上送参数的辅助)  
        /// </summary>
        [IgnoreDataMember]
        public string EntTime { get; set; }

        /// <summary>
        ///搜索内容(作为上送参数的辅助)   
        /// </summary>
        [IgnoreDataMember]
        public string SearchContent { get; set; }

        /// <summary>
        ///能否执行选择操作     
        /// </summary>
        [IgnoreDataMember]
        public bool IsShowButton { get; set; }

        /// <summary>
        ///是否允许向上翻页     
        /// </summary>
        [IgnoreDataMember]
        public bool UpPageBtnEnabled { get; set; }

        /// <summary>
        ///是否允许向下翻页
        /// </summary>
        [IgnoreDataMember]
        public bool NextPageBtnEnabled { get; set; }

        /// <summary>
        ///下一页码    
        /// </summary>
        [IgnoreDataMember]
        public string PageNoText { get; set; }

        /// <summary>
        ///是否显示第三方状态
        /// </summary>
        [IgnoreDataMember]
        public bool ShowThirdPartState { get; set; }
    }

    /// <summary>
    /// 外卖订单单个信息集合DTO
    /// </summary>
    [DataContract]
    public class TakeAwayOrdersDTO
    {
        /// <summary>
        ///是否选中
        /// </summary>
        [IgnoreDataMember]
        public bool IsChecked { get; set; }

        /// <summary>
        ///当前数据在集合中的位置
        /// </summary>
        [IgnoreDataMember]
        public int Index { get; set; }

        /// <summary> 
        ///订单基本信息
        /// </summary>
        [DataMember(Name = "COrder")]
        public TakeAwayCOrderDTO COrder { get; set; }

        /// <summary>
        ///用户信息
        /// </summary>
        [DataMember(Name = "User")]
        public TakeAwayOrderUserDTO User { get; set; }

        /// <summary>
        ///外卖信息
        /// </summary>
        [DataMember(Name = "TakeawayOrder")]
        public TakeAwayOrderDTO TakeAwayOrder { get; set; }

    }

    /// <summary>
    /// 订单基本信息DTO
    /// </summary>
    [DataContract]
    public class TakeAwayCOrderDTO
    {
        /// <summary>
        ///外卖订单基本信息编号     
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        ///订单唯一最后流水号     
        /// </summary>
        [DataMember(Name = "sn")]
        public string SN { get; set; }

        /// <summary>
        ///菜价    
        /// </summary>
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        /// <summary>
        ///实收菜价        
        /// </summary>
        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        /// <summary>
        ///预约时间     
        /// </summary>
        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        /// <summary>
        ///订单开结时间     
        /// </summary>
        [DataMember(Name = "updated")]
        public string UpdateTime { get; set; }

        /// <summary>
        ///是否已交接店家【外卖】
        /// </summary>
        [DataMember(Name = "is_hand_over")]
        public string IsHandOver { get; set; }

        /// <summary>
        /// 优惠类型名称 
        /// </summary>
        [DataMember(Name = "privilege_name")]
        public string PrivilegeName { get; set; }

        /// <summary>
        ///服务端COrder订单Id
        /// </summary>
        [DataMember(Name = "server_id")]
        public string ServerCOrderId { get; set; }

        /// <summary>
        ///订单实时状态 
        /// </summary>
        [DataMember(Name = "RealState")]
        public string RealState { get; set; }
    }

    /// <summary>
    /// 用户信息DTO
    /// </summary>
    [DataContract]
    public class TakeAwayOrderUserDTO
    {
        /// <summary>
        ///用户名     
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// 外卖信息DTO
    /// </summary>
    [DataContract]
    public class TakeAwayOrderDTO
    {
        /// <summary>
        ///外卖信息编号    
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        ///联系电话    
        /// </summary>
        [DataMember(Name = "contect_phone")]
        public string ContectPhone { get; set; }

        /// <summary>
        ///联系名称       
        /// </summary>
        [DataMember(Name = "contect_name")]
        public string Name { get; set; }

        /// <summary>
        ///联系地址      
        /// </summary>
        [DataMember(Name = "address")]
        public string Address { get; set; }

        /// <summary>
        ///订单创建时间      
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        ///预约下单时间      
        /// </summary>
        [DataMember(Name = "ontime")]
        public string OnTime { get; set; }

        /// <summary>
        ///订单状态数组       
        /// </summary>
        [DataMember(Name = "active_arr")]
        public string ActiveArr { get; set; }
                
        /// <summary>
        ///订单来源           
        /// </summary>
        [DataMember(Name = "come_from")]
        public string ComeFrom { get; set; }

        /// <summary>
        ///第三方订单编号        
        /// </summary>
        [DataMember(Name = "thirdpart_id")]
        public string ThirdpartId { get; set; }

        /// <summary>
        ///第三方订单展示编号         
        /// </summary>
        [DataMember(Name = "thirdpart_serial")]
        public string ThirdpartSerial { get; set; }

        /// <summary>
        ///订单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public string Order_Id { get; set; }

        /// <summary>
        ///订单表ID        
        /// </summary>
        [DataMember(Name = "id_server")]
        public string ServerTakeawayOrderId { get; set; }

        /// <summary>
        ///配送类型：0外部配送，1信鸽，2蜂鸟配送        
        /// </summary>
        [DataMember(Name = "deliver_type")]
        public string DeliverType { get; set; }

        /// <summary>
        ///蜂鸟订单： 0  有效 -1  无效
        /// </summary>
        [DataMember(Name = "fengniao_status")]
        public int FengniaoStatus { get; set; }

        /// <summary>
        ///是否为已支付钱款，0未支付，1已支付
        /// </summary>
        [DataMember(Name = "is_pay")]
        public int IsPay { get; set; }

        /// <summary>
        ///支付方式
        /// </summary>
        [DataMember(Name = "pay_type")]
        public string PayType { get; set; }

        /// <summary>
        ///打包费
        /// </summary>
        public decimal PackagePrice { get; set; }

        /// <summary>
        ///配送费
        /// </summary>
        public decimal DeliverPrice { get; set; }

        /// <summary>
        ///订单备注
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        ///预付金
        /// </summary>
        public decimal Earnest { get; set; }

        /// <summary>
        /// The class carries [DataContract] and this property has no [DataMember], so
        /// DataContractSerializer and Newtonsoft.Json both leave it out of the JSON in either
        /// direction. After deserializing, it stays 0 until code sets it. The same applies to
        /// PackagePrice, DeliverPrice, Mark and Earnest above. Adding a [DataMember] attribute with
        /// a name would put it into the exchanged JSON under that name.
        /// </summary>
        public int UserId { get; set; }
    }
}
