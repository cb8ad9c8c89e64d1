/*
 * Holds one refund rule keyed by operation, order and processing type strings, with a Refund_type
 * string and a decimal Value. Each property passes straight to its field. The class does not apply
 * the rule or check that the key combination is unique.
 */
namespace LorveZo.Service.Core.Entity
{
    public class RefundSettingEntity
    {
        private int _id;
        private string _operation_type;
        private string _order_type;
        private string _processing_type;
        private string _refund_type;
        private decimal _value;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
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
        public string Processing_type
        {
            set { _processing_type = value; }
            get { return _processing_type; }
        }
        public string Refund_type
        {
            set { _refund_type = value; }
            get { return _refund_type; }
        }
        public decimal Value
        {
            set { _value = value; }
            get { return _value; }
        }
    }
}
