/*
 * Holds the takeaway-specific part of a list row for binding: contact and address text, times,
 * source and third-party identifiers, and delivery and payment details. Unlike the other holders
 * it mixes types. FengniaoStatus, IsPay and UserId are ints starting at 0, PackagePrice,
 * DeliverPrice and Earnest are decimals starting at 0, and the rest are strings starting null.
 * Each setter stores into its field and then calls RaisePropertyChangedEvent with the property's
 * name, and the constructor only sets ViewTag.
 */
namespace DtoMapDtoModel
{
    public class TakeAwayOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public TakeAwayOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        
        /// <summary>
        /// ID, Order_Id, ServerTakeawayOrderId, ThirdpartId and ThirdpartSerial are five separate
        /// strings, and nothing here relates them or checks that any of them is present.
        /// </summary>
        private string id;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; this.RaisePropertyChangedEvent("ID"); }
        }
        private string contectphone;

        public string ContectPhone
        {
            get { return this.contectphone; }
            set { this.contectphone = value; this.RaisePropertyChangedEvent("ContectPhone"); }
        }
        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.RaisePropertyChangedEvent("Name"); }
        }
        private string address;

        public string Address
        {
            get { return this.address; }
            set { this.address = value; this.RaisePropertyChangedEvent("Address"); }
        }
        private string created;

        public string Created
        {
            get { return this.created; }
            set { this.created = value; this.RaisePropertyChangedEvent("Created"); }
        }
        /// <summary>
        /// Created and OnTime are text, so no format or order between them is enforced.
        /// </summary>
        private string ontime;

        public string OnTime
        {
            get { return this.ontime; }
            set { this.ontime = value; this.RaisePropertyChangedEvent("OnTime"); }
        }
        /// <summary>
        /// ActiveArr is a single string, not a collection, so any splitting into parts is left to
        /// the code that reads it.
        /// </summary>
        private string activearr;

        public string ActiveArr
        {
            get { return this.activearr; }
            set { this.activearr = value; this.RaisePropertyChangedEvent("ActiveArr"); }
        }
        private string comefrom;

        public string ComeFrom
        {
            get { return this.comefrom; }
            set { this.comefrom = value; this.RaisePropertyChangedEvent("ComeFrom"); }
        }
        private string thirdpartid;

        public string ThirdpartId
        {
            get { return this.thirdpartid; }
            set { this.thirdpartid = value; this.RaisePropertyChangedEvent("ThirdpartId"); }
        }
        private string thirdpartserial;

        public string ThirdpartSerial
        {
            get { return this.thirdpartserial; }
            set { this.thirdpartserial = value; this.RaisePropertyChangedEvent("ThirdpartSerial"); }
        }
        private string order_id;

        public string Order_Id
        {
            get { return this.order_id; }
            set { this.order_id = value; this.RaisePropertyChangedEvent("Order_Id"); }
        }
        private string servertakeawayorderid;

        public string ServerTakeawayOrderId
        {
            get { return this.servertakeawayorderid; }
            set { this.servertakeawayorderid = value; this.RaisePropertyChangedEvent("ServerTakeawayOrderId"); }
        }
        private string delivertype;

        public string DeliverType
        {
            get { return this.delivertype; }
            set { this.delivertype = value; this.RaisePropertyChangedEvent("DeliverType"); }
        }
        /// <summary>
        /// FengniaoStatus is a plain int, so its default 0 cannot be told apart from an explicitly
        /// assigned 0.
        /// </summary>
        private int fengniaostatus;

        public int FengniaoStatus
        {
            get { return this.fengniaostatus; }
            set { this.fengniaostatus = value; this.RaisePropertyChangedEvent("FengniaoStatus"); }
        }
        /// <summary>
        /// IsPay is an int rather than a bool, so values other than 0 and 1 can be stored. PayType
        /// is a separate string that this class does not tie to it.
        /// </summary>
        private int ispay;

        public int IsPay
        {
            get { return this.ispay; }
            set { this.ispay = value; this.RaisePropertyChangedEvent("IsPay"); }
        }
        private string paytype;

        public string PayType
        {
            get { return this.paytype; }
            set { this.paytype = value; this.RaisePropertyChangedEvent("PayType"); }
        }
        /// <summary>
        /// PackagePrice, DeliverPrice and Earnest are decimals here, while COrderInfoDTOViewModel
        /// keeps DeliverPrice and Earnest as strings. Any copy between the two therefore needs a
        /// conversion, for example the text "5.50" parsed to 5.50m and back.
        /// </summary>
        private decimal packageprice;

        public decimal PackagePrice
        {
            get { return this.packageprice; }
            set { this.packageprice = value; this.RaisePropertyChangedEvent("PackagePrice"); }
        }
        private decimal deliverprice;

        public decimal DeliverPrice
        {
            get { return this.deliverprice; }
            set { this.deliverprice = value; this.RaisePropertyChangedEvent("DeliverPrice"); }
        }
        private string mark;

        public string Mark
        {
            get { return this.mark; }
            set { this.mark = value; this.RaisePropertyChangedEvent("Mark"); }
        }
        private decimal earnest;

        public decimal Earnest
        {
            get { return this.earnest; }
            set { this.earnest = value; this.RaisePropertyChangedEvent("Earnest"); }
        }
        /// <summary>
        /// UserId is an int starting at 0, so an id that was never set reads as 0.
        /// </summary>
        private int userid;

        public int UserId
        {
            get { return this.userid; }
            set { this.userid = value; this.RaisePropertyChangedEvent("UserId"); }
        }
    }
}
