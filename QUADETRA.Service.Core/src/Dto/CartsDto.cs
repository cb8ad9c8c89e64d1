/*
 * Data contract for one cart line: a goods id with price and quantity, grouped by Session_key and
 * tied to an order through Order_id. Flags are integers, and money and weight values are decimal.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_carts表
    /// </summary> 
    [DataContract]
    public class CartsDto
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 用户session
        /// </summary> 
        [DataMember]
        public string Session_key { get; set; }

        /// <summary>
        /// 商品id
        /// </summary> 
        [DataMember]
        public int Goods_id { get; set; }

        /// <summary>
        /// 商品价格
        /// </summary> 
        [DataMember]
        public decimal Price { get; set; }

        /// <summary>
        /// 数量
        /// </summary> 
        [DataMember]
        public int Number { get; set; }

        /// <summary>
        /// 菜品备注
        /// </summary> 
        [DataMember]
        public string Mark { get; set; }

        /// <summary>
        /// 菜品类型
        /// </summary> 
        [DataMember]
        public int Kinds_id { get; set; }

        [DataMember]
        public int Event_id { get; set; }

        /// <summary>
        /// 对应的主单号
        /// </summary> 
        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public int Is_huacai { get; set; }

        /// <summary>
        /// Is_give and Is_delete are integer flags that default to 0 when not set.
        /// </summary>
        [DataMember]
        public int Is_give { get; set; }

        [DataMember]
        public int Is_delete { get; set; }

        /// <summary>
        /// Retail_number and Retail_price form a second quantity and price pair, kept apart from
        /// Number and Price.
        /// </summary>
        [DataMember]
        public int Retail_number { get; set; }

        [DataMember]
        public decimal Retail_price { get; set; }

        /// <summary>
        /// All_mark and Single_mark are separate free-text fields that sit beside Mark.
        /// </summary>
        [DataMember]
        public string All_mark { get; set; }

        [DataMember]
        public string Single_mark { get; set; }

        /// <summary>
        /// Weight is decimal, so it can hold fractional quantities that the integer Number cannot.
        /// </summary>
        [DataMember]
        public decimal Weight { get; set; }

        [DataMember]
        public string Component { get; set; }
    }
}
