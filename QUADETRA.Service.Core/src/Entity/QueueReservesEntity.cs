/*
 * Holds one record tied to a queue item through C_queue_item_id, with goods, price and quantity
 * values. It has fifteen pass-through properties over private fields, and no totals or other
 * values are computed from them.
 */
namespace LorveZo.Service.Core.Entity
{
    public class QueueReservesEntity
    {
        private int _id;
        private int _c_queue_item_id;
        private int _goods_id;
        /// <summary>
        /// Price and Retail_price are decimal, so an amount such as 12.30 keeps exact base-ten
        /// digits instead of binary rounding; both start at 0m.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// Number and Retail_number are stored apart from the prices, and this class never
        /// multiplies them, so a product such as 3 × 12.30 = 36.90 is never formed here.
        /// </summary>
        private int _number;
        private string _mark;
        private int _kinds_id;
        private int _event_id;
        private int _order_id;
        /// <summary>
        /// Is_huacai, Is_give and Is_delete are ints rather than bools, so any integer is accepted
        /// without a range check.
        /// </summary>
        private int _is_huacai;
        private int _is_give;
        private int _is_delete;
        private int _retail_number;
        private decimal _retail_price;
        /// <summary>
        /// Component is free text; this class neither parses nor enforces any structure in it.
        /// </summary>
        private string _component;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int C_queue_item_id
        {
            set { _c_queue_item_id = value; }
            get { return _c_queue_item_id; }
        }
        public int Goods_id
        {
            set { _goods_id = value; }
            get { return _goods_id; }
        }
        public decimal Price
        {
            set { _price = value; }
            get { return _price; }
        }
        public int Number
        {
            set { _number = value; }
            get { return _number; }
        }
        public string Mark
        {
            set { _mark = value; }
            get { return _mark; }
        }
        public int Kinds_id
        {
            set { _kinds_id = value; }
            get { return _kinds_id; }
        }
        public int Event_id
        {
            set { _event_id = value; }
            get { return _event_id; }
        }
        public int Order_id
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
        public int Is_huacai
        {
            set { _is_huacai = value; }
            get { return _is_huacai; }
        }
        public int Is_give
        {
            set { _is_give = value; }
            get { return _is_give; }
        }
        public int Is_delete
        {
            set { _is_delete = value; }
            get { return _is_delete; }
        }
        public int Retail_number
        {
            set { _retail_number = value; }
            get { return _retail_number; }
        }
        public decimal Retail_price
        {
            set { _retail_price = value; }
            get { return _retail_price; }
        }
        public string Component
        {
            set { _component = value; }
            get { return _component; }
        }
    }
}
