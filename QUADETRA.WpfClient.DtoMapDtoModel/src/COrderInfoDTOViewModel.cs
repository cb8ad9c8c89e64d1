/*
 * Holds one order's header details for binding: identifiers, contact fields, times, amounts and
 * status as strings, plus nested PayInfo, DisCountInfo and CancelInfo objects. The constructor
 * creates both collections empty and a new CancelInfo, so a new instance has no null there. Every
 * setter stores into its backing field and then calls RaisePropertyChangedEvent with the
 * property's name. Setting a collection property swaps the whole instance, while adding or
 * removing items goes through the ObservableCollection's own change events instead.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class COrderInfoDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public COrderInfoDTOViewModel()
        {
            // The collections are created here rather than lazily, so code that reads PayInfo or
            // DisCountInfo right after construction gets an empty collection instead of null. A
            // caller can still set either property to null afterwards.
            ViewTag = new DynamicViewModel();
            this.payinfo = new ObservableCollection<PayInfoDTOViewModel>();
            this.discountinfo = new ObservableCollection<DiscountInfoDTOViewModel>();
            this.cancelinfo = new CancelInfoDTOViewModel();
        }
        
        private string sn;

        public string SN
        {
            get { return this.sn; }
            set { this.sn = value; this.RaisePropertyChangedEvent("SN"); }
        }
        private string orderid;

        public string OrderID
        {
            get { return this.orderid; }
            set { this.orderid = value; this.RaisePropertyChangedEvent("OrderID"); }
        }
        private string contectname;

        public string ContectName
        {
            get { return this.contectname; }
            set { this.contectname = value; this.RaisePropertyChangedEvent("ContectName"); }
        }
        private string contectphone;

        public string ContectPhone
        {
            get { return this.contectphone; }
            set { this.contectphone = value; this.RaisePropertyChangedEvent("ContectPhone"); }
        }
        /// <summary>
        /// Created is kept as text, like OnTime further down, so its format is whatever the caller
        /// assigns and no date checks happen in this class.
        /// </summary>
        private string created;

        public string Created
        {
            get { return this.created; }
            set { this.created = value; this.RaisePropertyChangedEvent("Created"); }
        }
        /// <summary>
        /// TotalPrice is a string with no parsing here, as are RealPrice, Earnest, TakeAwayPrice
        /// and DeliverPrice below. Any total computed from them has to convert each one and deal
        /// with null or empty text.
        /// </summary>
        private string totalprice;

        public string TotalPrice
        {
            get { return this.totalprice; }
            set { this.totalprice = value; this.RaisePropertyChangedEvent("TotalPrice"); }
        }
        private string realprice;

        public string RealPrice
        {
            get { return this.realprice; }
            set { this.realprice = value; this.RaisePropertyChangedEvent("RealPrice"); }
        }
        private string ontime;

        public string OnTime
        {
            get { return this.ontime; }
            set { this.ontime = value; this.RaisePropertyChangedEvent("OnTime"); }
        }
        private string memberid;

        public string MemberID
        {
            get { return this.memberid; }
            set { this.memberid = value; this.RaisePropertyChangedEvent("MemberID"); }
        }
        private string earnest;

        public string Earnest
        {
            get { return this.earnest; }
            set { this.earnest = value; this.RaisePropertyChangedEvent("Earnest"); }
        }
        private string takeawayprice;

        public string TakeAwayPrice
        {
            get { return this.takeawayprice; }
            set { this.takeawayprice = value; this.RaisePropertyChangedEvent("TakeAwayPrice"); }
        }
        private string deliverprice;

        public string DeliverPrice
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
        private string address;

        public string Address
        {
            get { return this.address; }
            set { this.address = value; this.RaisePropertyChangedEvent("Address"); }
        }
        private string cancelreason;

        public string CancelReason
        {
            get { return this.cancelreason; }
            set { this.cancelreason = value; this.RaisePropertyChangedEvent("CancelReason"); }
        }
        private string comefrom;

        public string ComeFrom
        {
            get { return this.comefrom; }
            set { this.comefrom = value; this.RaisePropertyChangedEvent("ComeFrom"); }
        }
        /// <summary>
        /// Assigning a new collection raises a notification for PayInfo, while items added to the
        /// current collection do not pass through this setter.
        /// </summary>
        private ObservableCollection<PayInfoDTOViewModel> payinfo;

        public ObservableCollection<PayInfoDTOViewModel> PayInfo
        {
            get { return this.payinfo; }
            set { this.payinfo = value; this.RaisePropertyChangedEvent("PayInfo"); }
        }
        private ObservableCollection<DiscountInfoDTOViewModel> discountinfo;

        /// <summary>
        /// The property is spelled DisCountInfo while its field and element type use Discount. The
        /// notification name follows the property spelling, and that is the spelling bindings must
        /// use.
        /// </summary>
        public ObservableCollection<DiscountInfoDTOViewModel> DisCountInfo
        {
            get { return this.discountinfo; }
            set { this.discountinfo = value; this.RaisePropertyChangedEvent("DisCountInfo"); }
        }
        /// <summary>
        /// CancelInfo starts as its own new instance, separate from the CancelReason string above,
        /// and this class copies no values between them.
        /// </summary>
        private CancelInfoDTOViewModel cancelinfo;

        public CancelInfoDTOViewModel CancelInfo
        {
            get { return this.cancelinfo; }
            set { this.cancelinfo = value; this.RaisePropertyChangedEvent("CancelInfo"); }
        }
        /// <summary>
        /// OrderStatus and AntiAction are free text, and no set of allowed values is enforced here.
        /// </summary>
        private string orderstatus;

        public string OrderStatus
        {
            get { return this.orderstatus; }
            set { this.orderstatus = value; this.RaisePropertyChangedEvent("OrderStatus"); }
        }
        private string antiaction;

        public string AntiAction
        {
            get { return this.antiaction; }
            set { this.antiaction = value; this.RaisePropertyChangedEvent("AntiAction"); }
        }
        private string thirdpartid;

        public string ThirdpartId
        {
            get { return this.thirdpartid; }
            set { this.thirdpartid = value; this.RaisePropertyChangedEvent("ThirdpartId"); }
        }
    }
}
