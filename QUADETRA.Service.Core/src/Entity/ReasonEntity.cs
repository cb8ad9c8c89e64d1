/*
 * Holds one reason record with a numeric Reason_type_id and a separate Reason_type string. The two
 * are stored independently, so nothing here keeps the string in step with the id. Each property
 * passes straight through to its field.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReasonEntity
    {
        private int _id;
        private int _user_id;
        private int _reason_type_id;
        private int _code;
        private string _reason;
        private string _reason_type;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public int Reason_type_id
        {
            set { _reason_type_id = value; }
            get { return _reason_type_id; }
        }
        public int Code
        {
            set { _code = value; }
            get { return _code; }
        }
        public string Reason
        {
            set { _reason = value; }
            get { return _reason; }
        }
        public string Reason_type
        {
            set { _reason_type = value; }
            get { return _reason_type; }
        }
    }
}
