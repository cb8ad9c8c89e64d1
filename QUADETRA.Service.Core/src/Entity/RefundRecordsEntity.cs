/*
 * Records one refund as twenty pass-through properties with private backing fields and no logic.
 * Money and Refund_proportion are stored separately, and neither is derived from the other. The
 * string fields Payment_type, Processing_type, Operation_type and Order_type accept any text.
 */
namespace LorveZo.Service.Core.Entity
{
    public class RefundRecordsEntity
    {
        private int _id;
        private int _user_id;
        private string _platform;
        private int _platform_id;
        private string _payment_type;
        /// <summary>
        /// Money is decimal and starts at 0m; this class neither compares it with another amount
        /// nor requires it to be non-negative.
        /// </summary>
        private decimal _money;
        /// <summary>
        /// Cancel_person_id and Refund_person_id are separate ints, and no rule here forbids or
        /// requires the same id in both.
        /// </summary>
        private int _cancel_person_id;
        private int _refund_person_id;
        private int _active;
        /// <summary>
        /// The four Account_ strings are stored verbatim with no format check; for example,
        /// Account_mobile is not validated as a phone number.
        /// </summary>
        private string _account_number;
        private string _account_name;
        private string _account_mobile;
        private string _account_mark;
        private string _refund_reason;
        /// <summary>
        /// Processing_type, Operation_type and Order_type share names with fields of
        /// RefundSettingEntity, but nothing here looks up or copies a setting.
        /// </summary>
        private string _processing_type;
        /// <summary>
        /// Refund_proportion is decimal with no range check; a value such as 0.8 is stored as
        /// given, and a product such as 0.8 × 100 = 80 is never formed into Money here.
        /// </summary>
        private decimal _refund_proportion;
        private string _operation_type;
        private string _order_type;
        /// <summary>
        /// Created and Updated are plain ints set by the caller; neither setter stamps the current
        /// time.
        /// </summary>
        private int _created;
        private int _updated;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public string Platform
        {
            set { _platform = value; }
            get { return _platform; }
        }
        public int Platform_id
        {
            set { _platform_id = value; }
            get { return _platform_id; }
        }
        public string Payment_type
        {
            set { _payment_type = value; }
            get { return _payment_type; }
        }
        public decimal Money
        {
            set { _money = value; }
            get { return _money; }
        }
        public int Cancel_person_id
        {
            set { _cancel_person_id = value; }
            get { return _cancel_person_id; }
        }
        public int Refund_person_id
        {
            set { _refund_person_id = value; }
            get { return _refund_person_id; }
        }
        public int Active
        {
            set { _active = value; }
            get { return _active; }
        }
        public string Account_number
        {
            set { _account_number = value; }
            get { return _account_number; }
        }
        public string Account_name
        {
            set { _account_name = value; }
            get { return _account_name; }
        }
        public string Account_mobile
        {
            set { _account_mobile = value; }
            get { return _account_mobile; }
        }
        public string Account_mark
        {
            set { _account_mark = value; }
            get { return _account_mark; }
        }
        public string Refund_reason
        {
            set { _refund_reason = value; }
            get { return _refund_reason; }
        }
        public string Processing_type
        {
            set { _processing_type = value; }
            get { return _processing_type; }
        }
        public decimal Refund_proportion
        {
            set { _refund_proportion = value; }
            get { return _refund_proportion; }
        }
        public string Operation_type
        {
            set { _operation_type = value; }
            get { return _operation_type; }
        }
        public string Order_type
        {
            set { _order_type = value; }
            get { return _order_type; }
        }
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
        public int Updated
        {
            set { _updated = value; }
            get { return _updated; }
        }
    }
}
