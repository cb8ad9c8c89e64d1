/*
 * Holds one named range entry that carries C_reception_print_setting_id as a plain int. This class
 * neither loads nor checks the setting that id refers to, and each of its five properties is a
 * direct pass-through.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReceptionPrintRangeEntity
    {
        private int _id;
        private int _c_reception_print_setting_id;
        private string _alias;
        private string _name;
        private int _created;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int C_reception_print_setting_id
        {
            set { _c_reception_print_setting_id = value; }
            get { return _c_reception_print_setting_id; }
        }
        public string Alias
        {
            set { _alias = value; }
            get { return _alias; }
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
    }
}
