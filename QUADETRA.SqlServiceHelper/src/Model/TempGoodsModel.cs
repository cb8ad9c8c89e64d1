/*
 * Temporary goods models. TempGoodSetModel groups one FCGoodsInfo, one TempGoodKindModel and an
 * array of FCGoodsComponent, all keyed with DataField. GoodKindPara, GoodSetPara, GoodSetDetail
 * and SubGoodInfo instead carry DataMember names with matching SerializerJosnAttribute keys.
 * GoodSetDetail nests SubGoodInfo entries, and GoodSetPara carries its data as a plain string.
 */
using System.Runtime.Serialization;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// One kind row. Every field is text except sub_code, so price and is_del arrive as strings and
    /// must be parsed before arithmetic or comparison.
    /// </summary>
    public class TempGoodKindModel : NotifyObject
    {
        [DataField("goods_id")]
        public string goods_id { get; set; }

        [DataField("goods_info_id")]
        public string goods_info_id { get; set; }

        [DataField("price")]
        public string price { get; set; }

        [DataField("member_price_type")]
        public string member_price_type { get; set; }

        [DataField("attr_id")]
        public string attr_id { get; set; }

        [DataField("attr_name")]
        public string attr_name { get; set; }

        [DataField("user_id")]
        public string user_id { get; set; }

        [DataField("is_del")]
        public string is_del { get; set; }

        /// <summary>
        /// The key is "default", a C# keyword, so the property takes another name while the
        /// DataField key keeps the source spelling.
        /// </summary>
        [DataField("default")]
        public string DefaultAttr { get; set; }

        [DataField("modified")]
        public string modified { get; set; }

        [DataField("id")]
        public string id { get; set; }

        /// <summary>
        /// The only integer field in this type, unlike the numeric-looking fields above that stay
        /// strings.
        /// </summary>
        [DataField("sub_code")]
        public int sub_code { get; set; }
    }

    /// <summary>
    /// Holds a single kind object, not a list, next to an array of components.
    /// </summary>
    public class TempGoodSetModel : NotifyObject
    {
        [DataField("goods")]
        public FCGoodsInfo Goods { get; set; }

        [DataField("kinds")]
        public TempGoodKindModel kinds { get; set; }

        [DataField("components")]
        public FCGoodsComponent[] components { get; set; }
    }

    /// <summary>
    /// One component link that names the parent goods, the component goods and its kind. num is
    /// text, so a quantity such as "2" must be parsed before use.
    /// </summary>
    public class FCGoodsComponent
    {
        [DataField("goods_id")]
        public string goods_id { get; set; }

        [DataField("component_goods_id")]
        public string component_goods_id { get; set; }

        [DataField("component_kinds_id")]
        public string component_kinds_id { get; set; }

        [DataField("num")]
        public string num { get; set; }
    }

    /// <summary>
    /// Goods header whose flags, such as is_on_sell, is_delete, allow_order and has_component, are
    /// held as ints rather than bools.
    /// </summary>
    public class FCGoodsInfo
    {
        [DataField("user_id")]
        public string user_id { get; set; }

        [DataField("category_id")]
        public string category_id { get; set; }

        [DataField("is_on_sell")]
        public int is_on_sell { get; set; }

        [DataField("is_delete")]
        public int is_delete { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("sell_price")]
        public string sell_price { get; set; }

        [DataField("good_sn")]
        public int good_sn { get; set; }

        [DataField("allow_take_out")]
        public int allow_take_out { get; set; }

        [DataField("has_component")]
        public int has_component { get; set; }

        [DataField("goods_type")]
        public string goods_type { get; set; }

        [DataField("pynumber")]
        public string pynumber { get; set; }

        [DataField("goods_id")]
        public string goods_id { get; set; }

        [DataField("allow_reserve")]
        public int allow_reserve { get; set; }

        [DataField("allow_order")]
        public int allow_order { get; set; }

        [DataField("owner")]
        public string owner { get; set; }

        [DataField("have")]
        public int Have { get; set; }

        [DataField("edit")]
        public int Edit { get; set; }

        /// <summary>
        /// Modified and created are long, so values beyond the int range fit.
        /// </summary>
        [DataField("modified")]
        public long Modified { get; set; }

        [DataField("created")]
        public long created { get; set; }

        [DataField("is_temp_goods")]
        public int is_temp_goods { get; set; }
    }

    /// <summary>
    /// Parameters for a kind: goods id, attribute and price, all as strings, alongside token and
    /// device_sid.
    /// </summary>
    [DataContractAttribute]
    public class GoodKindPara
    {
        [SerializerJosnAttribute("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosnAttribute("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        [SerializerJosnAttribute("goods_id", true)]
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        [SerializerJosnAttribute("attr", true)]
        [DataMember(Name = "attr")]
        public string Attr { get; set; }

        [SerializerJosnAttribute("price", true)]
        [DataMember(Name = "price")]
        public string Price { get; set; }   
    }

    [DataContractAttribute]
    public class GoodSetPara
    {
        [SerializerJosnAttribute("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosnAttribute("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// Holds text rather than a GoodSetDetail object, even though it sits under the "data" key.
        /// </summary>
        [SerializerJosnAttribute("data", true)]
        [DataMember(Name = "data")]
        public string DetailData { get; set; }
    }

    /// <summary>
    /// One set definition with name, price and category id as strings, plus the goods it contains.
    /// </summary>
    [DataContractAttribute]
    public class GoodSetDetail
    {
        [SerializerJosnAttribute("name", true)]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [SerializerJosnAttribute("price", true)]
        [DataMember(Name = "price")]
        public string Price { get; set; }

        [SerializerJosnAttribute("cate_id", true)]
        [DataMember(Name = "cate_id")]
        public string CateId { get; set; }

        /// <summary>
        /// Each entry names a goods, its kind and a number, all as text.
        /// </summary>
        [SerializerJosnAttribute("goods", true)]
        [DataMember(Name = "goods")]
        public SubGoodInfo[] Goods { get; set; }
    }

    [DataContractAttribute]
    public class SubGoodInfo
    {
        [SerializerJosnAttribute("goods_id", true)]
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        [SerializerJosnAttribute("kinds_id", true)]
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }

        [SerializerJosnAttribute("number", true)]
        [DataMember(Name = "number")]
        public string Number { get; set; }
    }
}
