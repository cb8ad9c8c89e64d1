/*
 * Models the data for passing dishes: PassDishData joins one PassDishOrder header with an array of
 * PassDishOrderGoods lines. The property names follow a table-and-field style, such as COrder_id
 * or CGood_name, and carry no attributes, so a serializer maps them by property name as written.
 * Almost every value is a string, including counts, weights and times.
 */
using LorveZo;

namespace LorveZo.DataTransportObject.Hall.PassDish
{
    /// <summary>
    /// 传菜数据 加菜都是调用的这个方法
    /// </summary>
    public class PassDishData
    {
        /// <summary>
        /// COrder and COrderGoods start as null. The goods array has a fixed length, so adding a
        /// line means building a new array.
        /// </summary>
        public PassDishOrder COrder { get; set; }
        public PassDishOrderGoods[] COrderGoods { get; set; }
    }

    /// <summary>
    /// 传菜数据中的订单数据
    /// </summary>
    public class PassDishOrder
    {
        /// <summary>
        /// 1,
        /// </summary>
        public string COrder_id { get; set; }
        /// <summary>
        /// 1,
        /// </summary>
        public string COrder_sn { get; set; }
        /// <summary>
        /// 1,
        /// </summary>
        public string COrder_order_from { get; set; }
        /// <summary>
        /// 2014-11-11 11: 10: 11
        /// </summary>
        public string COrder_created { get; set; }
        /// <summary>
        /// 2014-11-11 11: 10: 11
        /// </summary>
        public string COrder_updated { get; set; }
        public string COrder_mark { get; set; }
        /// <summary>
        /// 堂吃
        /// </summary>
        public string COrder_order_type { get; set; }
        public string COrder_remark { get; set; }
        public string CSeat_id { get; set; }
        /// <summary>
        /// 逢双，SA18:54
        /// </summary>
        public string deliver_time { get; set; }
        /// <summary>
        /// 1
        /// </summary>
        public int CGood_has_component { get; set; }

        /// <summary>
        /// CSnack_serial is a bool, unlike the string fields around it.
        /// </summary>
        public bool CSnack_serial { get; set; }
    }

    /// <summary>
    /// 传菜数据中的商品部分
    /// </summary>
    public class PassDishOrderGoods
    {
        /// <summary>
        /// 一级数据
        /// </summary>
        public string COrder_id { get; set; }
        /// <summary>
        /// Each goods line repeats COrder_id, which links it back to the header's COrder_id.
        /// </summary>
        public string COrderGood_id { get; set; }
        public string COrderGood_weight { get; set; }
        public string COrderGood_update_time { get; set; }
        public string COrderGood_remark { get; set; }
        public string COrderGood_is_chuancai { get; set; }
        public string COrderGood_reminder_status { get; set; }
        public string COrderGood_dish_kitchen_status { get; set; }
        public string COrderGood_goods_num { get; set; }
        public string COrderGood_kinds_id { get; set; }
        /// <summary>
        /// COrderGood_is_delete is a bool, while the other status fields, such as
        /// COrderGood_is_chuancai and COrderGood_reminder_status, are strings.
        /// </summary>
        public bool COrderGood_is_delete { get; set; }
        public string CGood_good_sn { get; set; }
        public string CGood_goods_type { get; set; }
        public string CGood_id { get; set; }
        public string CGood_name { get; set; }
        public string CGood_unit { get; set; }
        /// <summary> 
        /// 1
        /// </summary>
        public string CGood_category_id { get; set; }
        public string CGood_pynumber { get; set; }
        /// <summary>
        /// 1
        /// </summary>
        public int CGood_has_component { get; set; }
        /// <summary>
        /// 特价
        /// </summary>
        public string CGoodsKind_attr_name { get; set; }

        /// <summary>
        /// num has no prefix, unlike the other fields, so when mapped by property name its key is
        /// just num.
        /// </summary>
        public string num { get; set; }
    }
}
