/*
 * Holds one record with contact, payment and linkage values as thirteen pass-through properties.
 * Each property copies its value to and from its own field with no validation, so no format or
 * range rules for Mobile, Sex or Earnest are applied here.
 */
namespace LorveZo.Service.Core.Entity
{
    public class QueueWebEntity
    {
        private int _id;
        private int _server_id;
        private int _user_id;
        private string _name;
        private string _mobile;
        private int _number;
        /// <summary>
        /// Sex is a string rather than an enum, so any text, including null, can be stored.
        /// </summary>
        private string _sex;
        /// <summary>
        /// Earnest is decimal and starts at 0m, while Is_pay is a separate int, so nothing ties a
        /// nonzero Earnest to a paid state.
        /// </summary>
        private decimal _earnest;
        private int _c_queue_item_id;
        private int _is_pay;
        /// <summary>
        /// Password is held exactly as the caller set it; the setter performs no hashing or other
        /// transformation.
        /// </summary>
        private string _password;
        private int _member_id;
        private int _created;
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
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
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
        public int Number
        {
            set { _number = value; }
            get { return _number; }
        }
        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public decimal Earnest
        {
            set { _earnest = value; }
            get { return _earnest; }
        }
        public int C_queue_item_id
        {
            set { _c_queue_item_id = value; }
            get { return _c_queue_item_id; }
        }
        public int Is_pay
        {
            set { _is_pay = value; }
            get { return _is_pay; }
        }
        public string Password
        {
            set { _password = value; }
            get { return _password; }
        }
        public int Member_id
        {
            set { _member_id = value; }
            get { return _member_id; }
        }
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
    }
}
