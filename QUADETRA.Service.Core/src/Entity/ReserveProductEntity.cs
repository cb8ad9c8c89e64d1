/*
 * Holds one product line of a reservation as sixteen pass-through properties over private fields.
 * It shares most fields with QueueReservesEntity, but it is keyed by Reservation_id instead of
 * C_queue_item_id. It also carries Goods_type and Weight in place of Component.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReserveProductEntity
    {
        private int _id;
        private int _reservation_id;
        private int _goods_id;
        /// <summary>
        /// Price and Retail_price are decimal and start at 0m; no total such as Number × Price is
        /// computed here, so 2 × 18.50 = 37.00 is never formed in this class.
        /// </summary>
        private decimal _price;
        private int _number;
        private string _mark;
        private int _kinds_id;
        private int _event_id;
        private int _order_id;
        /// <summary>
        /// Is_huacai, Is_give and Is_delete are plain ints with no range check, so any integer is
        /// accepted.
        /// </summary>
        private int _is_huacai;
        private int _is_give;
        private int _is_delete;
        private int _retail_number;
        private decimal _retail_price;
        /// <summary>
        /// Goods_type is free text with no list of allowed values checked here.
        /// </summary>
        private string _goods_type;
        /// <summary>
        /// Weight is an int, so it cannot hold a fraction; a value such as 1.5 has to be scaled or
        /// rounded before it can be set.
        /// </summary>
        private int _weight;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Reservation_id
        {
            set { _reservation_id = value; }
            get { return _reservation_id; }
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
        public string Goods_type
        {
            set { _goods_type = value; }
            get { return _goods_type; }
        }
        public int Weight
        {
            set { _weight = value; }
            get { return _weight; }
        }
    }
}
