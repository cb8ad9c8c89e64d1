/*
 * Describes one goods line of an order, linked through Order_id and Goods_id. Its values are plain
 * fields behind get/set properties, with no validation or derived values. Its first twenty-seven
 * properties match OrderGoodsBackEntity in name and type, so a line can be copied field by field
 * between the two. Batch_id, Active and Js_data have no counterpart in OrderGoodsBackEntity.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class OrderGoodsAuditEntity
    {
        private int _id;
        private int _order_id;
        private int _goods_id;
        /// <summary>
        /// Goods_num is a decimal, so fractional quantities such as 1.5 are accepted.
        /// Retail_number, by contrast, is an int.
        /// </summary>
        private decimal _goods_num;
        private decimal _price;
        private int _kinds_id;
        private int _is_huacai;
        /// <summary>
        /// Is_delete is only an int field. Setting it does not remove this object from anything.
        /// </summary>
        private int _is_delete;
        private string _remark;
        private int _is_give;
        private int _event_id;
        private int _huacai_state;
        private int _window_id;
        private int _seat_id;
        /// <summary>
        /// Update_time is a long, while PassedTime is a DateTime that reads DateTime.MinValue until
        /// set.
        /// </summary>
        private long _update_time;
        /// <summary>
        /// Retail_number and Retail_price are stored apart from Goods_num and Price. Nothing here
        /// keeps them in step.
        /// </summary>
        private int _retail_number;
        private decimal _retail_price;
        private int _is_passed;
        /// <summary>
        /// The backing field _passedtime is exposed as PassedTime, not Passed_time, so any
        /// name-based mapping sees the PassedTime spelling.
        /// </summary>
        private DateTime _passedtime;
        private int _is_temp_change_price;
        /// <summary>
        /// Reminder_status is a string, unlike the int status fields, and no set of allowed values
        /// is enforced.
        /// </summary>
        private string _reminder_status;
        private int _update_number;
        /// <summary>
        /// Weight is an int, so it holds whole numbers only, unlike Goods_num.
        /// </summary>
        private int _weight;
        private string _goods_type;
        private int _is_print_kitchen;
        private int _dish_kitchen_status;
        private int _is_chuancai;
        /// <summary>
        /// Batch_id and Active exist only in this goods class and default to 0.
        /// </summary>
        private int _batch_id;
        private int _active;
		/// <summary>
		/// Js_data is kept as an opaque string. The class does not parse or check it, and null is
		/// accepted.
		/// </summary>
		private string _js_data;
        
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        public int Goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        public decimal Goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }
        public int Kinds_id
        {
            get { return _kinds_id; }
            set { _kinds_id = value; }
        }
        public int Is_huacai
        {
            get { return _is_huacai; }
            set { _is_huacai = value; }
        }
        public int Is_delete
        {
            get { return _is_delete; }
            set { _is_delete = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public int Is_give
        {
            get { return _is_give; }
            set { _is_give = value; }
        }
        public int Event_id
        {
            get { return _event_id; }
            set { _event_id = value; }
        }
        public int Huacai_state
        {
            get { return _huacai_state; }
            set { _huacai_state = value; }
        }
        public int Window_id
        {
            get { return _window_id; }
            set { _window_id = value; }
        }
        public int Seat_id
        {
            get { return _seat_id; }
            set { _seat_id = value; }
        }
        public long Update_time
        {
            get { return _update_time; }
            set { _update_time = value; }
        }
        public int Retail_number
        {
            get { return _retail_number; }
            set { _retail_number = value; }
        }
        public decimal Retail_price
        {
            get { return _retail_price; }
            set { _retail_price = value; }
        }
        public int Is_passed
        {
            get { return _is_passed; }
            set { _is_passed = value; }
        }
        public DateTime PassedTime
        {
            get { return _passedtime; }
            set { _passedtime = value; }
        }
        public int Is_temp_change_price
        {
            get { return _is_temp_change_price; }
            set { _is_temp_change_price = value; }
        }
        public string Reminder_status
        {
            get { return _reminder_status; }
            set { _reminder_status = value; }
        }
        public int Update_number
        {
            get { return _update_number; }
            set { _update_number = value; }
        }
        public int Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
        public string Goods_type
        {
            get { return _goods_type; }
            set { _goods_type = value; }
        }
        public int Is_print_kitchen
        {
            get { return _is_print_kitchen; }
            set { _is_print_kitchen = value; }
        }
        public int Dish_kitchen_status
        {
            get { return _dish_kitchen_status; }
            set { _dish_kitchen_status = value; }
        }
        public int Is_chuancai
        {
            get { return _is_chuancai; }
            set { _is_chuancai = value; }
        }
        public int Batch_id
        {
            get { return _batch_id; }
            set { _batch_id = value; }
        }
        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        public string Js_data
        {
            get { return _js_data; }
            set { _js_data = value; }
        }
    }
}
