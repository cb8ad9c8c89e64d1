/*
 * Holds one privilege record as eight independent values. Each property copies straight to and
 * from its own private field, with no validation, conversion or change notification, so a later
 * reader gets back exactly what the caller set.
 */
namespace LorveZo.Service.Core.Entity
{
    public class PrivilegeEntity
    {
        private int _client_id;
        private string _category_id;
        /// <summary>
        /// Discount is kept as a string rather than a number, so a value such as "0.85" stays text
        /// and nothing here parses it or checks its range.
        /// </summary>
        private string _discount;
        private string _name;
        private string _category_name;
        private string _id;
        private int _is_open;
        private int _enabed_edit;
        public int Client_id
        {
            set { _client_id = value; }
            get { return _client_id; }
        }
        public string Category_id
        {
            set { _category_id = value; }
            get { return _category_id; }
        }
        public string Discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Category_name
        {
            set { _category_name = value; }
            get { return _category_name; }
        }
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Is_open
        {
            set { _is_open = value; }
            get { return _is_open; }
        }
        public int Enabed_edit
        {
            set { _enabed_edit = value; }
            get { return _enabed_edit; }
        }
    }
}
