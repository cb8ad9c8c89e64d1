/*
 * Models one goods item as carried in socket message bodies. It holds the item's ids, name, price,
 * unit and count, a chosen kind, and remark groups with the selected option and the available
 * list. Its components are split into plain fixed parts and choice groups. Kinds is shared with
 * the order-list items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.WXSocketModel
{
    [DataContract]
    public class GoodInfo
    {
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }
        [DataMember(Name = "goods_name", IsRequired = false)]
        public string GoodsName { get; set; }
        [DataMember(Name = "goods_price", IsRequired = false)]
        public double GoodsPrice { get; set; }
        [DataMember(Name = "goods_type", IsRequired = false)]
        public string GoodsType { get; set; }
        /// <summary>
        /// category_id and category_name travel on each item, unlike the order list, which groups
        /// items under a category object.
        /// </summary>
        [DataMember(Name = "category_id", IsRequired = false)]
        public string CategoryId { get; set; }
        [DataMember(Name = "category_name", IsRequired = false)]
        public string CategoryName { get; set; }
        [DataMember(Name = "goods_number", IsRequired = false)]
        public int GoodsNumber { get; set; }
        [DataMember(Name = "kinds", IsRequired = false)]
        public Kinds Kinds { get; set; }
        /// <summary>
        /// Unlike the order-list item, remark here is structured, with one GoodRemark per remark
        /// group.
        /// </summary>
        [DataMember(Name = "remark", IsRequired = false)]
        public List<GoodRemark> Remark { get; set; }
        [DataMember(Name = "weight", IsRequired = false)]
        public double Weight { get; set; }
        [DataMember(Name = "unit_id", IsRequired = false)]
        public string UnitId { get; set; }
        [DataMember(Name = "unit_name", IsRequired = false)]
        public string UnitName { get; set; }
        /// <summary>
        /// This is a single object, not a list: fixed holds plain parts, and choose holds grouped
        /// lists of the same GoodFixed shape.
        /// </summary>
        [DataMember(Name = "components", IsRequired = false)]
        public GoodComponent Components { get; set; }


        [DataMember(Name = "goods_union_code", IsRequired = false)]
        public string GoodsUnionCode { get; set; }
    }
    [DataContract]
    public class Kinds
    {
        /// <summary>
        /// id is an int here, while GoodFixed keeps kinds_id as a string, so matching the two needs
        /// a conversion.
        /// </summary>
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "price")]
        public double Price { get; set; }
    }
    [DataContract]
    public class GoodRemark
    {

        [DataMember(Name = "group")]
        public GoodGroup Group { get; set; }
        /// <summary>
        /// select holds one GoodSelect while list holds the options, both in the same id/name
        /// shape.
        /// </summary>
        [DataMember(Name = "select")]
        public GoodSelect Select { get; set; }
        [DataMember(Name = "list")]
        public List<GoodSelect> List { get; set; }
    }
    [DataContract]
    public class GoodGroup
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary>
        /// need arrives as a JSON boolean; a missing key reads as false.
        /// </summary>
        [DataMember(Name = "need")]
        public bool Need { get; set; }
    }
    [DataContract]
    public class GoodSelect
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
    [DataContract]
    public class GoodComponent
    {
        [DataMember(Name = "fixed")]
        public List<GoodFixed> Fixed { get; set; }
        [DataMember(Name = "choose")]
        public List<GoodChoose> Choose { get; set; }
    }
    [DataContract]
    public class GoodFixed
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary>
        /// goods_id and kinds_id are strings while id and num are ints, so mixed-type comparisons
        /// need conversion.
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }
        [DataMember(Name = "kinds_name")]
        public string KindsName { get; set; }
        [DataMember(Name = "num")]
        public int Num { get; set; }
    }
    [DataContract]
    public class GoodChoose
    {
        [DataMember(Name = "group")]
        public ChooseGroup Group { get; set; }
        /// <summary>
        /// Each choice group reuses GoodFixed for its options, so fixed parts and choices share one
        /// item shape.
        /// </summary>
        [DataMember(Name = "list")]
        public List<GoodFixed> List { get; set; }
    }
    [DataContract]
    public class ChooseGroup
    {
        [DataMember(Name = "choose_id")]
        public string ChooseId { get; set; }
        [DataMember(Name = "choose_name")]
        public string ChooseName { get; set; }
        /// <summary>
        /// choose_total and choose_number are both ints; this class holds them without checking one
        /// against the other.
        /// </summary>
        [DataMember(Name = "choose_total")]
        public int ChooseTotal { get; set; }
        [DataMember(Name = "choose_number")]
        public int ChooseNumber { get; set; }
    }
}
