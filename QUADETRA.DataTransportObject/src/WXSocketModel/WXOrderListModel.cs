/*
 * Describes an order-list reply as nested data contracts. The top level carries action and
 * timestamp, and data holds a body and an object that is a type/value pair. The body wraps result,
 * result_msg, action and the order payload. That payload groups goods by category, each category
 * holding its items with their kinds and components, and adds member, order totals with a discount
 * breakdown, and voucher. Every wire key is fixed by its DataMember Name, so renaming C# members
 * leaves the mapping intact, but changing a Name string changes which JSON key is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.WXSocketModel
{
    [DataContract]
    public class WXOrderListModel
    {
        [DataMember(Name = "action")]
        public string Action { get; set; }
        
        [DataMember(Name = "data")]
        public OrderData Data { get; set; }
        [DataMember(Name = "timestamp")]
        public long Timestamp { get; set; }
    }
    [DataContract]
    public class OrderData
    {
        /// <summary>
        /// The reply status lives in body rather than at the top level, so result checks read
        /// data.body.result.
        /// </summary>
        [DataMember(Name = "body")]
        public OrderGoodBody Body { get; set; }

        /// <summary>
        /// Both parts of object stay strings, so any numeric value must be parsed by the reader.
        /// </summary>
        [DataMember(Name = "object")]
        public OrderGoodObject Object { get; set; }
    }
    [DataContract]
    public class OrderGoodObject
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
    [DataContract]
    public class OrderGoodBody
    {
        /// <summary>
        /// result and result_msg are strings, as in Data and TokenData in the socket models.
        /// </summary>
        [DataMember(Name = "result")]
        public string Result { get; set; }

        [DataMember(Name = "result_msg")]
        public string ResultMsg { get; set; }

        /// <summary>
        /// This member is named data again, one level below the outer data, so the full path to the
        /// goods is data.body.data.goods_list.
        /// </summary>
        [DataMember(Name = "data")]
        public OrderGoodData Data { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
    [DataContract]
    public class OrderGoodData
    {
        /// <summary>
        /// 商品列表
        /// </summary>
        [DataMember(Name = "goods_list")]
        public List<OrderGoodList> GoodsList { get; set; }

        /// <summary>
        /// member, order and voucher carry no IsRequired flag, but the default is false, so each
        /// may be missing and stay null.
        /// </summary>
        [DataMember(Name = "member")]
        public MemberInfo Member { get; set; }

        [DataMember(Name = "order")]
        public OrderInfo Order { get; set; }

        [DataMember(Name = "voucher")]
        public Voucher Voucher { get; set; }
    }

    [DataContract]
    public class OrderGoodList
    {
        /// <summary>
        /// Each entry pairs one category with the items in it, so goods are walked category by
        /// category; the lowercase C# names here mirror the wire keys.
        /// </summary>
        [DataMember(Name = "list")]
        public List<OrderGoodListInfo> list { get; set; }
        [DataMember(Name = "category")]
        public OrderGoodListCategory category { get; set; }
    }
    /// <summary>
    /// 商品类型
    /// </summary>
    [DataContract]
    public class OrderGoodListCategory
    {
        /// <summary>
        /// 类型名称
        /// </summary>
        [DataMember(Name = "name")]
        public string name { get; set; }
        /// <summary>
        /// 该类型数量
        /// </summary>
        [DataMember(Name = "number")]
        public int number { get; set; }
    }

    /// <summary>
    /// 商品信息
    /// </summary>
    [DataContract]
    public class OrderGoodListInfo
    {
        /// <summary>
        /// Close to GoodInfo but not the same: remark comes as the single string remark_string,
        /// components is a list of OrderGoodInfoComponent instead of a GoodComponent object, and
        /// audit_status, is_give and status are added.
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }
        [DataMember(Name = "goods_name", IsRequired = false)]
        public string GoodsName { get; set; }
        [DataMember(Name = "goods_price", IsRequired = false)]
        public double GoodsPrice { get; set; }
        [DataMember(Name = "goods_type", IsRequired = false)]
        public string GoodsType { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        [DataMember(Name = "audit_status", IsRequired = false)]
        public int audit_status { get; set; }
        [DataMember(Name = "goods_number", IsRequired = false)]
        public int GoodsNumber { get; set; }
        /// <summary>
        /// Kinds is the same class that GoodInfo uses, holding an int id, a name and a price.
        /// </summary>
        [DataMember(Name = "kinds", IsRequired = false)]
        public Kinds Kinds { get; set; }
        [DataMember(Name = "remark_string", IsRequired = false)]
        public string remark_string { get; set; }
        /// <summary>
        /// Weight, GoodsNumber, GoodsPrice and is_give are value types, so an absent key reads as 0
        /// or false rather than null.
        /// </summary>
        [DataMember(Name = "weight", IsRequired = false)]
        public double Weight { get; set; }
        [DataMember(Name = "is_give", IsRequired = false)]
        public bool is_give { get; set; }
        [DataMember(Name = "unit_name", IsRequired = false)]
        public string UnitName { get; set; }
        /// <summary>
        /// This is a list, where GoodInfo has a fixed/choose object; each entry keeps only a count,
        /// a name and a kinds name.
        /// </summary>
        [DataMember(Name = "components", IsRequired = false)]
        public List<OrderGoodInfoComponent> Components { get; set; }
        /// <summary>
        /// 退菜状态
        /// </summary>
        [DataMember(Name = "status", IsRequired = false)]
        public string status { get; set; }
    }
    /// <summary>
    /// 商品搭配部分
    /// </summary>
    [DataContract]
    public class OrderGoodInfoComponent
    {
        /// <summary>
        /// 搭配部分商品数量
        /// </summary>
        [DataMember(Name = "goods_number")]
        public int goods_number { get; set; }
        /// <summary>
        /// Only goods_number lacks IsRequired = false, but since false is the default, every key
        /// here is equally optional.
        /// </summary>
        [DataMember(Name = "goods_name", IsRequired = false)]
        public string GoodsName { get; set; }
        [DataMember(Name = "kinds_name", IsRequired = false)]
        public string kinds_name { get; set; }
    }

    /// <summary>
    /// 会员信息
    /// </summary>
    [DataContract]
    public class MemberInfo
    {
        /// <summary>
        /// 会员余额
        /// </summary>
        [DataMember(Name = "amount")]
        public string amount { get; set; }
        /// <summary>
        /// 会员编号
        /// </summary>
        [DataMember(Name = "id")]
        public string id { get; set; }
        /// <summary>
        /// 会员等级
        /// </summary>
        [DataMember(Name = "level_name")]
        public string level_name { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [DataMember(Name = "mobile")]
        public string mobile { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember(Name = "name")]
        public string name { get; set; }
        /// <summary>
        /// 是否参与全场折扣
        /// </summary>
        [DataMember(Name = "is_pay")]
        public bool is_pay { get; set; }
    }
    /// <summary>
    /// 订单信息
    /// </summary>
    [DataContract]
    public class OrderInfo
    {
        /// <summary>
        /// 折扣信息
        /// </summary>
        [DataMember(Name = "discount")]
        public Discount discount { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        [DataMember(Name = "status")]
        public string status { get; set; }
        /// <summary>
        /// The order sn is kept as text, as is the voucher sn.
        /// </summary>
        [DataMember(Name = "sn")]
        public string sn { get; set; }
        /// <summary>
        /// 实收费用
        /// </summary>
        [DataMember(Name = "real_price")]
        public double real_price { get; set; }
        /// <summary>
        /// final_price and total_price sit beside real_price with no relation enforced here, so any
        /// check that they agree belongs to the reader.
        /// </summary>
        [DataMember(Name = "final_price")]
        public double final_price { get; set; }
        [DataMember(Name = "total_price")]
        public double total_price { get; set; }
    }
    /// <summary>
    /// 折扣
    /// </summary>
    [DataContract]
    public class Discount
    {
        /// <summary>
        /// 实时折扣
        /// </summary>
        [DataMember(Name = "action")]
        public double action { get; set; }
        /// <summary>
        /// 现金劵折扣力度
        /// </summary>
        [DataMember(Name = "cash_coupon")]
        public double cash_coupon { get; set; }
        /// <summary>
        /// Each discount line is a double, and total is carried as its own value rather than summed
        /// from the others here.
        /// </summary>
        [DataMember(Name = "earnest")]
        public double earnest { get; set; }
        /// <summary>
        /// 免单折扣
        /// </summary>
        [DataMember(Name = "give")]
        public double give { get; set; }
        /// <summary>
        /// 会员折扣力度
        /// </summary>
        [DataMember(Name = "member")]
        public double member { get; set; }
        /// <summary>
        /// Missing discount keys read as 0, which this class cannot tell apart from a zero
        /// discount.
        /// </summary>
        [DataMember(Name = "round")]
        public double round { get; set; }
        /// <summary>
        /// 服务费
        /// </summary>
        [DataMember(Name = "service")]
        public double service { get; set; }
        /// <summary>
        /// 订单总折扣力度
        /// </summary>
        [DataMember(Name = "total")]
        public double total { get; set; }
        /// <summary>
        /// 优惠券折扣力度
        /// </summary>
        [DataMember(Name = "voucher")]
        public double voucher { get; set; }
    }
    /// <summary>
    /// 优惠券
    /// </summary>
    [DataContract]
    public class Voucher
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }
        /// <summary>
        /// 优惠劵名称
        /// </summary>
        [DataMember(Name = "name")]
        public string name { get; set; }
        /// <summary>
        /// 优惠劵SN码
        /// </summary>
        [DataMember(Name = "sn")]
        public string sn { get; set; }
    }
}
