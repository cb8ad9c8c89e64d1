/*
 * Carries one ordered goods line as a mutable bag of values. Every public property reads and
 * writes only its own private backing field, so no property depends on another and setters can run
 * in any order. No setter validates, clamps or converts anything, so negative quantities, null
 * strings and flag codes outside 0 or 1 are kept exactly as given. Id carries the DataAnnotations
 * Key attribute, which marks it as the identity for any mapper that reads that attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 订单商品

    /// </summary>
    public class OrderGoodsEntity
    {
        /// <summary>
        /// Each backing field starts at the CLR default: 0 for the int, long and decimal fields,
        /// and null for the strings and for the nullable int and DateTime fields.
        /// </summary>
        private int _id;
        private int _order_id;
        private int _goods_id;
        /// <summary>
        /// The quantity is decimal, not int, so fractional amounts such as 0.5 or 1.25 are stored
        /// exactly without rounding.
        /// </summary>
        private decimal _goods_num;
        private decimal _price;
        private int _kinds_id;
        private int _is_huacai;
        private int _is_delete;
        private string _remark;
        private int _is_give;
        private int _event_id;
        private int _huacai_state;
        /// <summary>
        /// Window_id and Retail_number are int?, so an unset value stays null and can be told apart
        /// from an explicit 0.
        /// </summary>
        private int? _window_id;
        private int _seat_id;
        /// <summary>
        /// Int64 is the same type as the long that Update_time exposes, so the getter returns it
        /// with no conversion.
        /// </summary>
        private Int64 _update_time;
        private int? _retail_number;
        /// <summary>
        /// This explicit 0, like the one on _is_passed, matches the default the field would get
        /// anyway, so a fresh instance reads 0 either way.
        /// </summary>
        private decimal _retail_price=0;
        private int _is_passed=0;
        /// <summary>
        /// PassedTime stays null until it is assigned. Nothing here ties it to Is_passed, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private DateTime? _passedtime;
        /// <summary>
        /// Unlike the other flag fields this one is nullable, so an unset value reads null instead
        /// of 0.
        /// </summary>
        private int? _is_temp_change_price;
        /// <summary>
        /// Reminder_status is free text and is not linked to the int _reminder_times, so changing
        /// one never updates the other.
        /// </summary>
        private string _reminder_status;
        private int _update_number;
        private int _weight;
        /// <summary>
        /// Goods_type is free text, and this class checks it against no set of allowed values.
        /// </summary>
        private string _goods_type;
        private int _is_print_kitchen;
        private int _dish_kitchen_status;
        private int _is_chuancai;
        private int _reminder_times;
        private string _operate_from;
        private int _operate_staff_id;
        private int _operate_user_id;
        private string _operate_remark;//操作备注
        /// <summary>
        /// The empty constructor lets callers create the object first and fill properties
        /// afterwards. It sets nothing beyond the field initialisers.
        /// </summary>
        public OrderGoodsEntity()
		{
		}
        /// <summary>
        /// Key only annotates Id and does not change how its getter or setter behave.
        /// </summary>
        [Key]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public int Order_id
        {
            get
            {
                return _order_id;
            }
            set
            {
                _order_id = value;
            }
        }

        public int Goods_id
        {
            get
            {
                return _goods_id;
            }
            set
            {
                _goods_id = value;
            }
        }

        /// <summary>
        /// There is no lower bound, so zero or negative quantities pass straight through the
        /// setter.
        /// </summary>
        public decimal Goods_num
        {
            get
            {
                return _goods_num;
            }
            set
            {
                _goods_num = value;
            }
        }

        /// <summary>
        /// Price and Goods_num are stored separately and no line total is computed here. A caller
        /// that needs one multiplies them, for example 2.5 × 12.00 = 30.00.
        /// </summary>
        public decimal Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }

        public int Kinds_id
        {
            get
            {
                return _kinds_id;
            }
            set
            {
                _kinds_id = value;
            }
        }

        /// <summary>
        /// Is_huacai and the other Is_ properties are plain ints, so any integer is accepted, not
        /// only 0 and 1, and a new instance reads 0.
        /// </summary>
        public int Is_huacai
        {
            get
            {
                return _is_huacai;
            }
            set
            {
                _is_huacai = value;
            }
        }

        /// <summary>
        /// Setting Is_delete only changes the field. Any filtering or removal based on it is left
        /// to the code that reads the value.
        /// </summary>
        public int Is_delete
        {
            get
            {
                return _is_delete;
            }
            set
            {
                _is_delete = value;
            }
        }

        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
            }
        }

        public int Is_give
        {
            get
            {
                return _is_give;
            }
            set
            {
                _is_give = value;
            }
        }

        public int Event_id
        {
            get
            {
                return _event_id;
            }
            set
            {
                _event_id = value;
            }
        }

        public int Huacai_state
        {
            get
            {
                return _huacai_state;
            }
            set
            {
                _huacai_state = value;
            }
        }

        public int? Window_id
        {
            get
            {
                return _window_id;
            }
            set
            {
                _window_id = value;
            }
        }

        public int Seat_id
        {
            get
            {
                return _seat_id;
            }
            set
            {
                _seat_id = value;
            }
        }

        /// <summary>
        /// The getter returns the long unchanged, and this class fixes no unit for it.
        /// </summary>
        public long Update_time
        {
            get
            {
                return _update_time;
            }
            set
            {
                _update_time = value;
            }
        }

        public int? Retail_number
        {
            get
            {
                return _retail_number;
            }
            set
            {
                _retail_number = value;
            }
        }

        /// <summary>
        /// Retail_price starts at 0 and is independent of Price and Member_price, so changing one
        /// of the three leaves the others as they were.
        /// </summary>
        public decimal Retail_price
        {
            get
            {
                return _retail_price;
            }
            set
            {
                _retail_price= value;
            }
        }

        public int Is_passed
        {
            get
            {
                return _is_passed;
            }
            set
            {
                _is_passed = value;
            }
        }

        public DateTime? PassedTime
        {
            get
            {
                return _passedtime;
            }
            set
            {
                _passedtime = value;
            }
        }

        public int? Is_temp_change_price
        {
            get
            {
                return _is_temp_change_price;
            }
            set
            {
                _is_temp_change_price= value;
            }
        }

        public string Reminder_status
        {
            get
            {
                return _reminder_status;
            }
            set
            {
                _reminder_status= value;
            }
        }

        /// <summary>
        /// Update_number is a plain int that nothing here increments, so any counting happens in
        /// the caller.
        /// </summary>
        public int Update_number
        {
            get
            {
                return _update_number;
            }
            set
            {
                _update_number= value;
            }
        }

        /// <summary>
        /// Weight is an int, so it cannot hold a fractional weight even though Goods_num is
        /// decimal.
        /// </summary>
        public int Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight= value;
            }
        }

        public string Goods_type
        {
            get
            {
                return _goods_type;
            }
            set
            {
                _goods_type= value;
            }
        }

        public int Is_print_kitchen
        {
            get
            {
                return _is_print_kitchen;
            }
            set
            {
                _is_print_kitchen= value;
            }
        }

        public int Dish_kitchen_status
        {
            get
            {
                return _dish_kitchen_status;
            }
            set
            {
                _dish_kitchen_status = value;
            }
        }

        public int Is_chuancai
        {
            get
            {
                return _is_chuancai;
            }
            set
            {
                _is_chuancai = value;
            }
        }

        public int Reminder_times
        {
            get
            {
                return _reminder_times;
            }
            set
            {
                _reminder_times = value;
            }
        }

        /// <summary>
        /// Operate_from, Operate_staff_id, Operate_user_id and Operate_remark are set
        /// independently, and none is filled in from the others.
        /// </summary>
        public string Operate_from
        {
            get
            {
                return _operate_from;
            }
            set
            {
                _operate_from = value;
            }
        }

        public int Operate_staff_id
        {
            get
            {
                return _operate_staff_id;
            }
            set
            {
                _operate_staff_id = value;
            }
        }

        public int Operate_user_id
        {
            get
            {
                return _operate_user_id;
            }
            set
            {
                _operate_user_id = value;
            }
        }
        /// <summary>
        /// 操作备注

        /// </summary>
        public string Operate_remark
        {
            get
            {
                return _operate_remark;
            }
            set
            {
                _operate_remark = value;
            }
        }

        /// <summary>
        /// Unlike the other fields, this one is declared after the properties and has no underscore
        /// prefix. It still starts at 0 and is reached only through Member_price.
        /// </summary>
        private decimal member_price;//会员价
        public decimal Member_price
        {
            get { return member_price; }
            set { member_price = value; }
        }
    }
}
