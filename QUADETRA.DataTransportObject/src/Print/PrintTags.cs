/*
 * Holds the fixed sets of placeholder tags that print templates may contain, with one static list
 * for each kind of ticket. There are item-line tags common to every ticket, then order, checkout,
 * kitchen, table-transfer and tag tickets for the dine-in, takeaway and snack modes. The dine-in
 * and table-transfer lists store each tag as a quoted token followed by si, while the others hold
 * bare braced tags. The lists are static fields, initialised once and shared by every caller.
 */
using System.Collections.Generic;
using System.Windows;

namespace LorveZo.DataTransportObject.Print {
    /// <summary>
    /// Every list is a public, mutable, static field, so an Add or Remove made by any caller
    /// changes what all later readers see. Common_Tags holds the item-line placeholders in bare
    /// braced form: name, unit, quantity, quantity/unit, unit price, subtotal and member price.
    /// Seat_Order_Tags, for the dine-in order ticket, uses the quoted form such as '{单号}'si, so an
    /// exact comparison with the bare string {单号} does not match it. It covers document type, order
    /// number, table, waiter, operator, open and order times, open remark, diner count, total
    /// amount and source.
    /// </summary>
    public class PrintTags
    {
        #region 各种联单

        /// <summary>
        /// 公共标签
        /// </summary>
        public static List<string> Common_Tags = new List<string>
                                                 {
                                                     #region 共用打印标签

                                                     "{名称}",
                                                     "{单位}",
                                                     "{数量}",
                                                     "{数量/单位}",
                                                     "{单价}",
                                                     "{小计}",
                                                     "{会员价}"

                                                     #endregion
                                                 };
        /// <summary>
        /// 座位标签
        /// </summary>
        public static List<string> Seat_Order_Tags = new List<string>
                                                     {
                                                         #region 堂食下单标签

                                                         "'{单据类型}'si",
                                                         "'{单号}'si",
                                                         "'{桌位号}'si",
                                                         "'{服务员}'si",
														 "'{操作人}'si",
                                                         "'{开台时间}'si",
                                                         "'{下单时间}'si",
                                                         "'{开台备注}'si",
                                                         "'{就餐人数}'si",
														 "'{合计金额}'si",
														 "'{来源}'si"

                                                         #endregion
                                                     };

        /// <summary>
        /// Takeaway order ticket tags, in bare form. Beyond the header it shares with dine-in
        /// (document type, order number, operator, order time, total amount, source), it adds
        /// delivery time, delivery address, customer mobile and name, order remark, box fee,
        /// delivery fee, amount receivable and deposit paid. It has no table, waiter or diner count
        /// tags.
        /// </summary>
        public static List<string> Takeaway_Order_Tags = new List<string>
                                                         {
                                                             #region 外卖标签

                                                             "{单据类型}", 
                                                             "{单号}", 
                                                             "{操作人}", 
                                                             "{下单时间}", 
                                                             "{送餐时间}", 
                                                             "{送餐地址}", 
                                                             "{顾客手机}", 
                                                             "{顾客姓名}",
                                                             "{下单备注}", 
                                                             "{餐盒费}", 
                                                             "{配送费}", 
                                                             "{应收金额}", 
                                                             "{合计金额}",
                                                             "{已付订金}", 
                                                             "{来源}"

                                                             #endregion
                                                         };

        /// <summary>
        /// Snack order ticket tags: the serial/tag number tag {流水号/牌号} takes the place of any table
        /// or customer field, alongside document type, order number, operator, order time, total
        /// amount and source.
        /// </summary>
        public static List<string> Snack_Order_Tags = new List<string>
                                                      {
                                                          #region 快餐标签

                                                          "{单据类型}",
                                                          "{单号}",
                                                          "{流水号/牌号}",
                                                          "{操作人}",
                                                          "{下单时间}",
                                                          "{合计金额}",
														 "{来源}"

                                                          #endregion
                                                     };
        /// <summary>
        /// Dine-in checkout ticket tags, in quoted form. Compared with the order set, it adds
        /// checkout time, discount total and detail, order amount, amount received, payment detail,
        /// amount receivable, invoice amount and service fee. It also has four member tags (name,
        /// balance, points, card number) and ends with a review QR code tag and a logo tag. The
        /// order time and total amount tags of Seat_Order_Tags are not in it.
        /// </summary>
        public static List<string> Seat_Check_Tags = new List<string>
                                                     {
                                                         #region 堂食结账标签

                                                         "'{单据类型}'si", 
                                                         "'{单号}'si", 
                                                         "'{桌位号}'si", 
                                                         "'{服务员}'si",
                                                         "'{操作人}'si", 
                                                         "'{结账时间}'si",
                                                         "'{开台时间}'si", 
                                                         "'{开台备注}'si", 
                                                         "'{优惠总额}'si",
                                                         "'{优惠明细}'si", 
                                                         "'{订单金额}'si", 
                                                         "'{实收金额}'si",
                                                         "'{收款明细}'si",
                                                         "'{就餐人数}'si",
                                                         "'{会员姓名}'si",
                                                         "'{会员余额}'si",
                                                         "'{会员积分}'si",
                                                         "'{会员卡号}'si",
                                                         "'{来源}'si", 
                                                         "'{应收金额}'si", 
                                                         "'{发票金额}'si", 
                                                         "'{服务费}'si", 
                                                         "'{评价二维码}'si",
														 "'{logo}'si"

                                                         #endregion
                                                     };

        /// <summary>
        /// Quoted-form checkout set for combined dine-in bills. It holds the same tags as
        /// Seat_Check_Tags except the review QR code and the logo, so a ticket built from this list
        /// has no QR or logo placeholder.
        /// </summary>
        public static List<string> Seat_Combine_Pre_Check_Last_Tags = new List<string>
                                                          {
                                                              #region 结账标签

                                                         "'{单据类型}'si",                                                          
                                                         "'{单号}'si",
                                                          "'{桌位号}'si",
                                                          "'{服务员}'si",
                                                         "'{操作人}'si",
                                                         "'{结账时间}'si",
                                                         "'{开台时间}'si",
                                                         "'{开台备注}'si",
                                                         "'{优惠总额}'si",
                                                         "'{优惠明细}'si",
                                                         "'{订单金额}'si",
                                                         "'{实收金额}'si",
														 "'{应收金额}'si",
                                                         "'{收款明细}'si",
                                                         "'{就餐人数}'si",
                                                         "'{会员姓名}'si",
                                                         "'{会员余额}'si",
                                                         "'{会员积分}'si",
                                                         "'{会员卡号}'si",
                                                         "'{来源}'si",
                                                         "'{应收金额}'si",
                                                         "'{发票金额}'si",
                                                         "'{服务费}'si"

                                                              #endregion
                                                     };
        /// <summary>
        /// Money and member tags only, in quoted form: discount total and detail, order amount,
        /// amount received, payment detail, member name, balance, points and card number, source,
        /// amount receivable, invoice amount and service fee. It has none of the header tags such
        /// as document type, order number or table; Seat_Combine_Pre_Check_Last_Tags holds those.
        /// </summary>
        public static List<string> Seat_Check_Combine_Money_Tags = new List<string>
                                                     {
                                                         #region 堂食结账标签

                                                                                                                  "'{优惠总额}'si",
                                                          "'{优惠明细}'si",
                                                          "'{订单金额}'si",
                                                          "'{实收金额}'si",
                                                          "'{收款明细}'si",
                                                          "'{会员姓名}'si",
                                                          "'{会员余额}'si",
                                                          "'{会员积分}'si",
                                                          "'{会员卡号}'si",
                                                          "'{来源}'si",
                                                          "'{应收金额}'si",
                                                          "'{发票金额}'si",
														 "'{服务费}'si"
                                                         #endregion
                                                     };

        /// <summary>
        /// Takeaway checkout tags, in bare form. It merges the takeaway order fields (delivery time
        /// and address, customer name and mobile, order remark, box and delivery fees) with the
        /// checkout money and member tags. It carries an official-account QR code tag where dine-in
        /// uses a review QR code, and it has no amount receivable, deposit or service fee tag.
        /// </summary>
        public static List<string> Takeaway_Check_Tags = new List<string>
                                                         {
                                                             #region 外卖结账标签

                                                             "{单据类型}", 
                                                             "{单号}", 
                                                             "{操作人}", 
                                                             "{结账时间}",
                                                             "{下单时间}", 
                                                             "{顾客姓名}", 
                                                             "{下单备注}",
                                                             "{订单金额}",
                                                             "{优惠总额}",
                                                             "{优惠明细}",
                                                             "{实收金额}",
                                                             "{收款明细}",
                                                             "{餐盒费}", 
                                                             "{配送费}", 
                                                             "{送餐时间}", 
                                                             "{送餐地址}", 
                                                             "{顾客手机}",
                                                             "{会员姓名}",
                                                             "{会员余额}",
                                                             "{会员积分}",
                                                             "{会员卡号}",
															 "{来源}",
															 "{发票金额}",
                                                            "{公众号二维码}",
														 	"{logo}"

                                                             #endregion
                                                         };

        /// <summary>
        /// Snack checkout tags, in bare form: serial/tag number, order number, operator, checkout
        /// and order times, the money and member tags, source, service fee and logo. Like
        /// Takeaway_Check_Tags it has no amount receivable tag; unlike it, it has a service fee tag
        /// and no QR code tag.
        /// </summary>
        public static List<string> Snack_Check_Tags = new List<string>
                                                      {
                                                          #region 快餐结账标签

                                                          "{单据类型}", 
                                                          "{流水号/牌号}", 
                                                          "{单号}", 
                                                          "{操作人}",
                                                          "{结账时间}",
                                                          "{下单时间}", 
                                                          "{订单金额}",
                                                          "{优惠总额}",
                                                          "{优惠明细}",
                                                          "{实收金额}",
                                                          "{收款明细}",
														 "{发票金额}",
														 "{会员姓名}",
														 "{会员余额}",
														 "{会员积分}",
														 "{会员卡号}",
														 "{来源}",
														 "{发票金额}",
                                                        	"{服务费}",
														 "{logo}"

                                                          #endregion
                                                      };

        /// <summary>
        /// Dine-in kitchen ticket tags, in quoted form. The header matches Seat_Order_Tags, but the
        /// total amount tag is replaced by total quantity {合计数量}, so no money value appears on the
        /// kitchen ticket.
        /// </summary>
        public static List<string> Seat_Kitchen_Tags = new List<string>
                                                       {
                                                           #region 堂食厨打标签

                                                           "'{单据类型}'si",
                                                           "'{单号}'si", 
                                                           "'{桌位号}'si",
                                                           "'{服务员}'si", 
                                                           "'{操作人}'si", 
														   "'{开台时间}'si",
                                                           "'{下单时间}'si", 
                                                           "'{开台备注}'si",
                                                           "'{就餐人数}'si", 
                                                           "'{合计数量}'si",
														 	"'{来源}'si"

                                                           #endregion
                                                       };

        /// <summary>
        /// Takeaway kitchen ticket tags, in bare form: the takeaway order header and customer
        /// delivery fields plus total quantity, with no fee, deposit or amount tags.
        /// </summary>
        public static List<string> Takeaway_Kitchen_Tags = new List<string>
                                                           {
                                                               #region 外卖厨打标签

                                                               "{单据类型}",
                                                               "{单号}",
                                                               "{操作人}", 
                                                               "{下单时间}", 
                                                               "{送餐时间}", 
                                                               "{送餐地址}", 
                                                               "{顾客手机}", 
                                                               "{顾客姓名}", 
                                                               "{下单备注}", 
                                                               "{合计数量}", 
                                                               "{来源}"

                                                               #endregion
                                                           };

        /// <summary>
        /// Snack kitchen ticket tags: the same tags as Snack_Order_Tags, with total amount swapped
        /// for total quantity.
        /// </summary>
        public static List<string> Snack_Kitchen_Tags = new List<string>
                                                        {
                                                            #region 快餐厨打标签

                                                            "{单据类型}", "{流水号/牌号}", "{单号}", "{操作人}",
                                                            "{下单时间}", "{合计数量}", 
														"{来源}"

                                                            #endregion
                                                        };



        /// <summary>
        /// Table-transfer ticket tags, in quoted form: document type, table before and after the
        /// change, operator, total quantity and transfer time. There is no order number tag.
        /// </summary>
        public static List<string> Switch_Goods_Kitchen = new List<string> 
                                                      {
                                                          #region 转台标签

                                                          "'{单据类型}'si","'{更换前桌位号}'si","'{更换后桌位号}'si",
                                                         
                                                          "'{操作人}'si","'{合计数量}'si","'{转台时间}'si"
                                                        
                                                        
                                                          #endregion
                                                      };


        /// <summary>
        /// 牌子打印标签
        /// </summary>
        public static List<string> Tag_Print_Tags = new List<string> 
                                                      {
                                                          #region 牌子打印标签

                                                          "{单据类型}", 
                                                          "{单号}", 
                                                          "{流水号/牌号}", 
                                                          "{操作人}",
                                                          "{下单时间}",
                                                          "{送餐时间}", 
                                                          "{送餐地址}", 
                                                          "{顾客手机}", 
                                                          "{顾客姓名}",
                                                          "{下单备注}", 
                                                          "{合计数量}",
														  "{来源}"
                                                          #endregion
                                                      };
        #endregion
    }
}
