/*
 * Stores one goods row an event offers for exchange, with an int Value, a Total and a Number, each
 * kept exactly as assigned.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantEventExchangeGoodsEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _event_id;

        public int Event_id
        {
            get { return _event_id; }
            set { _event_id = value; }
        }
        private int _goods_id;

        public int Goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        /// <summary>
        /// Value is an int here, while the seckill goods entity uses decimal, so an int copies into
        /// that Value directly but the reverse needs a cast that drops any fraction.
        /// </summary>
        private int _value;

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// The class keeps no relation between Total and Number; any limit between them is up to
        /// the caller.
        /// </summary>
        private int _total;

        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        private int _number;

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }

}
