using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 堂食下单 初始化菜品DTO
    /// </summary>
    [DataContract]
    public class RespondOrderInitDTO
    {
        /// <summary>
        /// 菜品集合
        /// </summary>
        [DataMember(Name = "goods")]
        public ObservableCollection<RespondOrderDTO> Goods { get; set; }

        /// <summary>
        /// 已点菜品招牌菜编号
        /// </summary>
        [DataMember(Name = "sn_type")]
        public string Sn_Type { get; set; }
    }


    /// <summary>
    /// 下单菜品DTO
    /// </summary>
    [DataContract]
    public class RespondOrderDTO
    {
        /// <summary>
        ///id 
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        ///菜品id 
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        /// <summary>
        ///菜品数量 
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string Number { get; set; }

        /// <summary>
        ///价格 
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        ///规格id 
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }

        /// <summary>
        ///是否为划菜 
        /// </summary>
        [DataMember(Name = "is_huacai")]
        public string Is_huacai { get; set; }

        /// <summary>
        ///是否赠送 
        /// </summary>
        [DataMember(Name = "is_give")]
        public string IsGive { get; set; }

        /// <summary>
        ///活动传单id
        /// </summary>
        [DataMember(Name = "event_id")]
        public string Event_id { get; set; }

        /// <summary>
        ///零售菜价及排序编号（菜品编号+零售菜价） 
        /// </summary>
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }

        /// <summary>
        ///零售菜价 
        /// </summary>
        [DataMember(Name = "retail_price")]
        public string Retail_price { get; set; }

        /// <summary>
        ///备注 
        /// </summary>
        [DataMember(Name = "remark")]
        public string Mark { get; set; }

        /// <summary>
        ///重量 
        /// </summary>
        [DataMember(Name = "weight")]
        public string Weight { get; set; }

        /// <summary>
        ///菜品类型 1普通菜 2主荤
        /// </summary>
        [DataMember(Name = "goods_type")]
        public string Goods_type { get; set; }
    }


}
