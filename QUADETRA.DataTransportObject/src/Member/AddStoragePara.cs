/*
 * Request sent when goods are deposited: the token and device id identify the caller, followed by
 * the depositor (the field note says 存酒人), member, staff, goods and storage location. Each
 * property has a SerializerJosn key and a DataMember key, and the two are always the same string,
 * so both attribute sets name one wire key. GoodItem describes one deposited goods line with its
 * own quantity, expiry and location.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class AddStoragePara
    {
        [SerializerJosn("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid")]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// 存酒人
        /// </summary>
        [SerializerJosn("name")]
        [DataMember(Name = "name")]
        public string name { get; set; }

        [SerializerJosn("mobile")]
        [DataMember(Name = "mobile")]
        public string mobile { get; set; }

        /// <summary>
        /// member_id and staff_id are ints, so an unset value is 0, not null.
        /// </summary>
        [SerializerJosn("member_id")]
        [DataMember(Name = "member_id")]
        public int member_id { get; set; }

        [SerializerJosn("staff_id")]
        [DataMember(Name = "staff_id")]
        public int staff_id { get; set; }

        /// <summary>
        /// goodsItems is a plain string, not a GoodItem array, so any goods list has to be encoded
        /// into this text before it is set.
        /// </summary>
        [SerializerJosn("goodsItems")]
        [DataMember(Name = "goodsItems")]
        public string goodsItems { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [SerializerJosn("storage_location")]
        [DataMember(Name = "storage_location")]
        public string storage_location { get; set; }
    }

    
    [DataContract]
    public class GoodItem
    {
        [SerializerJosn("goods_id")]
        [DataMember(Name = "goods_id")]
        public int goods_id { get; set; }

        [SerializerJosn("kinds_id")]
        [DataMember(Name = "kinds_id")]
        public int kinds_id { get; set; }

        [SerializerJosn("unit_id")]
        [DataMember(Name = "unit_id")]
        public int unit_id { get; set; }

        /// <summary>
        /// num is decimal, so fractional quantities can be sent.
        /// </summary>
        [SerializerJosn("num")]
        [DataMember(Name = "num")]
        public decimal num { get; set; }

        [SerializerJosn("expire_time")]
        [DataMember(Name = "expire_time")]
        public string expire_time { get; set; }

        [SerializerJosn("storage_location")]
        [DataMember(Name = "storage_location")]
        public string storage_location { get; set; }

    }
}
