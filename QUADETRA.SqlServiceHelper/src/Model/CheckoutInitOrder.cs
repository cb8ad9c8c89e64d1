/*
 * Describes the nested response of a checkout initialisation call as data-contract classes, with
 * DataMember names giving the wire keys. The envelope carries a success flag, a message and an
 * action string next to data.out, which holds a type, a list of Info sections and one Total. Each
 * Info groups room, seat, snack, takeaway and order details with an amount record and goods
 * grouped by category, and each good may list its components. Almost every amount arrives as a
 * string, so callers parse prices themselves; only the record dictionaries hold decimal values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Top-level envelope: Result, Msg and Action sit beside the payload, which is reached through
    /// Data.Out.
    /// </summary>
    [DataContract]
    public class CheckoutInitOrder
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }

        [DataMember(Name = "data")]
        public Data Data { get; set; }

        [DataMember(Name = "msg")]
        public string Msg { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    [DataContract]
    public class Data
    {
        [DataMember(Name = "out")]
        public Out Out { set; get; }
    }

    /// <summary>
    /// One Out holds many Info sections but a single Total, so per-section figures live in Info and
    /// summary figures in Total.
    /// </summary>
    [DataContract]
    public class Out
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "info")]
        public IList<Info> Info { set; get; }

        [DataMember(Name = "total")]
        public Total Total { get; set; }
    }

    /// <summary>
    /// Summary amounts for the whole response, all kept as strings except Record.
    /// </summary>
    [DataContract]
    public class Total
    {
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        /// <summary>
        /// Record keys are typed object, so no key type is imposed on the incoming data; its values
        /// are decimal, unlike the string prices elsewhere.
        /// </summary>
        [DataMember(Name = "record")]
        public Dictionary<object, decimal> Record { get; set; }

        [DataMember(Name = "yi_shou")]
        public string YiShou { get; set; }

        [DataMember(Name = "service_price")]
        public string ServicePrice { get; set; }

        [DataMember(Name = "give_discount")]
        public string GiveDiscount { get; set; }
    }

    /// <summary>
    /// An Info section can fill any mix of Room, Seat, Snack and Takeaway; members absent from the
    /// data stay null, so each must be checked before use.
    /// </summary>
    [DataContract]
    public class Info
    {
        [DataMember(Name = "room")]
        public Room Room { get; set; }

        [DataMember(Name = "seat")]
        public Seat Seat { get; set; }

        [DataMember(Name = "snack")]
        public Snack Snack { get; set; }

        [DataMember(Name = "takeaway")]
        public Takeaway Takeaway { get; set; }

        [DataMember(Name = "order")]
        public Order Order { get; set; }
        [DataMember(Name = "record")]
        public Dictionary<object, decimal> Record { get; set; }

        [DataMember(Name = "goods_info")]
        public IList<GoodsInfo> GoodsInfo { get; set; }
    }

    [DataContract]
    public class Room
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class Seat
    {
        [DataMember(Name = "no")]
        public string No { get; set; }
    }

    [DataContract]
    public class Snack
    {
        [DataMember(Name = "serial")]
        public string Serial { get; set; }
    }

    [DataContract]
    public class Takeaway
    {
        [DataMember(Name = "takeaway_price")]
        public string TakeawayPrice { set; get; }

        [DataMember(Name = "deliver_price")]
        public string DeliverPrice { set; get; }
    }

    /// <summary>
    /// Order-level figures reuse names found in Total (total_price, service_price, give_discount);
    /// all are strings, including the created time.
    /// </summary>
    [DataContract]
    public class Order
    {
        [DataMember(Name = "sn")]
        public string Sn { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "order_type")]
        public string OrderType { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "service_price")]
        public string ServicePrice { get; set; }

        [DataMember(Name = "takeaway_price")]
        public string TakeawayPrice { get; set; }

        [DataMember(Name = "deliver_price")]
        public string DeliverPrice { get; set; }

        [DataMember(Name = "give_discount")]
        public string GiveDiscount { get; set; }
    }

    /// <summary>
    /// Goods are grouped under a Category, which carries its own name, number and price strings.
    /// </summary>
    [DataContract]
    public class GoodsInfo
    {
        [DataMember(Name = "category")]
        public Category Category { get; set; }

        [DataMember(Name = "goods")]
        public IList<Good> Goods { get; set; }
    }

    [DataContract]
    public class Category
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }

        [DataMember(Name = "price")]
        public string Price { get; set; }
    }

    [DataContract]
    public class Good
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// IsGive is the only boolean in the goods data; every quantity and price beside it is a
        /// string.
        /// </summary>
        [DataMember(Name = "is_give")]
        public bool IsGive { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }

        [DataMember(Name = "price")]
        public string Price { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        [DataMember(Name = "remark")]
        public string Remark { get; set; }
        /// <summary>
        /// Lists the parts of a good, each with its own name, number, price and unit.
        /// </summary>
        [DataMember(Name = "component")]
        public IList<Component> Component { get; set; }
    }

    [DataContract]
    public class Component
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }

        [DataMember(Name = "price")]
        public string Price { get; set; }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }
    }
}
