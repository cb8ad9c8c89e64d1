/*
 * Holds one print setting as nine pass-through properties over private fields; the class touches
 * nothing outside itself and applies no checks.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReceptionPrintSettingEntity
    {
        private int _id;
        private string _unique_identifier;
        /// <summary>
        /// Paper_width is a string rather than a number, so a value such as "80" stays text, and no
        /// width arithmetic or validation happens here.
        /// </summary>
        private string _paper_width;
        private string _name;
        private int _created;
        private int _updated;
        private string _device_sid;
        private string _brand;
        /// <summary>
        /// Times is a signed int, and its setter has no check, so zero or a negative value is
        /// stored as given.
        /// </summary>
        private int _times;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Unique_identifier
        {
            set { _unique_identifier = value; }
            get { return _unique_identifier; }
        }
        public string Paper_width
        {
            set { _paper_width = value; }
            get { return _paper_width; }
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
        public int Updated
        {
            set { _updated = value; }
            get { return _updated; }
        }
        public string Device_sid
        {
            set { _device_sid = value; }
            get { return _device_sid; }
        }
        public string Brand
        {
            set { _brand = value; }
            get { return _brand; }
        }
        public int Times
        {
            set { _times = value; }
            get { return _times; }
        }
    }
}
