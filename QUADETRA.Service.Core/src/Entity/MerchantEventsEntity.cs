/*
 * Represents one event as plain fields: User_id, Start and End, Type_id, Status, Is_del, Created
 * and Updated, Name and Explanation. Each property reads and writes its own field with no check,
 * so the fields can be filled in any order.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantEventsEntity
    {
        #region 字段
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
        /// Start and End are ints with no ordering check, so an End below Start is stored without
        /// complaint.
        /// </summary>
        private int _start;

        public int Start
        {
            get { return _start; }
            set { _start = value; }
        }
        private int _end;

        public int End
        {
            get { return _end; }
            set { _end = value; }
        }
        private int _type_id;

        public int Type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }
        /// <summary>
        /// Status is text while Type_id is an int, so comparing Status with == is an ordinal,
        /// case-sensitive string comparison.
        /// </summary>
        private string _status;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Is_del is an int, not a bool, and reads 0 on a newly created object until it is set.
        /// </summary>
        private int _is_del;

        public int Is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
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
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _explanation;
        #endregion
        public string Explanation
        {
            get { return _explanation; }
            set { _explanation = value; }
        }
    }
}
