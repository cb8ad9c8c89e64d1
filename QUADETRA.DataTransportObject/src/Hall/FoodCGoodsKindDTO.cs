/*
 * Describes one kind entry tied to a dish through goods_id, with sub_code, price, number and
 * attr_name taken from the payload. Two client-only fields, a current count and a selection flag,
 * never travel with the payload.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class FoodCGoodsKindDTO
    {
        [DataMember(Name="id")]
        public string Id{get;set;}
        [DataMember(Name="sub_code")]
        public string SubCode{get;set;}
        /// <summary>
        /// 规格价格
        /// </summary>
        [DataMember(Name="price")]
        public string Price{get;set;}
        [DataMember(Name="number")]
        public string Number{get;set;}
        [DataMember(Name="attr_name")]
        public string AttrName{get;set;}
        [DataMember(Name="goods_id")]
        public string GoodsId{get;set;}
        /// <summary>
        /// 构造函数
        /// </summary>
        public FoodCGoodsKindDTO()
        {
            // The client-side count starts as the text "0" rather than null, so string parsing and
            // bindings see zero before anything is chosen.
            CurrentNumber = "0";
        }
        /// <summary>
        /// 当前数量
        /// </summary>
        [IgnoreDataMember]
        public string CurrentNumber { get; set; }

        /// <summary>
        /// 磅单点菜中选择的菜
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelected { get; set; }
    }
}
