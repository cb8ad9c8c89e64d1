/*
 * Holds one order's values as bindable properties, each backed by a private field whose setter
 * stores the value and raises a change notification only when it differs from the current one.
 * Three setters also keep a derived companion in step: Created fills CreateTime, Check_time fills
 * CheckTime, and Check_type fills CheckName through Util.GetCheckTypeName. Each companion is
 * assigned before the source property's own notification, so a listener reacting to the source
 * already reads the updated companion. No property validates, clamps or cross-checks another;
 * totals, discounts and payment amounts are stored exactly as given.
 */
using System;

using LorveZo.WpfClient.Transport;
using LorveZo.Service.Core.Helpers;
using LorveZo.WpfClient.Business;

namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// Fields begin at their type defaults: 0 for int, long and decimal, null for string and
    /// DateTime.MinValue for DateTime. Because setters skip equal values, assigning a default to a
    /// new instance raises nothing; for example Id = 0 on a fresh object notifies no one, and
    /// Created = DateTime.MinValue leaves CreateTime null.
    /// </summary>
    public class OrderViewModel : BindableBase
    {
        #region 订单字段

        private int _id;

        public int Id
        {
            get { return _id; }
            set
            {
                // The inequality guard makes a repeated assignment of the same value a no-op, so
                // writing back an unchanged value sets off no further notification.
                if (_id != value)
                {
                    _id = value;
                    // Each notification names its property with a string literal; renaming a
                    // property without changing its literal leaves listeners that match by name
                    // waiting on the old name.
                    OnPropertyChanged("Id");
                }
            }
        }

        private int _server_id;

        /// <summary>
        /// Server_id and Member_id are plain ints with no lookup or range check; zero is both the
        /// default and an accepted value.
        /// </summary>
        public int Server_id
        {
            get { return _server_id; }
            set
            {
                if (_server_id != value)
                {
                    _server_id = value;
                    OnPropertyChanged("Server_id");
                }
            }
        }

        private int _member_id;

        public int Member_id
        {
            get { return _member_id; }
            set
            {
                if (_member_id != value)
                {
                    _member_id = value;
                    OnPropertyChanged("Member_id");
                }
            }
        }

        private int _rebate;

        /// <summary>
        /// Rebate is an int, unlike the decimal discount and price fields, so it cannot hold a
        /// fractional amount.
        /// </summary>
        public int Rebate
        {
            get { return _rebate; }
            set
            {
                if (_rebate != value)
                {
                    _rebate = value;
                    OnPropertyChanged("Rebate");
                }
            }
        }

        private string _coupon;

        public string Coupon
        {
            get { return _coupon; }
            set
            {
                // String != compares text, not references, so the same characters in a new string
                // instance count as unchanged; null differs from any non-null string.
                if (_coupon != value)
                {
                    _coupon = value;
                    OnPropertyChanged("Coupon");
                }
            }
        }

        /// <summary>
        /// _created starts at DateTime.MinValue while _creatTime starts null, so until the first
        /// real change the date and its text disagree.
        /// </summary>
        private DateTime _created;

        public DateTime Created
        {
            get { return _created; }
            set
            {
                // DateTime != compares ticks only and ignores Kind, so a Utc and a Local value
                // with equal ticks count as the same and CreateTime is not refreshed.
                if (_created != value)
                {
                    _created = value;
                    // CreateTime is written before Created is announced, so a handler for Created
                    // already sees the new text. The pattern keeps whole seconds only: two values
                    // differing just in milliseconds notify Created, yet CreateTime receives
                    // identical text and stays silent. The ':' comes from the current culture's
                    // time separator, and the current culture's calendar is used.
                    CreateTime = value.ToString("yyyy-MM-dd HH:mm:ss");
                    OnPropertyChanged("Created");
                }

            }
        }

        private string _creatTime;

        /// <summary>
        /// A direct write to CreateTime changes only the text; Created keeps its value, and the two
        /// stay apart until Created next changes.
        /// </summary>
        public string CreateTime
        {
            get
            {
                return _creatTime;
            }
            set
            {
                if (_creatTime != value)
                {
                    _creatTime = value;
                    OnPropertyChanged("CreateTime");
                }
            }
        }

        private DateTime _updated;

        /// <summary>
        /// Updated has no formatted text companion, unlike Created and Check_time.
        /// </summary>
        public DateTime Updated
        {
            get { return _updated; }
            set
            {
                if (_updated != value)
                {
                    _updated = value;
                    OnPropertyChanged("Updated");
                }
            }
        }

        private decimal _total_price;

        /// <summary>
        /// Decimal != ignores scale: with Total_price at 10.0, assigning 10.00 counts as equal, so
        /// the field keeps 10.0 and its default ToString still reads "10.0". The same holds for
        /// every decimal property in this class.
        /// </summary>
        public decimal Total_price
        {
            get { return _total_price; }
            set
            {
                if (_total_price != value)
                {
                    _total_price = value;
                    OnPropertyChanged("Total_price");
                }
            }
        }

        private decimal _discount;

        public decimal Discount
        {
            get { return _discount; }
            // Discount is a single stored amount and is not computed as the sum of the itemised
            // discount fields.
            set
            {
                if (_discount != value)
                {
                    _discount = value;
                    OnPropertyChanged("Discount");
                }
            }
        }

        private decimal _real_price;

        /// <summary>
        /// Real_price and Final_price are stored as given; no setter here derives them from
        /// Total_price or the discount fields.
        /// </summary>
        public decimal Real_price
        {
            get { return _real_price; }
            set
            {
                if (_real_price != value)
                {
                    _real_price = value;
                    OnPropertyChanged("Real_price");
                }
            }
        }

        private decimal _final_price;

        public decimal Final_price
        {
            get { return _final_price; }
            set
            {
                if (_final_price != value)
                {
                    _final_price = value;
                    OnPropertyChanged("Final_price");
                }
            }
        }

        private int _is_done;

        /// <summary>
        /// Is_done, like Is_cancel, Is_syn and Is_refund, is an int with no range check, so any
        /// integer is stored and notified as is.
        /// </summary>
        public int Is_done
        {
            get { return _is_done; }
            set
            {
                if (_is_done != value)
                {
                    _is_done = value;
                    OnPropertyChanged("Is_done");
                }
            }
        }

        private int _is_cancel;

        /// <summary>
        /// Is_cancel is kept independently of Is_done; nothing in this class ties the two together.
        /// </summary>
        public int Is_cancel
        {
            get { return _is_cancel; }
            set
            {
                if (_is_cancel != value)
                {
                    _is_cancel = value;
                    OnPropertyChanged("Is_cancel");
                }
            }
        }

        private DateTime _check_time;

        public DateTime Check_time
        {
            get { return _check_time; }
            set
            {
                // Same guard as Created: equal ticks with a different Kind, or DateTime.MinValue
                // on a fresh instance, leave CheckTime unchanged.
                if (_check_time != value)
                {
                    _check_time = value;
                    // CheckTime gets the same whole-second, culture-dependent text as CreateTime,
                    // written before Check_time is announced.
                    CheckTime = value.ToString("yyyy-MM-dd HH:mm:ss");
                    OnPropertyChanged("Check_time");
                }
            }
        }

        private string _checkTime;

        /// <summary>
        /// CheckTime stays null until Check_time changes to a value other than DateTime.MinValue;
        /// writing it directly does not touch Check_time.
        /// </summary>
        public string CheckTime
        {
            get
            {
                return _checkTime;
            }
            set
            {
                if(_checkTime!=value)
                {
                    _checkTime = value;
                    OnPropertyChanged("CheckTime");
                }
            }
        }

        private string _check_name;

        /// <summary>
        /// Check_name is unrelated to CheckName: it holds whatever is assigned, while CheckName is
        /// derived from Check_type, and setting either leaves the other alone.
        /// </summary>
        public string Check_name
        {
            get { return _check_name; }
            set
            {
                if (_check_name != value)
                {
                    _check_name = value;
                    OnPropertyChanged("Check_name");
                }
            }
        }

        private long _vcode;

        /// <summary>
        /// Vcode is a long, as are Sn, Main_order and Upload_time, so these hold values beyond the
        /// int range used by the id fields.
        /// </summary>
        public long Vcode
        {
            get { return _vcode; }
            set
            {
                if (_vcode != value)
                {
                    _vcode = value;
                    OnPropertyChanged("Vcode");
                }
            }
        }

        private int _is_syn;

        public int Is_syn
        {
            get { return _is_syn; }
            set
            {
                if (_is_syn != value)
                {
                    _is_syn = value;
                    OnPropertyChanged("Is_syn");
                }
            }
        }

        private decimal _cash_coupon;

        /// <summary>
        /// Cash_coupon is a decimal amount, separate from the string Coupon; setting one never
        /// changes the other.
        /// </summary>
        public decimal Cash_coupon
        {
            get { return _cash_coupon; }
            set
            {
                if (_cash_coupon != value)
                {
                    _cash_coupon = value;
                    OnPropertyChanged("Cash_coupon");
                }
            }
        }

        private decimal _member_discount;

        /// <summary>
        /// Member_discount through Other_discount are independent amounts; none of their setters
        /// adjusts Discount, Final_price or any other total, so each total changes only when its
        /// own property is set.
        /// </summary>
        public decimal Member_discount
        {
            get { return _member_discount; }
            set
            {
                if (_member_discount != value)
                {
                    _member_discount = value;
                    OnPropertyChanged("Member_discount");
                }
            }
        }

        private decimal _give_discount;

        public decimal Give_discount
        {
            get { return _give_discount; }
            set
            {
                if (_give_discount != value)
                {
                    _give_discount = value;
                    OnPropertyChanged("Give_discount");
                }
            }
        }

        private decimal _recharge_discount;

        public decimal Recharge_discount
        {
            get { return _recharge_discount; }
            set
            {
                if (_recharge_discount != value)
                {
                    _recharge_discount = value;
                    OnPropertyChanged("Recharge_discount");
                }
            }
        }

        private decimal _point_discount;

        public decimal Point_discount
        {
            get { return _point_discount; }
            set
            {
                if (_point_discount != value)
                {
                    _point_discount = value;
                    OnPropertyChanged("Point_discount");
                }
            }
        }

        private decimal _voucher_discount;

        public decimal Voucher_discount
        {
            get { return _voucher_discount; }
            set
            {
                if (_voucher_discount != value)
                {
                    _voucher_discount = value;
                    OnPropertyChanged("Voucher_discount");
                }
            }
        }

        private decimal _other_discount;

        public decimal Other_discount
        {
            get { return _other_discount; }
            set
            {
                if (_other_discount != value)
                {
                    _other_discount = value;
                    OnPropertyChanged("Other_discount");
                }
            }
        }

        private int _staff_id;

        /// <summary>
        /// Staff_id is separate from Cashier_id; both are ints and neither setter touches the
        /// other.
        /// </summary>
        public int Staff_id
        {
            get { return _staff_id; }
            set
            {
                if (_staff_id != value)
                {
                    _staff_id = value;
                    OnPropertyChanged("Staff_id");
                }
            }
        }

        private int _anti_action;

        public int Anti_action
        {
            get { return _anti_action; }
            set
            {
                if (_anti_action != value)
                {
                    _anti_action = value;
                    OnPropertyChanged("Anti_action");
                }
            }
        }

        private string _remark;

        /// <summary>
        /// Remark accepts any text, including null, with no length limit in this class.
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                if (_remark != value)
                {
                    _remark = value;
                    OnPropertyChanged("Remark");
                }
            }
        }

        private string _check_type;

        public string Check_type
        {
            get
            {
                return _check_type;
            }
            set
            {
                // The lookup runs only on an actual change, including a change to null, and is
                // passed the new value.
                if (_check_type != value)
                {
                    _check_type = value;
                    // CheckName is set before Check_type is announced; if the lookup returns text
                    // equal to the current CheckName, CheckName's own guard suppresses its
                    // notification while Check_type still notifies.
                    CheckName = Util.GetCheckTypeName(value);
                    OnPropertyChanged("Check_type");
                }
            }
        }

        private string _checkName;

        /// <summary>
        /// CheckName can be written directly, but the next change to Check_type overwrites it with
        /// the looked-up name.
        /// </summary>
        public string CheckName
        {
            get
            {
                return _checkName;
            }
            set
            {
                if (_checkName != value)
                {
                    _checkName = value;
                    OnPropertyChanged("CheckName");
                }
            }
        }

        private decimal _feature_discount;

        public decimal Feature_discount
        {
            get { return _feature_discount; }
            set
            {
                if (_feature_discount != value)
                {
                    _feature_discount = value;
                    OnPropertyChanged("Feature_discount");
                }
            }
        }

        private string _privilege_beans;

        /// <summary>
        /// Privilege_beans is held as text; nothing here parses or checks its contents.
        /// </summary>
        public string Privilege_beans
        {
            get { return _privilege_beans; }
            set
            {
                if (_privilege_beans != value)
                {
                    _privilege_beans = value;
                    OnPropertyChanged("Privilege_beans");
                }
            }
        }

        private long _sn;

        public long Sn
        {
            get { return _sn; }
            set
            {
                if (_sn != value)
                {
                    _sn = value;
                    OnPropertyChanged("Sn");
                }
            }
        }

        private long _main_order;

        public long Main_order
        {
            get { return _main_order; }
            set
            {
                if (_main_order != value)
                {
                    _main_order = value;
                    OnPropertyChanged("Main_order");
                }
            }
        }

        private int _is_refund;

        public int Is_refund
        {
            get { return _is_refund; }
            set
            {
                if (_is_refund != value)
                {
                    _is_refund = value;
                    OnPropertyChanged("Is_refund");
                }
            }
        }

        private int _persons;

        /// <summary>
        /// Persons is an int with no lower bound, so zero or a negative count is stored as given.
        /// </summary>
        public int Persons
        {
            get { return _persons; }
            set
            {
                if (_persons != value)
                {
                    _persons = value;
                    OnPropertyChanged("Persons");
                }
            }
        }

        private decimal _action_discount;

        public decimal Action_discount
        {
            get { return _action_discount; }
            set
            {
                if (_action_discount != value)
                {
                    _action_discount = value;
                    OnPropertyChanged("Action_discount");
                }
            }
        }

        private decimal _bank;

        /// <summary>
        /// Bank, Card, Cash and Invoice are separate amounts; no setter checks that they add up to
        /// Final_price or any other total.
        /// </summary>
        public decimal Bank
        {
            get { return _bank; }
            set
            {
                if (_bank != value)
                {
                    _bank = value;
                    OnPropertyChanged("Bank");
                }
            }
        }

        private decimal _card;

        public decimal Card
        {
            get { return _card; }
            set
            {
                if (_card != value)
                {
                    _card = value;
                    OnPropertyChanged("Card");
                }
            }
        }

        private decimal _cash;

        public decimal Cash
        {
            get { return _cash; }
            set
            {
                if (_cash != value)
                {
                    _cash = value;
                    OnPropertyChanged("Cash");
                }
            }
        }

        private decimal _invoice;

        public decimal Invoice
        {
            get { return _invoice; }
            set
            {
                if (_invoice != value)
                {
                    _invoice = value;
                    OnPropertyChanged("Invoice");
                }
            }
        }

        private long _upload_time;

        /// <summary>
        /// Upload_time is a long rather than a DateTime, so it gets no formatted text companion.
        /// </summary>
        public long Upload_time
        {
            get { return _upload_time; }
            set
            {
                if (_upload_time != value)
                {
                    _upload_time = value;
                    OnPropertyChanged("Upload_time");
                }
            }
        }

        private int _history_id;

        public int History_id
        {
            get { return _history_id; }
            set
            {
                if (_history_id != value)
                {
                    _history_id = value;
                    OnPropertyChanged("History_id");
                }
            }
        }

        private decimal _round_price;

        /// <summary>
        /// Round_price is stored as assigned; no rounding of Final_price or any other amount
        /// happens here.
        /// </summary>
        public decimal Round_price
        {
            get { return _round_price; }
            set
            {
                if (_round_price != value)
                {
                    _round_price = value;
                    OnPropertyChanged("Round_price");
                }
            }
        }

        private int _cashier_id;

        /// <summary>
        /// Cashier_id and CashierName are not linked: setting the id does not fill the name, and
        /// setting the name does not change the id.
        /// </summary>
        public int Cashier_id
        {
            get { return _cashier_id; }
            set
            {
                if (_cashier_id != value)
                {
                    _cashier_id = value;
                    OnPropertyChanged("Cashier_id");
                }
            }
        }

        private int _exchange_id;

        public int Exchange_id
        {
            get { return _exchange_id; }
            set
            {
                if (_exchange_id != value)
                {
                    _exchange_id = value;
                    OnPropertyChanged("Exchange_id");
                }
            }
        }

        private int _spec_type;

        /// <summary>
        /// Spec_type is an int with no fixed set of values in this class; any integer is accepted.
        /// </summary>
        public int Spec_type
        {
            get { return _spec_type; }
            set
            {
                if (_spec_type != value)
                {
                    _spec_type = value;
                    OnPropertyChanged("Spec_type");
                }
            }
        }

        private string _order_type;

        /// <summary>
        /// Order_type, Order_from and Mark are free strings compared by text; no list of allowed
        /// values is enforced here.
        /// </summary>
        public string Order_type
        {
            get { return _order_type; }
            set
            {
                if (_order_type != value)
                {
                    _order_type = value;
                    OnPropertyChanged("Order_type");
                }
            }
        }

        private string _mark;

        public string Mark
        {
            get { return _mark; }
            set
            {
                if (_mark != value)
                {
                    _mark = value;
                    OnPropertyChanged("Mark");
                }
            }
        }

        private int _reservation_id;

        public int Reservation_id
        {
            get { return _reservation_id; }
            set
            {
                if (_reservation_id != value)
                {
                    _reservation_id = value;
                    OnPropertyChanged("Reservation_id");
                }
            }
        }

        private int _order_lock;

        /// <summary>
        /// Order_lock and Order_audit are ints stored without interpretation; this class adds no
        /// behavior tied to their values.
        /// </summary>
        public int Order_lock
        {
            get { return _order_lock; }
            set
            {
                if (_order_lock != value)
                {
                    _order_lock = value;
                    OnPropertyChanged("Order_lock");
                }
            }
        }

        private int _custom_pay_id;

        public int Custom_pay_id
        {
            get { return _custom_pay_id; }
            set
            {
                if (_custom_pay_id != value)
                {
                    _custom_pay_id = value;
                    OnPropertyChanged("Custom_pay_id");
                }
            }
        }

        private int _server_change_times;

        /// <summary>
        /// Server_change_times is stored as given; the class never increments it, so any count
        /// comes from the caller.
        /// </summary>
        public int Server_change_times
        {
            get { return _server_change_times; }
            set
            {
                if (_server_change_times != value)
                {
                    _server_change_times = value;
                    OnPropertyChanged("Server_change_times");
                }
            }
        }

        private int _auto_fix;

        public int Auto_fix
        {
            get { return _auto_fix; }
            set
            {
                if (_auto_fix != value)
                {
                    _auto_fix = value;
                    OnPropertyChanged("Auto_fix");
                }
            }
        }

        private string _order_from;

        public string Order_from
        {
            get { return _order_from; }
            set
            {
                if (_order_from != value)
                {
                    _order_from = value;
                    OnPropertyChanged("Order_from");
                }
            }
        }

        private string _search_member_keyword;

        /// <summary>
        /// Search_member_keyword is kept as a plain string on the order; no search runs when it
        /// changes.
        /// </summary>
        public string Search_member_keyword
        {
            get { return _search_member_keyword; }
            set
            {
                if (_search_member_keyword != value)
                {
                    _search_member_keyword = value;
                    OnPropertyChanged("Search_member_keyword");
                }
            }
        }

        private decimal _fuck_price;

        public decimal Fuck_price
        {
            get { return _fuck_price; }
            set
            {
                if (_fuck_price != value)
                {
                    _fuck_price = value;
                    OnPropertyChanged("Fuck_price");
                }
            }
        }

        private decimal _pre_price;

        /// <summary>
        /// Pre_price is a stored decimal; nothing here copies another price into it.
        /// </summary>
        public decimal Pre_price
        {
            get { return _pre_price; }
            set
            {
                if (_pre_price != value)
                {
                    _pre_price = value;
                    OnPropertyChanged("Pre_price");
                }
            }
        }

        private int _queue_item_id;

        public int Queue_item_id
        {
            get { return _queue_item_id; }
            set
            {
                if (_queue_item_id != value)
                {
                    _queue_item_id = value;
                    OnPropertyChanged("Queue_item_id");
                }
            }
        }

        private decimal _change_price;

        /// <summary>
        /// Change_price, Receivable_price and Service_charge are not computed from the payment or
        /// price fields; each holds only what was last assigned.
        /// </summary>
        public decimal Change_price
        {
            get { return _change_price; }
            set
            {
                if (_change_price != value)
                {
                    _change_price = value;
                    OnPropertyChanged("Change_price");
                }
            }
        }

        private decimal _receivable_price;

        public decimal Receivable_price
        {
            get { return _receivable_price; }
            set
            {
                if (_receivable_price != value)
                {
                    _receivable_price = value;
                    OnPropertyChanged("Receivable_price");
                }
            }
        }

        private decimal _service_charge;

        public decimal Service_charge
        {
            get { return _service_charge; }
            set
            {
                if (_service_charge != value)
                {
                    _service_charge = value;
                    OnPropertyChanged("Service_charge");
                }
            }
        }

        private int _order_audit;

        public int Order_audit
        {
            get { return _order_audit; }
            set
            {
                if (_order_audit != value)
                {
                    _order_audit = value;
                    OnPropertyChanged("Order_audit");
                }
            }
        }

        private int _activity_recharge_id;

        /// <summary>
        /// Activity_recharge_id, like Reservation_id, Exchange_id and Queue_item_id, is a plain
        /// int; zero is both the default and a value the setter accepts without any lookup.
        /// </summary>
        public int Activity_recharge_id
        {
            get { return _activity_recharge_id; }
            set
            {
                if (_activity_recharge_id != value)
                {
                    _activity_recharge_id = value;
                    OnPropertyChanged("Activity_recharge_id");
                }
            }
        }

        private int _use_point;

        /// <summary>
        /// Use_point and Use_point_num are two separate ints; neither setter updates the other or
        /// Point_discount.
        /// </summary>
        public int Use_point
        {
            get { return _use_point; }
            set
            {
                if (_use_point != value)
                {
                    _use_point = value;
                    OnPropertyChanged("Use_point");
                }
            }

        }

        private int _use_point_num;


        public int Use_point_num
        {
            get { return _use_point_num; }
            set
            {
                if (_use_point_num != value)
                {
                    _use_point_num = value;
                    OnPropertyChanged("Use_point_num");
                }
            }
        }

        private string _cashierName;

        public string CashierName
        {
            get
            {
                return _cashierName;
            }
            set
            {
                if (_cashierName != value)
                {
                    _cashierName = value;
                    OnPropertyChanged("CashierName");
                }
            }
        }

        private decimal _Balance;
        /// <summary>
        /// Balance uses the same guard as the other decimals, so a value equal apart from scale,
        /// such as 5.0 after 5.00, raises no Balance notification.
        /// </summary>
        public decimal Balance
        {
            get { return _Balance; }
            set
            {
                if (_Balance != value)
                {
                    _Balance = value;
                    OnPropertyChanged("Balance");
                }
            }

        }
        #endregion
    }
}
