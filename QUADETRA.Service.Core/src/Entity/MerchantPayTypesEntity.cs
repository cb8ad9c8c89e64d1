/*
 * Describes one pay type tied to a User_id, with int flags Active, Is_del and Allow_recharge that
 * accept any int and default to 0.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantPayTypesEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _user_id;

        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        /// <summary>
        /// Name is the only text field and starts null, so code that displays or compares it has to
        /// handle null.
        /// </summary>
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _active;

        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        private int _is_del;

        public int Is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
        }
        private int _allow_recharge;

        public int Allow_recharge
        {
            get { return _allow_recharge; }
            set { _allow_recharge = value; }
        }

    }
}
