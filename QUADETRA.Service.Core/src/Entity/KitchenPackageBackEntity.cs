/*
 * Holds one flattened row for an ordered item, grouping values by the prefix in each name (CGood_,
 * CGoodsComponent_, CGoodsKind_, COrderGood_), plus the order id, a deletion flag and counts.
 * Every property is a plain get/set over a private field, with no checks and no link between
 * fields. It has the same members as KitchenPackageEntity, except that here COrderGood_id is a
 * plain int and CGood_category_id is int?, the reverse of that class.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 厨房出品包信息
    /// </summary>
    public class KitchenPackageBackEntity
    {
        private int _id;
        private int _cgood_id;
        private int _cgoodscomponent_goods_id;
        private int _cordergood_dish_kitchen_status;
        /// <summary>
        /// A plain int, so a missing line id reads 0 here. KitchenPackageEntity holds the same
        /// value as int?, and copying that into this field needs a cast or GetValueOrDefault,
        /// because a null there has no int form.
        /// </summary>
        private int _cordergood_id;
        /// <summary>
        /// Created is a DateTime and reads DateTime.MinValue until set, while
        /// COrderGood_update_time is an int; the class does not convert either into the other.
        /// </summary>
        private DateTime _created;
        private int _cordergood_weight;
        private int _cordergood_update_time;
        private string _cordergood_remark;
        /// <summary>
        /// Decimal, so fractional quantities such as 0.5 fit, while Num further down is an int and
        /// holds whole numbers only. The class does not keep the two in step.
        /// </summary>
        private decimal _cordergood_goods_num;
        private string _cgood_goods_type;
        private string _cgood_good_sn;
        private string _cgood_name;
        private string _cgood_unit;
        /// <summary>
        /// Nullable here, so an unset category reads null. Copying it into KitchenPackageEntity,
        /// where it is a plain int, needs an explicit conversion, and .Value on null throws
        /// InvalidOperationException.
        /// </summary>
        private int? _cgood_category_id;
        private string _cordergood_reminder_status;
        private int _cgood_has_component;
        private string _cgoodskind_attr_name;
        private int _is_delete;
        private int _corder_id;
        private int _num;
        private int _is_chuancai;
        private string _pynumber;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int CGood_id
        {
            get { return _cgood_id; }
            set { _cgood_id = value; }
        }
        public int CGoodsComponent_goods_id
        {
            get { return _cgoodscomponent_goods_id; }
            set { _cgoodscomponent_goods_id = value; }
        }
        public int COrderGood_dish_kitchen_status
        {
            get { return _cordergood_dish_kitchen_status; }
            set { _cordergood_dish_kitchen_status = value; }
        }
        public int COrderGood_id
        {
            get { return _cordergood_id; }
            set { _cordergood_id = value; }
        }
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }
        public int COrderGood_weight
        {
            get { return _cordergood_weight; }
            set { _cordergood_weight = value; }
        }
        public int COrderGood_update_time
        {
            get { return _cordergood_update_time; }
            set { _cordergood_update_time = value; }
        }
        public string COrderGood_remark
        {
            get { return _cordergood_remark; }
            set { _cordergood_remark = value; }
        }
        public decimal COrderGood_goods_num
        {
            get { return _cordergood_goods_num; }
            set { _cordergood_goods_num = value; }
        }
        public string CGood_goods_type
        {
            get { return _cgood_goods_type; }
            set { _cgood_goods_type = value; }
        }
        public string CGood_good_sn
        {
            get { return _cgood_good_sn; }
            set { _cgood_good_sn = value; }
        }
        public string CGood_name
        {
            get { return _cgood_name; }
            set { _cgood_name = value; }
        }
        public string CGood_unit
        {
            get { return _cgood_unit; }
            set { _cgood_unit = value; }
        }
        public int? CGood_category_id
        {
            get { return _cgood_category_id; }
            set { _cgood_category_id = value; }
        }
        public string COrderGood_reminder_status
        {
            get { return _cordergood_reminder_status; }
            set { _cordergood_reminder_status = value; }
        }
        public int CGood_has_component
        {
            get { return _cgood_has_component; }
            set { _cgood_has_component = value; }
        }
        public string CGoodsKind_attr_name
        {
            get { return _cgoodskind_attr_name; }
            set { _cgoodskind_attr_name = value; }
        }
        public int Is_delete
        {
            get { return _is_delete; }
            set { _is_delete = value; }
        }
        public int COrder_id
        {
            get { return _corder_id; }
            set { _corder_id = value; }
        }
        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }
        public int Is_chuancai
        {
            get { return _is_chuancai; }
            set { _is_chuancai = value; }
        }
        public string Pynumber
        {
            get { return _pynumber; }
            set { _pynumber = value; }
        }
    }
}
