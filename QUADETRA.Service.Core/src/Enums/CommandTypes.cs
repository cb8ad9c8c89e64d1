/*
 * Maps payment-method keys to their Chinese display labels in one public static dictionary that is
 * shared across the process.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.Enums
{
    /// <summary>
    /// 买单支付方式键值
    /// </summary>
    public class CommandTypes
    {
        /// <summary>
        /// Lookups use the default comparer, so they are case-sensitive, and the indexer throws for
        /// a missing key; Util.GetCheckTypeName covers an overlapping but different set of keys.
        /// </summary>
        public static Dictionary<string, string> PayTypeDic = new Dictionary<string, string> {
                                {"cash","现金"},
                                {"card","会员卡"},
                                {"bank","银行卡"},
                                {"online","在线支付"},
                                { "custom", "自定义收款" },                        
                                { "wxpay", "微信支付" },
                                {"alipay", "支付宝" },
                                {"cash_coupon","代金券"},
                                {"ious","挂账"},
                            };
    }
}
