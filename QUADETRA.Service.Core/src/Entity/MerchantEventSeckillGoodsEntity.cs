/*
 * 秒杀商品
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// Links one goods entry of a seckill event to its Event_id, Goods_id and Kinds_id, with a
    /// decimal Value and Total and Number counts, all stored with no checks.
    /// </summary>
    public class MerchantEventSeckillGoodsEntity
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
        private int _kinds_id;

        public int Kinds_id
        {
            get { return _kinds_id; }
            set { _kinds_id = value; }
        }
        /// <summary>
        /// Value is decimal, so a price such as 9.9 is stored exactly in base ten, unlike the float
        /// prices on the cash coupon record. An int assigns to it directly, while a float needs an
        /// explicit (decimal) cast.
        /// </summary>
        private decimal _value;

        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }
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
