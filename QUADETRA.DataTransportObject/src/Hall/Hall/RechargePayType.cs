/*
 * Carries one member recharge payment option, mapped by data contract to the keys type, name and
 * custom_items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 会员充值方式（ScreenMemberGetRechargeType 返回的一项；"custom" 类型带自定义支付方式）
    /// </summary>
    [DataContract]
    public class RechargePayType
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Holds nested custom payment methods and stays null when the payload omits the key.
        /// </summary>
        [DataMember(Name = "custom_items")]
        public List<CustomRecharPayType> CustomItems { get; set; }
    }
}
