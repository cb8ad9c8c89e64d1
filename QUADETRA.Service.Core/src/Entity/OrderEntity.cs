/*
 * Models one order as a mutable property bag. Each private field sits behind a public property
 * that returns it and stores assignments unchanged, with no validation, computed values or rules
 * across fields. Compared with OrderBackEntity, it uses numeric identifiers (Member_id int?,
 * Staff_id int, and Vcode, Sn and Main_order as long). It uses nullable types for Real_price,
 * Check_time, Cash_coupon, Give_discount, Queue_item_id and the change, receivable and
 * service-charge amounts. It also adds Give_discount, Recharge_discount, Point_discount,
 * Order_audit, Activity_recharge_id, Use_point and Use_point_num, which have no counterpart in
 * OrderBackEntity.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class OrderEntity
    {
		private int _id;
		private int _server_id;
		/// <summary>
		/// Member_id is nullable, so null is distinct from 0. Readers must check HasValue before
		/// using .Value, or an InvalidOperationException is thrown.
		/// </summary>
		private int? _member_id;
		private int _rebate;
		private string _coupon;
		private DateTime _created;
		private DateTime _updated;
		private decimal _total_price;
		private decimal _discount;
		/// <summary>
		/// Real_price is nullable, so arithmetic with it lifts to null. For example, Total_price
		/// 100m minus a null Real_price gives null, not 100m.
		/// </summary>
		private decimal? _real_price;
		/// <summary>
		/// Final_price is non-nullable and is not derived from the discount fields. It holds
		/// whatever was assigned, 0m by default.
		/// </summary>
		private decimal _final_price;
		private int _is_done;
		private int _is_cancel;
		/// <summary>
		/// Check_time is nullable here. Converting it to OrderBackEntity's non-nullable DateTime
		/// with GetValueOrDefault turns null into DateTime.MinValue.
		/// </summary>
		private DateTime? _check_time;
		private string _check_name;
		/// <summary>
		/// Vcode is a long. Filling it from OrderBackEntity's string needs parsing: "12" becomes
		/// 12, while a non-numeric string makes long.Parse throw FormatException.
		/// </summary>
		private long _vcode;
		private int _is_syn;
		/// <summary>
		/// Cash_coupon and Give_discount are nullable, while the other discount amounts default to
		/// 0m.
		/// </summary>
		private decimal? _cash_coupon;
		/// <summary>
		/// The individual discount amounts below are stored separately. The class does not add them
		/// up into Discount or check them against it.
		/// </summary>
		private decimal _member_discount;
		private decimal? _give_discount;
		private decimal _recharge_discount;
		private decimal _point_discount;
		private decimal _voucher_discount;
		private decimal _other_discount;
		/// <summary>
		/// Staff_id is an int here but a string in OrderBackEntity.
		/// </summary>
		private int _staff_id;
		private int _anti_action;
		private string _remark;
		private string _check_type;
		private decimal _feature_discount;
		private string _privilege_beans;
		/// <summary>
		/// Sn and Main_order are longs here but strings in OrderBackEntity.
		/// </summary>
		private long _sn;
		private long _main_order;
		private int _is_refund;
		private int _persons;
		private decimal _action_discount;
		/// <summary>
		/// Bank, Card, Cash and Invoice are separate payment amounts with no stored total.
		/// </summary>
		private decimal _bank;
		private decimal _card;
		private decimal _cash;
		private decimal _invoice;
		/// <summary>
		/// Upload_time is a long. Its unit is not set by this class.
		/// </summary>
		private long _upload_time;
		private int _history_id;
		private decimal _round_price;
		private int _cashier_id;
		private int _exchange_id;
		private int _spec_type;
		private string _order_type;
		private string _mark;
		private int _reservation_id;
		private int _order_lock;
		private int _custom_pay_id;
		private int _server_change_times;
		private int _auto_fix;
		private string _order_from;
		private string _search_member_keyword;
		private decimal _fuck_price;
		private decimal _pre_price;
		/// <summary>
		/// Queue_item_id is nullable, so a missing queue item (null) can be told apart from id 0.
		/// </summary>
		private int? _queue_item_id;
		/// <summary>
		/// These three amounts are nullable, and a sum that includes a null is null. For example,
		/// Receivable_price 50m plus a null Service_charge gives null, so use GetValueOrDefault()
		/// (0m) when a number is needed.
		/// </summary>
		private decimal? _change_price;
		private decimal? _receivable_price;
		private decimal? _service_charge;
		/// <summary>
		/// Order_audit, Activity_recharge_id, Use_point and Use_point_num exist only in this order
		/// class. As ints, they default to 0.
		/// </summary>
		private int _order_audit;
		private int _activity_recharge_id;
		/// <summary>
		/// Use_point and Use_point_num are independent ints. The class does not tie them to
		/// Point_discount.
		/// </summary>
		private int _use_point;
		private int _use_point_num;
        /// <summary>
        /// The properties below only read and write their backing fields. An assignment takes
        /// effect immediately, with no checks and no side effects on other properties.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        public int? Member_id
        {
            get { return _member_id; }
            set { _member_id = value; }
        }
        public int Rebate
        {
            get { return _rebate; }
            set { _rebate = value; }
        }
        public string Coupon
        {
            get { return _coupon; }
            set { _coupon = value; }
        }
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }
        public DateTime Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        public decimal Total_price
        {
            get { return _total_price; }
            set { _total_price = value; }
        }
        public decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }
        public decimal? Real_price
        {
            get { return _real_price; }
            set { _real_price = value; }
        }
        public decimal Final_price
        {
            get { return _final_price; }
            set { _final_price = value; }
        }
        public int Is_done
        {
            get { return _is_done; }
            set { _is_done = value; }
        }
        public int Is_cancel
        {
            get { return _is_cancel; }
            set { _is_cancel = value; }
        }
        public DateTime? Check_time
        {
            get { return _check_time; }
            set { _check_time = value; }
        }
        public string Check_name
        {
            get { return _check_name; }
            set { _check_name = value; }
        }
        public long Vcode
        {
            get { return _vcode; }
            set { _vcode = value; }
        }
        public int Is_syn
        {
            get { return _is_syn; }
            set { _is_syn = value; }
        }
        public decimal? Cash_coupon
        {
            get { return _cash_coupon; }
            set { _cash_coupon = value; }
        }
        public decimal Member_discount
        {
            get { return _member_discount; }
            set { _member_discount = value; }
        }
        public decimal? Give_discount
        {
            get { return _give_discount; }
            set { _give_discount = value; }
        }
        public decimal Recharge_discount
        {
            get { return _recharge_discount; }
            set { _recharge_discount = value; }
        }
        public decimal Point_discount
        {
            get { return _point_discount; }
            set { _point_discount = value; }
        }
        public decimal Voucher_discount
        {
            get { return _voucher_discount; }
            set { _voucher_discount = value; }
        }
        public decimal Other_discount
        {
            get { return _other_discount; }
            set { _other_discount = value; }
        }
        public int Staff_id
        {
            get { return _staff_id; }
            set { _staff_id = value; }
        }
        public int Anti_action
        {
            get { return _anti_action; }
            set { _anti_action = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string Check_type
        {
            get { return _check_type; }
            set { _check_type = value; }
        }
        public decimal Feature_discount
        {
            get { return _feature_discount; }
            set { _feature_discount = value; }
        }
        public string Privilege_beans
        {
            get { return _privilege_beans; }
            set { _privilege_beans = value; }
        }
        public long Sn
        {
            get { return _sn; }
            set { _sn = value; }
        }
        public long Main_order
        {
            get { return _main_order; }
            set { _main_order = value; }
        }
        public int Is_refund
        {
            get { return _is_refund; }
            set { _is_refund = value; }
        }
        public int Persons
        {
            get { return _persons; }
            set { _persons = value; }
        }
        public decimal Action_discount
        {
            get { return _action_discount; }
            set { _action_discount = value; }
        }
        public decimal Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }
        public decimal Card
        {
            get { return _card; }
            set { _card = value; }
        }
        public decimal Cash
        {
            get { return _cash; }
            set { _cash = value; }
        }
        public decimal Invoice
        {
            get { return _invoice; }
            set { _invoice = value; }
        }
        public long Upload_time
        {
            get { return _upload_time; }
            set { _upload_time = value; }
        }
        public int History_id
        {
            get { return _history_id; }
            set { _history_id = value; }
        }
        public decimal Round_price
        {
            get { return _round_price; }
            set { _round_price = value; }
        }
        public int Cashier_id
        {
            get { return _cashier_id; }
            set { _cashier_id = value; }
        }
        public int Exchange_id
        {
            get { return _exchange_id; }
            set { _exchange_id = value; }
        }
        public int Spec_type
        {
            get { return _spec_type; }
            set { _spec_type = value; }
        }
        public string Order_type
        {
            get { return _order_type; }
            set { _order_type = value; }
        }
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        public int Reservation_id
        {
            get { return _reservation_id; }
            set { _reservation_id = value; }
        }
        public int Order_lock
        {
            get { return _order_lock; }
            set { _order_lock = value; }
        }
        public int Custom_pay_id
        {
            get { return _custom_pay_id; }
            set { _custom_pay_id = value; }
        }
        public int Server_change_times
        {
            get { return _server_change_times; }
            set { _server_change_times = value; }
        }
        public int Auto_fix
        {
            get { return _auto_fix; }
            set { _auto_fix = value; }
        }
        public string Order_from
        {
            get { return _order_from; }
            set { _order_from = value; }
        }
        public string Search_member_keyword
        {
            get { return _search_member_keyword; }
            set { _search_member_keyword = value; }
        }
        public decimal Fuck_price
        {
            get { return _fuck_price; }
            set { _fuck_price = value; }
        }
        public decimal Pre_price
        {
            get { return _pre_price; }
            set { _pre_price = value; }
        }
        public int? Queue_item_id
        {
            get { return _queue_item_id; }
            set { _queue_item_id = value; }
        }
        public decimal? Change_price
        {
            get { return _change_price; }
            set { _change_price = value; }
        }
        public decimal? Receivable_price
        {
            get { return _receivable_price; }
            set { _receivable_price = value; }
        }
        public decimal? Service_charge
        {
            get { return _service_charge; }
            set { _service_charge = value; }
        }
        public int Order_audit
        {
            get { return _order_audit; }
            set { _order_audit = value; }
        }
        public int Activity_recharge_id
        {
            get { return _activity_recharge_id; }
            set { _activity_recharge_id = value; }
        }
        public int Use_point
        {
            get { return _use_point; }
            set { _use_point = value; }
        }
        public int Use_point_num
        {
            get { return _use_point_num; }
            set { _use_point_num = value; }
        }
    }
}
