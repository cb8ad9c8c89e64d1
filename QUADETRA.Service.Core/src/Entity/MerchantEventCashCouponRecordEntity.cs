/*
 * Holds one cash coupon record linked to an event and an order as a plain mutable object. Each
 * property reads and writes its own private field with no validation and no derived values, so the
 * properties can be set in any order.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantEventCashCouponRecordEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Server_id is nullable, so null stays distinct from 0. Reading .Value while it is null
        /// throws InvalidOperationException, so callers test HasValue or use GetValueOrDefault.
        /// </summary>
        private int? _server_id;

        public int? Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        private int _event_id;

        public int Event_id
        {
            get { return _event_id; }
            set { _event_id = value; }
        }
        private int _order_id;

        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        /// <summary>
        /// Par, Sell_price and Discount_price are float, which holds about seven significant
        /// digits. Combining them with the decimal amounts on the other entities needs an explicit
        /// cast.
        /// </summary>
        private float _par;

        public float Par
        {
            get { return _par; }
            set { _par = value; }
        }
        private float _sell_price;

        public float Sell_price
        {
            get { return _sell_price; }
            set { _sell_price = value; }
        }
        private int _number;

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private float _discount_price;

        public float Discount_price
        {
            get { return _discount_price; }
            set { _discount_price = value; }
        }
        private int _active;

        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        /// <summary>
        /// Vcode is a string here but a long on the hand-over entity, so moving it between the two
        /// needs a parse or ToString.
        /// </summary>
        private string _vcode;

        public string Vcode
        {
            get { return _vcode; }
            set { _vcode = value; }
        }
        private int _created;

        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
        private int _updated;

        public int Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        private string _mark;

        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
    }
}
