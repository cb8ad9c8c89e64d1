/*
 * Holds one goods record as bindable properties: each setter stores the value in its backing field
 * and then calls RaisePropertyChangedEvent with the property's own name. The constructor gives
 * ViewTag a new DynamicViewModel, so ViewTag starts non-null while the text fields start null.
 */
namespace DtoMapDtoModel
{
    public class CGoodsDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        /// <summary>
        /// ViewTag is assigned through its property rather than its field, so construction already
        /// goes through RaisePropertyChangedEvent once.
        /// </summary>
        public CGoodsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        private string id;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; this.RaisePropertyChangedEvent("ID"); }
        }
        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.RaisePropertyChangedEvent("Name"); }
        }
        private string unit;

        public string Unit
        {
            get { return this.unit; }
            set { this.unit = value; this.RaisePropertyChangedEvent("Unit"); }
        }
        /// <summary>
        /// RetailTotal and SubTotal hold amounts as text, and nothing here parses or checks them,
        /// so null, empty or non-numeric strings are stored as given.
        /// </summary>
        private string retailtotal;

        public string RetailTotal
        {
            get { return this.retailtotal; }
            set { this.retailtotal = value; this.RaisePropertyChangedEvent("RetailTotal"); }
        }
        private string categoryid;

        public string CategoryID
        {
            get { return this.categoryid; }
            set { this.categoryid = value; this.RaisePropertyChangedEvent("CategoryID"); }
        }
        private string subtotal;

        public string SubTotal
        {
            get { return this.subtotal; }
            set { this.subtotal = value; this.RaisePropertyChangedEvent("SubTotal"); }
        }
    }
}
