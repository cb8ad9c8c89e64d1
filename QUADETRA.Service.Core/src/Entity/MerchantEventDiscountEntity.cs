/*
 * Carries the discount settings of one event as independent fields. The class computes nothing, so
 * whatever rule turns Value, Online_value and Offline_value into a price lives outside it.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantEventDiscountEntity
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
        /// <summary>
        /// Goods_range, Even_range and Join_point are plain ints with no range check, so any value,
        /// including a negative one, is stored as given.
        /// </summary>
        private int _goods_range;

        public int Goods_range
        {
            get { return _goods_range; }
            set { _goods_range = value; }
        }
        private int _even_range;

        public int Even_range
        {
            get { return _even_range; }
            set { _even_range = value; }
        }
        private int _join_point;

        public int Join_point
        {
            get { return _join_point; }
            set { _join_point = value; }
        }
        private float _value;

        public float Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private float _online_value;

        public float Online_value
        {
            get { return _online_value; }
            set { _online_value = value; }
        }
        private float _offline_value;

        public float Offline_value
        {
            get { return _offline_value; }
            set { _offline_value = value; }
        }
        /// <summary>
        /// Is_member_discount is an int rather than a bool, so values other than 0 and 1 are
        /// accepted and kept, and a new object reads 0.
        /// </summary>
        private int _is_member_discount;

        public int Is_member_discount
        {
            get { return _is_member_discount; }
            set { _is_member_discount = value; }
        }
    }
}
