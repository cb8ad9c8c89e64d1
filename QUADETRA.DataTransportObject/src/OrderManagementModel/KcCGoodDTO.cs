/*
 * Holds one dish row of the customer-display order view; name, unit, quantity, unit price and row
 * total all travel as strings.
 */
using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 客显菜品栏DTO
    /// </summary>
    [DataContract]
    public class KcCGoodDTO
    {
        /// <summary>
        /// Number, Price and Total_Price are text, so a row such as 2 × "18.00" = "36.00" is only
        /// as correct as the sender made it; nothing here recomputes the total.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 菜品单位
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 菜品数量
        /// </summary>
        [DataMember(Name = "number")]
        public string Number { get; set; }

        /// <summary>
        /// 单个菜品的价格
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        /// 单个菜品的总价格（数量的累加）
        /// </summary>
        [DataMember(Name = "total_price")]
        public string Total_Price { get; set; }
    }
}
