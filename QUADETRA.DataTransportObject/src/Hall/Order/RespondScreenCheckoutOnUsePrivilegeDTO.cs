/*
 * Reply to a scanned discount: one DiscountDTO read from "discount", which stays null if the key
 * is absent.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块楼下单折扣扫码接受数据传输对象
    /// </summary>
    [DataContract]
    public class RespondScreenCheckoutOnUsePrivilegeDTO
    {
        /// <summary>
        /// 折扣
        /// </summary>
        [DataMember(Name = "discount")]
        public DiscountDTO Discount
        {
            get;
            set;
        }
    }
}
