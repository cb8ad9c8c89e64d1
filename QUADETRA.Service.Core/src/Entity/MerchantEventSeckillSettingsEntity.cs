/*
 * Holds the seckill settings of one event: a text Store_type, an int Outtime and an int
 * member-discount flag, none of them validated.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantEventSeckillSettingsEntity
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
        /// Store_type is a string, so whatever it holds is stored unparsed and compared as text.
        /// </summary>
        private string _store_type;

        public string Store_type
        {
            get { return _store_type; }
            set { _store_type = value; }
        }
        /// <summary>
        /// Outtime has no lower bound here, so 0 or a negative value is kept as given.
        /// </summary>
        private int _outtime;

        public int Outtime
        {
            get { return _outtime; }
            set { _outtime = value; }
        }
        private int _is_member_discount;

        public int Is_member_discount
        {
            get { return _is_member_discount; }
            set { _is_member_discount = value; }
        }
    }
}
