/*
 * Holds one row of the kitchen status log, matching KitchenStatusRecordBackEntity member for
 * member with identical types. Each property only reads or writes its private field, so no status
 * change is checked: Dish_kitchen_status can be set to any int in any order.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 厨房出品状态处理日志
    /// </summary>
    public class KitchenStatusRecordEntity
    {
        private int _id;
        private int _dish_kitchen_status;
        private int _order_id;
        /// <summary>
        /// Has_component and Is_component are separate ints, and nothing stops both being set at
        /// once.
        /// </summary>
        private int _has_component;
        private int _is_component;
        private int _goods_id;
        private int _kinds_id;
        private string _remark;
        /// <summary>
        /// Held as a string, unlike the int ids around it, so it can carry text that is not a
        /// single number; nothing here parses it.
        /// </summary>
        private string _c_order_goods_id;
        private int _update_time;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int Dish_kitchen_status
        {
            get { return _dish_kitchen_status; }
            set { _dish_kitchen_status = value; }
        }
        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        public int Has_component
        {
            get { return _has_component; }
            set { _has_component = value; }
        }
        public int Is_component
        {
            get { return _is_component; }
            set { _is_component = value; }
        }
        public int Goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        public int Kinds_id
        {
            get { return _kinds_id; }
            set { _kinds_id = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string C_order_goods_id
        {
            get { return _c_order_goods_id; }
            set { _c_order_goods_id = value; }
        }
        public int Update_time
        {
            get { return _update_time; }
            set { _update_time = value; }
        }
    }
}
