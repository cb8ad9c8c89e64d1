/*
 * Holds a hall order's header together with its payment, discount and cancellation data for
 * binding. Each setter stores its value and then passes the property's name to the inherited
 * RaisePropertyChangedEvent. The constructor creates empty PayInfo and DisCountInfo
 * ObservableCollections and a new HallCancelInfoDTOViewModel, so those paths stay non-null until a
 * caller assigns null. Apart from AntiAction, which is an int, every scalar is a string, including
 * prices, times and ServiceCharge.
 */
namespace DtoMapDtoModel
{
    public class HallCOrderInfoDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        /// <summary>
        /// payinfo, discountinfo and cancelinfo are set on their fields directly, so only ViewTag
        /// raises an event while the object is built.
        /// </summary>
        public HallCOrderInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            payinfo = new System.Collections.ObjectModel.ObservableCollection<HallPayInfoDTOViewModel>();
            discountinfo = new System.Collections.ObjectModel.ObservableCollection<HallDisCountInfoDTOViewModel>();
            cancelinfo = new HallCancelInfoDTOViewModel();
        }

        /// <summary>
        /// All string fields start null, so a view that reads NO or SN before assignment gets null,
        /// not an empty string.
        /// </summary>
        private string no;

        private string sn;

        private string orderid;

        private string created;

        private string checktime;

        /// <summary>
        /// FinalPrice, TotalPrice and RealPrice are independent strings; setting one does not
        /// recompute or notify the others.
        /// </summary>
        private string finalprice;

        private string totalprice;

        private string realprice;

        private string presons;

        private string staff;

        private string memberid;

        private string orderfrom;

        private string earnest;

        private string mark;

        /// <summary>
        /// This CancelReason is a separate field from CancelInfo.CancelReason; assigning one leaves
        /// the other unchanged.
        /// </summary>
        private string cancelreason;

        private string seatid;

        private string servicecharge;

        /// <summary>
        /// AntiAction is the only int field and starts at 0.
        /// </summary>
        private int antiaction;

        private System.Collections.ObjectModel.ObservableCollection<HallPayInfoDTOViewModel> payinfo;

        private System.Collections.ObjectModel.ObservableCollection<HallDisCountInfoDTOViewModel> discountinfo;

        private HallCancelInfoDTOViewModel cancelinfo;

        /// <summary>
        /// The setter has no guard for equal values, so assigning the same NO twice raises the
        /// event twice.
        /// </summary>
        public string NO
        {
            get { return no; }
            set
            { 
                no = value;
                RaisePropertyChangedEvent("NO");
            }
        }

        public string SN
        {
            get { return sn; }
            set
            {
                sn = value;
                RaisePropertyChangedEvent("SN"); 
            }
        }

        public string OrderId
        {
            get { return orderid; }
            set
            {
                orderid = value;
                RaisePropertyChangedEvent("OrderId"); 
            }
        }

        public string Created
        {
            get { return created; }
            set
            {
                created = value;
                RaisePropertyChangedEvent("Created"); 
            }
        }

        public string CheckTime
        {
            get { return checktime; }
            set
            {
                checktime = value;
                RaisePropertyChangedEvent("CheckTime"); 
            }
        }

        public string FinalPrice
        {
            get { return finalprice; }
            set
            {
                finalprice = value; 
                RaisePropertyChangedEvent("FinalPrice");
            }
        }

        public string TotalPrice
        {
            get { return totalprice; }
            set
            {
                totalprice = value;
                RaisePropertyChangedEvent("TotalPrice"); 
            }
        }

        public string RealPrice
        {
            get { return realprice; }
            set
            {
                realprice = value;
                RaisePropertyChangedEvent("RealPrice"); 
            }
        }

        public string Presons
        {
            get { return presons; }
            set
            {
                presons = value;
                RaisePropertyChangedEvent("Presons"); 
            }
        }

        public string Staff
        {
            get { return staff; }
            set
            {
                staff = value;
                RaisePropertyChangedEvent("Staff"); 
            }
        }

        public string MemberID
        {
            get { return memberid; }
            set
            {
                memberid = value;
                RaisePropertyChangedEvent("MemberID"); 
            }
        }

        public string OrderFrom
        {
            get { return orderfrom; }
            set
            {
                orderfrom = value;
                RaisePropertyChangedEvent("OrderFrom"); 
            }
        }

        public string Earnest
        {
            get { return earnest; }
            set
            {
                earnest = value;
                RaisePropertyChangedEvent("Earnest"); 
            }
        }

        public string Mark
        {
            get { return mark; }
            set
            {
                mark = value;
                RaisePropertyChangedEvent("Mark"); 
            }
        }

        public string CancelReason
        {
            get { return cancelreason; }
            set
            {
                cancelreason = value;
                RaisePropertyChangedEvent("CancelReason"); 
            }
        }

        public string SeatID
        {
            get { return seatid; }
            set
            {
                seatid = value; 
                RaisePropertyChangedEvent("SeatID");
            }
        }

        public string ServiceCharge
        {
            get { return servicecharge; }
            set
            {
                servicecharge = value;
                RaisePropertyChangedEvent("ServiceCharge");
            }
        }

        public int AntiAction
        {
            get { return antiaction; }
            set
            {
                antiaction = value;
                RaisePropertyChangedEvent("AntiAction");
            }
        }

        /// <summary>
        /// PayInfo is an ObservableCollection, so the collection itself announces items being added
        /// or removed. This setter raises PayInfo only when the whole collection is replaced.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HallPayInfoDTOViewModel> PayInfo
        {
            get { return payinfo; }
            set
            {
                // Null is accepted and stored here, so code that reads PayInfo after construction
                // cannot assume it holds a collection.
                payinfo = value;
                RaisePropertyChangedEvent("PayInfo");
            }
        }

        /// <summary>
        /// DisCountInfo keeps the capital C used by HallDisCountInfoDTOViewModel, and the event
        /// string matches that spelling.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HallDisCountInfoDTOViewModel> DisCountInfo
        {
            get { return discountinfo; }
            set
            {
                discountinfo = value;
                RaisePropertyChangedEvent("DisCountInfo");
            }
        }

        /// <summary>
        /// Replacing CancelInfo raises this event, but edits to CancelTime, CancelReason or User on
        /// the current object raise only that object's own events.
        /// </summary>
        public HallCancelInfoDTOViewModel CancelInfo
        {
            get { return cancelinfo; }
            set
            {
                cancelinfo = value;
                RaisePropertyChangedEvent("CancelInfo");
            }
        }
    }
}
