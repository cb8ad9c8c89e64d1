/*
 * Describes one network printer with an Ip, a Category_id, Times, an Active flag, a Server_id and
 * a Print_type. All backing fields are declared together ahead of their properties.
 */
namespace LorveZo.Service.Core.Entity
{
    public class NetPrinterEntity
    {
        private int _id;
        /// <summary>
        /// Ip is a string with no format check, so any text is stored as given.
        /// </summary>
        private string _ip;
        /// <summary>
        /// Category_id is a string, not an int like the other ids, so it is stored and compared as
        /// text with no parsing.
        /// </summary>
        private string _category_id;
        /// <summary>
        /// Times has no lower bound, so 0 or a negative value is kept as given.
        /// </summary>
        private int _times;
        private int _active;
        private int _server_id;
        private string _print_type;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        public string Category_id
        {
            get { return _category_id; }
            set { _category_id = value; }
        }
        public int Times
        {
            get { return _times; }
            set { _times = value; }
        }
        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        public int Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        public string Print_type
        {
            get { return _print_type; }
            set { _print_type = value; }
        }
    }
}
