namespace Kitchen.Model.Table
{
    /// <summary>
    /// 订单的菜品
    /// </summary>
    public class MOrderDishes
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string COrder_id { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public bool COrder_is_done { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        public string COrderGood_goods_id { get; set; }
        /// <summary>
        /// 单菜ID
        /// </summary>
        public string COrderGood_id { get; set; }
        /// <summary>
        /// （称重）数量
        /// </summary>
        public string COrderGood_weight { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string COrderGood_update_time { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string COrderGood_remark { get; set; }
        /// <summary>
        /// 是否催单
        /// </summary>
        public string COrderGood_reminder_status { get; set; }
        /// <summary>
        /// 是否为川菜
        /// </summary>
        public string COrderGood_is_chuancai { get; set; }
        /// <summary>
        /// 个数
        /// </summary>
        public string COrderGood_goods_num { get; set; }
        /// <summary>
        /// 下单状态 2切菜1等待下菜0完成（撤菜算完成）
        /// </summary>
        public string COrderGood_dish_kitchen_status { get; set; }
        /// <summary>
        /// 菜品编号
        /// </summary>
        public string CGood_good_sn { get; set; }
        /// <summary>
        /// 主菜ID
        /// </summary>
        public string CGood_id { get; set; }
        /// <summary>
        /// 主菜名称
        /// </summary>
        public string CGood_name { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string CGood_unit { get; set; }
        /// <summary>
        /// 菜品类别
        /// </summary>
        public string CGood_category_id { get; set; }
        /// <summary>
        /// 菜品类型（单品，套餐）
        /// </summary>
        public string CGood_goods_type { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string CGoodsKind_attr_name { get; set; }
        /// <summary>
        /// Like every field here this is kept as a string, so flags and counts must be parsed
        /// before they are compared as numbers.
        /// </summary>
        public string COrderGood_kinds_id { get; set; }
        /// <summary>
        /// This is held as text, so callers must agree on its exact string values rather than on a
        /// bool.
        /// </summary>
        public string CGood_has_component { get; set; }
        /// <summary>
        /// 拼音
        /// </summary>
        public string CGood_pynumber { get; set; }
    }
}
