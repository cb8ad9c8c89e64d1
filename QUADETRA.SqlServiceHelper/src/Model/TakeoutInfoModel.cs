/*
 * Defines the data exchanged for takeout orders. TakeoutReqModel is the request carrying token,
 * device and order identifiers, CTakeaway holds the delivery details of a takeout order,
 * TakeoutCOrder holds the order's billing record, and COrderProductItem holds one ordered goods
 * line. Member names match the wire names, and nearly all values, amounts included, travel as
 * strings, so callers parse them before doing arithmetic. None of these classes validates or
 * derives anything; they only map fields.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Each property carries both a SerializerJosn name and a DataMember name, and the two are
    /// identical, so renaming a key means changing both attributes.
    /// </summary>
    [DataContract]
    public class TakeoutReqModel
    {
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }
        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// The property is named ServerOrderId while its wire key stays order_id.
        /// </summary>
        [SerializerJosn("order_id", true)]
        [DataMember(Name = "order_id")]
        public string ServerOrderId { get; set; }
    }

    /// <summary>
    /// Every property here is a string, including prices, coordinates, flags such as is_pay and
    /// at_once, and timestamps; an absent member stays null.
    /// </summary>
    [DataContract]
    public class CTakeaway
    {
        [DataMember(Name = "id")]
        public string id { get; set; }
        [DataMember(Name = "user_id")]
        public string user_id { get; set; }
        [DataMember(Name = "order_id")]
        public string order_id { get; set; }
        [DataMember(Name = "member_id")]
        public string member_id { get; set; }
        /// <summary>
        /// The contact members keep the spelling "contect" because each DataMember name must match
        /// the incoming key exactly.
        /// </summary>
        [DataMember(Name = "contect_name")]
        public string contect_name { get; set; }
        [DataMember(Name = "contect_phone")]
        public string contect_phone { get; set; }
        /// <summary>
        /// ontime and created are kept as raw text; no date parsing happens in this class.
        /// </summary>
        [DataMember(Name = "ontime")]
        public string ontime { get; set; }
        [DataMember(Name = "address")]
        public string address { get; set; }
        [DataMember(Name = "mark")]
        public string mark { get; set; }
        [DataMember(Name = "created")]
        public string created { get; set; }
        [DataMember(Name = "earnest")]
        public string earnest { get; set; }
        /// <summary>
        /// is_pay is a string here, unlike the boolean flags in TakeoutCOrder, so it is compared as
        /// text rather than as true or false.
        /// </summary>
        [DataMember(Name = "is_pay")]
        public string is_pay { get; set; }
        [DataMember(Name = "active")]
        public string active { get; set; }
        /// <summary>
        /// takeaway_price and deliver_price are separate strings, and any combined amount must be
        /// computed by the caller after parsing.
        /// </summary>
        [DataMember(Name = "takeaway_price")]
        public string takeaway_price { get; set; }
        [DataMember(Name = "deliver_price")]
        public string deliver_price { get; set; }
        [DataMember(Name = "deliver_type")]
        public string deliver_type { get; set; }
        [DataMember(Name = "third_deliver_type")]
        public string third_deliver_type { get; set; }
        [DataMember(Name = "from")]
        public string from { get; set; }
        /// <summary>
        /// cancel_type and pay_type are code strings that this class leaves unchecked.
        /// </summary>
        [DataMember(Name = "cancel_type")]
        public string cancel_type { get; set; }
        [DataMember(Name = "pay_type")]
        public string pay_type { get; set; }
        /// <summary>
        /// at_once is text, so a truth test must compare it against the expected code string.
        /// </summary>
        [DataMember(Name = "at_once")]
        public string at_once { get; set; }
        /// <summary>
        /// The third_ members hold their own order id, state and flow number beside order_id and
        /// active; they are kept apart and never merged here.
        /// </summary>
        [DataMember(Name = "third_order_id")]
        public string third_order_id { get; set; }
        [DataMember(Name = "third_active")]
        public string third_active { get; set; }
        [DataMember(Name = "third_flow_num")]
        public string third_flow_num { get; set; }
        /// <summary>
        /// lng and lat are text and need numeric parsing before any calculation.
        /// </summary>
        [DataMember(Name = "lng")]
        public string lng { get; set; }
        [DataMember(Name = "lat")]
        public string lat { get; set; }
        [DataMember(Name = "send_city")]
        public string send_city { get; set; }
    }

    /// <summary>
    /// 外卖订单信息
    /// </summary>
    [DataContract]
    public class TakeoutCOrder
    {
        /// <summary>
        /// Only is_done, is_cancel, has_bill and is_refund are booleans; every other member,
        /// including ids, amounts and times, is a string.
        /// </summary>
        [DataMember(Name = "id")]
        public string id { get; set; }//订单id
        [DataMember(Name = "point")]
        public string point { get; set; }//席位id
        [DataMember(Name = "is_done")]
        public bool is_done { get; set; }//是否完结
        /// <summary>
        /// is_done and is_cancel are independent flags, so this class itself allows both to be true
        /// at once.
        /// </summary>
        [DataMember(Name = "is_cancel")]
        public bool is_cancel { get; set; }//是否取消
        /// <summary>
        /// created, check_time, updated and sys_created are raw text; no date parsing happens here.
        /// </summary>
        [DataMember(Name = "created")]
        public string created { get; set; }//创建时间
        [DataMember(Name = "check_time")]
        public string check_time { get; set; }//结账时间
        [DataMember(Name = "has_bill")]
        public bool has_bill { get; set; }//是否已账单结算
        [DataMember(Name = "staff_id")]
        public string staff_id { get; set; }//服务员id
        [DataMember(Name = "cashier_id")]
        public string cashier_id { get; set; }//收银员id
        /// <summary>
        /// The discount members (member, voucher, other, feature, action, give-goods and privilege,
        /// plus cash_coupon) are kept as separate strings, and this class does not total them.
        /// </summary>
        [DataMember(Name = "member_discount")]
        public string member_discount { get; set; }
        [DataMember(Name = "voucher_discount")]
        public string voucher_discount { get; set; }
        [DataMember(Name = "other_discount")]
        public string other_discount { get; set; }
        [DataMember(Name = "service_charge")]
        public string service_charge { get; set; }
        [DataMember(Name = "payment_type")]
        public string payment_type { get; set; }
        [DataMember(Name = "is_refund")]
        public bool is_refund { get; set; }
        [DataMember(Name = "vcode")]
        public string vcode { get; set; }
        [DataMember(Name = "bank_info")]
        public string bank_info { get; set; }
        [DataMember(Name = "feature_discount")]
        public string feature_discount { get; set; }
        /// <summary>
        /// sn is a separate string from id, and neither is generated here.
        /// </summary>
        [DataMember(Name = "sn")]
        public string sn { get; set; }
        [DataMember(Name = "main_order")]
        public string main_order { get; set; }
        [DataMember(Name = "action_discount")]
        public string action_discount { get; set; }
        [DataMember(Name = "user_id")]
        public string user_id { get; set; }
        /// <summary>
        /// total_price, discount, real_price, pre_price, final_price, tax and round_price are
        /// stored independently, so no relation between them is enforced here.
        /// </summary>
        [DataMember(Name = "total_price")]
        public string total_price { get; set; }
        [DataMember(Name = "discount")]
        public string discount { get; set; }
        [DataMember(Name = "real_price")]
        public string real_price { get; set; }
        [DataMember(Name = "pre_price")]
        public string pre_price { get; set; }
        [DataMember(Name = "final_price")]
        public string final_price { get; set; }
        [DataMember(Name = "voucher_order_id")]
        public string voucher_order_id { get; set; }
        [DataMember(Name = "tax")]
        public string tax { get; set; }
        [DataMember(Name = "round_price")]
        public string round_price { get; set; }
        /// <summary>
        /// active is a code string whose values this class does not check.
        /// </summary>
        [DataMember(Name = "active")]
        public string active { get; set; }
        [DataMember(Name = "exchange_id")]
        public string exchange_id { get; set; }
        [DataMember(Name = "spec_type")]
        public string spec_type { get; set; }
        [DataMember(Name = "order_type")]
        public string order_type { get; set; }
        [DataMember(Name = "custom_pay_id")]
        public string custom_pay_id { get; set; }
        [DataMember(Name = "updated")]
        public string updated { get; set; }
        [DataMember(Name = "server_change_times")]
        public string server_change_times { get; set; }
        [DataMember(Name = "auto_fix")]
        public string auto_fix { get; set; }
        [DataMember(Name = "from")]
        public string from { get; set; }
        /// <summary>
        /// device_sid shares its name with the device_sid sent in TakeoutReqModel, but nothing here
        /// links the two.
        /// </summary>
        [DataMember(Name = "device_sid")]
        public string device_sid { get; set; }
        [DataMember(Name = "cash_coupon")]
        public string cash_coupon { get; set; }
        [DataMember(Name = "accumulate")]
        public string accumulate { get; set; }
        [DataMember(Name = "mark")]
        public string mark { get; set; }
        [DataMember(Name = "give_goods_discount")]
        public string give_goods_discount { get; set; }
        [DataMember(Name = "privilege_discount")]
        public string privilege_discount { get; set; }
        /// <summary>
        /// privilege_id, privilege_discount and privilege_beans are three independent strings, and
        /// no consistency between them is checked.
        /// </summary>
        [DataMember(Name = "privilege_id")]
        public string privilege_id { get; set; }
        [DataMember(Name = "privilege_beans")]
        public string privilege_beans { get; set; }
        [DataMember(Name = "sys_created")]
        public string sys_created { get; set; }
        [DataMember(Name = "voucher_number")]
        public string voucher_number { get; set; }
    }

    /// <summary>
    /// 外卖订单
    /// </summary>
    [DataContract]
    public class COrderProductItem
    {
        /// <summary>
        /// 自身ID
        /// </summary>
        [DataMember(Name = "id")]
        public string id { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string goods_id { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember(Name = "number")]
        public string number { get; set; }

        /// <summary>
        /// 单一商品的总价格
        /// (unit为"份"的时候，price为单份商品价格
        /// unit不为"份"的时候，price为该商品总价样。eg: 商品：适口瓦罐汤，price = 26)
        /// </summary>
        [DataMember(Name = "price")]
        public string price { get; set; }

        /// <summary>
        /// 类别,对应c_kind_right表里的id
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string kinds_id { get; set; }

        /// <summary>
        /// 是否赠送
        /// </summary>
        [DataMember(Name = "is_give")]
        public bool is_give { get; set; }

        /// <summary>
        /// 单位代号对应c_unit表
        /// </summary>
        [DataMember(Name = "unit_id")]
        public string unit_id { get; set; }

        /// <summary>
        /// 称重或1忙时点菜
        /// </summary>
        [DataMember(Name = "weight")]
        public string weight { get; set; }

        /// <summary>
        /// 该值为1,表示为一份菜,忙时菜为0
        /// </summary>
        [DataMember(Name = "goods_type")]
        public string goods_type { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "remark")]
        public string remark { get; set; }

        /// <summary>
        /// 服务端账单计算享用折扣优惠前原始价格
        /// </summary>
        [DataMember(Name = "retail_price")]
        public decimal retail_price { get; set; }
        /// <summary>
        /// 服务端账单计算享用折扣优惠不参与的数量
        /// </summary>
        [DataMember(Name = "retail_number")]
        public int retail_number { get; set; }
    }
}
