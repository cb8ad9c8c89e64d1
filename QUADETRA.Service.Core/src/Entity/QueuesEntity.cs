/*
 * Defines one queue as seventeen pass-through properties with private backing fields. Nothing here
 * computes numbers, checks ranges or makes related values agree.
 */
namespace LorveZo.Service.Core.Entity
{
    public class QueuesEntity
    {
        private int _id;
        private int _server_id;
        private int _user_id;
        private string _name;
        private int _created;
        /// <summary>
        /// Vcode here is a string, while the Vcode of QueueItemsEntity is an Int64, so comparing
        /// the two needs a conversion.
        /// </summary>
        private string _vcode;
        /// <summary>
        /// Number_start and Number_end are independent ints, and no check keeps start at or below
        /// end, so a pair such as 50 and 10 is stored as given.
        /// </summary>
        private int _number_start;
        private int _number_end;
        /// <summary>
        /// Number_standard is another plain int, with no link to the start and end values checked.
        /// </summary>
        private int _number_standard;
        private int _active;
        private int _is_delete;
        /// <summary>
        /// Pass and Unpass are separate ints, not derived from each other or from any item list;
        /// each holds only what a caller sets.
        /// </summary>
        private int _pass;
        private int _unpass;
        /// <summary>
        /// Idle is a string, unlike the neighbouring int counts, so any text is accepted.
        /// </summary>
        private string _idle;
        private int _index_num;
        /// <summary>
        /// Alias_prefix is stored as given; it is never joined with Index_num or any other number
        /// in this class.
        /// </summary>
        private string _alias_prefix;
        private int _is_syn;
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
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
        public string Vcode
        {
            set { _vcode = value; }
            get { return _vcode; }
        }
        public int Number_start
        {
            set { _number_start = value; }
            get { return _number_start; }
        }
        public int Number_end
        {
            set { _number_end = value; }
            get { return _number_end; }
        }
        public int Number_standard
        {
            set { _number_standard = value; }
            get { return _number_standard; }
        }
        public int Active
        {
            set { _active = value; }
            get { return _active; }
        }
        public int Is_delete
        {
            set { _is_delete = value; }
            get { return _is_delete; }
        }
        public int Pass
        {
            set { _pass = value; }
            get { return _pass; }
        }
        public int Unpass
        {
            set { _unpass = value; }
            get { return _unpass; }
        }
        public string Idle
        {
            set { _idle = value; }
            get { return _idle; }
        }
        public int Index_num
        {
            set { _index_num = value; }
            get { return _index_num; }
        }
        public string Alias_prefix
        {
            set { _alias_prefix = value; }
            get { return _alias_prefix; }
        }
        public int Is_syn
        {
            set { _is_syn = value; }
            get { return _is_syn; }
        }
    }
}
