/*
 * Holds one flat row whose property names join a record prefix to a field name, such as CGood_name
 * or COrderGood_goods_num. Each property is matched to the same-named key through SerializerJosn.
 * Values from the CGood, COrderGood, CGoodsComponent, CGoodsKind and COrder records sit side by
 * side in one object.
 */
using System;

namespace LorveZo.DataTransportObject.Hall.PassDish
{
    public class KitchenPkgDto
    {
        [SerializerJosn("id", true)]
        public int Id { get; set; }
        [SerializerJosn("CGood_id", true)]
        public int CGood_id { get; set; }
        [SerializerJosn("CGoodsComponent_goods_id", true)]
        public int CGoodsComponent_goods_id { get; set; }
        [SerializerJosn("COrderGood_dish_kitchen_status", true)]
        public int COrderGood_dish_kitchen_status { get; set; }
        [SerializerJosn("COrderGood_id", true)]
        public int COrderGood_id { get; set; }
        /// <summary>
        /// created is typed DateTime while COrderGood_update_time below is an int, so the two time
        /// fields need different handling when compared.
        /// </summary>
        [SerializerJosn("created", true)]
        public DateTime created { get; set; }
        [SerializerJosn("COrderGood_weight", true)]
        public int COrderGood_weight { get; set; }
        [SerializerJosn("COrderGood_update_time", true)]
        public int COrderGood_update_time { get; set; }
        [SerializerJosn("COrderGood_remark", true)]
        public string COrderGood_remark { get; set; }
        /// <summary>
        /// The goods quantity is decimal and can hold fractional amounts, while num further down is
        /// an int.
        /// </summary>
        [SerializerJosn("COrderGood_goods_num", true)]
        public decimal COrderGood_goods_num { get; set; }
        [SerializerJosn("CGood_goods_type", true)]
        public string CGood_goods_type { get; set; }
        [SerializerJosn("CGood_good_sn", true)]
        public string CGood_good_sn { get; set; }
        [SerializerJosn("CGood_name", true)]
        public string CGood_name { get; set; }
        [SerializerJosn("CGood_unit", true)]
        public string CGood_unit { get; set; }
        [SerializerJosn("CGood_category_id", true)]
        public int CGood_category_id { get; set; }
        [SerializerJosn("COrderGood_reminder_status", true)]
        public string COrderGood_reminder_status { get; set; }
        /// <summary>
        /// CGood_has_component, is_delete and is_chuancai are ints rather than bools. The reminder
        /// status above is a string, while the kitchen status is an int.
        /// </summary>
        [SerializerJosn("CGood_has_component", true)]
        public int CGood_has_component { get; set; }
        [SerializerJosn("CGoodsKind_attr_name", true)]
        public string CGoodsKind_attr_name { get; set; }
        [SerializerJosn("is_delete", true)]
        public int is_delete { get; set; }
        [SerializerJosn("COrder_id", true)]
        public int COrder_id { get; set; }
        [SerializerJosn("num", true)]
        public int num { get; set; }
        [SerializerJosn("is_chuancai", true)]
        public int is_chuancai { get; set; }
        [SerializerJosn("pynumber", true)]
        public string pynumber { get; set; }
    }
}
