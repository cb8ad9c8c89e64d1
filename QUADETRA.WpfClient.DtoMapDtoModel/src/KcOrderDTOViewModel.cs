using System;

namespace DtoMapDtoModel
{
    /// <summary>
    /// Holds one order summary row for binding, with all fields strings except Index, which is an
    /// int starting at 0. Each setter saves the value in its field and then calls
    /// RaisePropertyChangedEvent with the property's name, and the constructor gives ViewTag a new
    /// DynamicViewModel. RespondKcOrderDTOViewModel keeps these objects in its Order collection.
    /// </summary>
    public class KcOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }

        public KcOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        private string id;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; this.RaisePropertyChangedEvent("ID"); }
        }
        private string sn;

        public string SN
        {
            get { return this.sn; }
            set { this.sn = value; this.RaisePropertyChangedEvent("SN"); }
        }
        private string serial;

        public string Serial
        {
            get { return this.serial; }
            set { this.serial = value; this.RaisePropertyChangedEvent("Serial"); }
        }
        /// <summary>
        /// Total_price and RealPrice are strings. Nothing here parses them or checks that one
        /// relates to the other, so null or non-numeric text is kept as given.
        /// </summary>
        private string total_price;

        /// <summary>
        /// The notification name keeps the underscore and lower-case p exactly as the property is
        /// spelled.
        /// </summary>
        public string Total_price
        {
            get { return this.total_price; }
            set { this.total_price = value; this.RaisePropertyChangedEvent("Total_price"); }
        }
        private string realprice;

        public string RealPrice
        {
            get { return this.realprice; }
            set { this.realprice = value; this.RaisePropertyChangedEvent("RealPrice"); }
        }
        private string created;

        public string Created
        {
            get { return this.created; }
            set { this.created = value; this.RaisePropertyChangedEvent("Created"); }
        }
        private string checktime;

        public string CheckTime
        {
            get { return this.checktime; }
            set { this.checktime = value; this.RaisePropertyChangedEvent("CheckTime"); }
        }
        private string orderfrom;

        public string OrderFrom
        {
            get { return this.orderfrom; }
            set { this.orderfrom = value; this.RaisePropertyChangedEvent("OrderFrom"); }
        }
        private string cashier_name;

        public string Cashier_name
        {
            get { return this.cashier_name; }
            set { this.cashier_name = value; this.RaisePropertyChangedEvent("Cashier_name"); }
        }
        /// <summary>
        /// Index is an int, not text, and nothing here assigns it beyond the default of 0, so the
        /// value shown is whatever the filling code sets.
        /// </summary>
        private int index;

        public int Index
        {
            get { return this.index; }
            set { this.index = value; this.RaisePropertyChangedEvent("Index"); }
        }
        /// <summary>
        /// IsHandOver is a string rather than a bool, so callers compare text, and null is a
        /// possible value.
        /// </summary>
        private string ishandover;

        public string IsHandOver
        {
            get { return this.ishandover; }
            set { this.ishandover = value; this.RaisePropertyChangedEvent("IsHandOver"); }
        }
        private string privilegename;

        public string PrivilegeName
        {
            get { return this.privilegename; }
            set { this.privilegename = value; this.RaisePropertyChangedEvent("PrivilegeName"); }
        }
    }
}
