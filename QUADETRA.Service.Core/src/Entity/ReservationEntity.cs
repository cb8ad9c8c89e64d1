/*
 * Represents one reservation as thirty-one pass-through properties, each over its own private
 * field, with no validation or derived values. The System import supplies DateTime for Ontime,
 * Created and Cancel_time. Related values are spread across several fields: Earnest, Is_pay,
 * Pay_type and Refund_money, and also Seat_id and Seat_name. Nothing here keeps them consistent.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class ReservationEntity
    {
        private int _id;
        private int _server_id;
        private string _name;
        private string _mobile;
        /// <summary>
        /// Ontime and Created are DateTime values; an unset one reads as DateTime.MinValue, and no
        /// order between them is checked.
        /// </summary>
        private DateTime _ontime;
        private DateTime _created;
        /// <summary>
        /// Expired is an int, not a DateTime like Ontime, so comparing the two needs a conversion
        /// that this class does not perform.
        /// </summary>
        private int _expired;
        /// <summary>
        /// Earnest is a string here, unlike the decimal Earnest of QueueWebEntity and
        /// QueueSettingEntity, so a value such as "50.00" stays text and must be parsed before any
        /// arithmetic.
        /// </summary>
        private string _earnest;
        private int _is_pay;
        private int _active;
        private string _error_code;
        private int _user_id;
        private int _number;
        /// <summary>
        /// Pre_lock_time is a plain int; this class neither takes nor times any lock.
        /// </summary>
        private int _pre_lock_time;
        /// <summary>
        /// Seat_id is a single int, while ReservationSeatEntity links reservations to seats one row
        /// each; this class does not read those rows.
        /// </summary>
        private int _seat_id;
        private string _from;
        private int _order_id;
        private string _mark;
        private int _is_syn;
        private string _cancel_reason;
        /// <summary>
        /// Refund_money is decimal, starts at 0m, and is not computed here from Earnest or any
        /// refund setting.
        /// </summary>
        private decimal _refund_money;
        private int _roomtype;
        private int _is_print;
        private string _pay_type;
        private string _use;
        /// <summary>
        /// Cancel_time is independent of Cancel_reason; setting one does not set the other.
        /// </summary>
        private DateTime _cancel_time;
        /// <summary>
        /// Operator is a string, while Cashier_id and Staff_id are ints, and nothing here links the
        /// string form to either id.
        /// </summary>
        private string _operator;
        private int _member_id;
        private int _cashier_id;
        private int _staff_id;
        /// <summary>
        /// Seat_name is stored alongside Seat_id and is not looked up from it, so the two can
        /// disagree.
        /// </summary>
        private string _seat_name;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Server_id
        {
            set { _server_id = value; }
            get { return _server_id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public DateTime Ontime
        {
            set { _ontime = value; }
            get { return _ontime; }
        }
        public DateTime Created
        {
            set { _created = value; }
            get { return _created; }
        }
        public int Expired
        {
            set { _expired = value; }
            get { return _expired; }
        }
        public string Earnest
        {
            set { _earnest = value; }
            get { return _earnest; }
        }
        public int Is_pay
        {
            set { _is_pay = value; }
            get { return _is_pay; }
        }
        public int Active
        {
            set { _active = value; }
            get { return _active; }
        }
        public string Error_code
        {
            set { _error_code = value; }
            get { return _error_code; }
        }
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public int Number
        {
            set { _number = value; }
            get { return _number; }
        }
        public int Pre_lock_time
        {
            set { _pre_lock_time = value; }
            get { return _pre_lock_time; }
        }
        public int Seat_id
        {
            set { _seat_id = value; }
            get { return _seat_id; }
        }
        public string From
        {
            set { _from = value; }
            get { return _from; }
        }
        public int Order_id
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
        public string Mark
        {
            set { _mark = value; }
            get { return _mark; }
        }
        public int Is_syn
        {
            set { _is_syn = value; }
            get { return _is_syn; }
        }
        public string Cancel_reason
        {
            set { _cancel_reason = value; }
            get { return _cancel_reason; }
        }
        public decimal Refund_money
        {
            set { _refund_money = value; }
            get { return _refund_money; }
        }
        public int Roomtype
        {
            set { _roomtype = value; }
            get { return _roomtype; }
        }
        public int Is_print
        {
            set { _is_print = value; }
            get { return _is_print; }
        }
        public string Pay_type
        {
            set { _pay_type = value; }
            get { return _pay_type; }
        }
        public string Use
        {
            set { _use = value; }
            get { return _use; }
        }
        public DateTime Cancel_time
        {
            set { _cancel_time = value; }
            get { return _cancel_time; }
        }
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        public int Member_id
        {
            set { _member_id = value; }
            get { return _member_id; }
        }
        public int Cashier_id
        {
            set { _cashier_id = value; }
            get { return _cashier_id; }
        }
        public int Staff_id
        {
            set { _staff_id = value; }
            get { return _staff_id; }
        }
        public string Seat_name
        {
            set { _seat_name = value; }
            get { return _seat_name; }
        }
    }
}
