/*
 * Holds a full order record with its amounts, counters, flags and attached payment, discount and
 * cancellation data. Each setter writes its field and then passes the property name to the
 * inherited RaisePropertyChangedEvent, without comparing old and new values. The constructor
 * creates empty PayInfo and DisCountInfo lists and a new HallCancelInfoDTOViewModel, reusing the
 * element types of the hall order view model. Unlike the hall order, most amounts here are
 * decimals, while Created, CheckTime, FinalPrice, RealPrice and TotalPrice stay strings.
 */
namespace DtoMapDtoModel
{
    public class KcCOrderInfoDTOViewModel : NotifyObject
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
        /// Only ViewTag is assigned through a property. The two lists and the cancel object go
        /// straight into fields, so construction raises just one event.
        /// </summary>
        public KcCOrderInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // These are List<T>, not ObservableCollection, so adding or removing payment or
            // discount entries raises no notification at all; only assigning a new list through
            // PayInfo or DisCountInfo does.
            payinfo = new System.Collections.Generic.List<HallPayInfoDTOViewModel>();
            discountinfo = new System.Collections.Generic.List<HallDisCountInfoDTOViewModel>();
            cancelinfo = new HallCancelInfoDTOViewModel();
        }

        /// <summary>
        /// Decimal fields start at 0m, so an amount that was never assigned cannot be told apart
        /// from one set to zero.
        /// </summary>
        private decimal actiondiscount;

        /// <summary>
        /// updated starts as default(DateTime), the earliest DateTime value, until Updated is
        /// assigned.
        /// </summary>
        private System.DateTime updated;

        private int staffid;

        private string serial;

        private string sn;

        private string vcode;

        private string orderid;

        private string serverid;

        /// <summary>
        /// isdone and issyn are bytes, so each accepts any value from 0 to 255; nothing here limits
        /// them to 0 and 1.
        /// </summary>
        private byte isdone;

        private byte issyn;

        private decimal cashcoupon;

        private decimal memberdiscount;

        private decimal invoice;

        private decimal givediscount;

        private decimal discountprice;

        private string discountdetail;

        private string privilegename;

        /// <summary>
        /// roundprice, fuckprice, changeprice and receivableprice are independent decimals; no
        /// setter recalculates one from another.
        /// </summary>
        private decimal roundprice;

        /// <summary>
        /// serverchangetimes is an int that starts at 0, and its setter replaces the value rather
        /// than incrementing it.
        /// </summary>
        private int serverchangetimes;

        private decimal fuckprice;

        private decimal changeprice;

        private decimal receivableprice;

        private decimal servicecharge;

        private string checktype;

        private decimal featurediscount;

        private decimal pointdiscount;

        /// <summary>
        /// usepointnum and pointdiscount are stored separately; setting the count does not update
        /// the discount amount.
        /// </summary>
        private int usepointnum;

        /// <summary>
        /// created, checktime and the three price strings below start null, unlike the decimal
        /// amounts above, which start at zero.
        /// </summary>
        private string created;

        private string checktime;

        private string finalprice;

        private string realprice;

        private string totalprice;

        /// <summary>
        /// cashierid and staffid are ints and cashier_name is a string. They are set independently,
        /// so the id and the name can disagree.
        /// </summary>
        private int cashierid;

        private string ordertype;

        private string cashier_name;

        private string order_from;

        private System.Collections.Generic.List<HallPayInfoDTOViewModel> payinfo;

        private System.Collections.Generic.List<HallDisCountInfoDTOViewModel> discountinfo;

        private HallCancelInfoDTOViewModel cancelinfo;

        /// <summary>
        /// earnest and refundearnest are decimals, while HallCOrderInfoDTOViewModel keeps Earnest
        /// as a string, so values copied between the two need conversion.
        /// </summary>
        private decimal earnest;

        private decimal refundearnest;

        /// <summary>
        /// Like every setter in this class, this one raises ActionDiscount even when the new value
        /// equals the old one.
        /// </summary>
        public decimal ActionDiscount
        {
            get { return actiondiscount; }
            set
            {
                actiondiscount = value;
                RaisePropertyChangedEvent("ActionDiscount");
            }
        }

        /// <summary>
        /// Updated is the only DateTime property; Created and CheckTime below are strings.
        /// </summary>
        public System.DateTime Updated
        {
            get { return updated; }
            set
            {
                updated = value;
                RaisePropertyChangedEvent("Updated"); 
            }
        }

        public int StaffId
        {
            get { return staffid; }
            set
            {
                staffid = value;
                RaisePropertyChangedEvent("StaffId"); 
            }
        }

        public string Serial
        {
            get { return serial; }
            set
            {
                serial = value;
                RaisePropertyChangedEvent("Serial"); 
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

        public string Vcode
        {
            get { return vcode; }
            set
            {
                vcode = value;
                RaisePropertyChangedEvent("Vcode"); 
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

        public string ServerId
        {
            get { return serverid; }
            set
            {
                serverid = value;
                RaisePropertyChangedEvent("ServerId"); 
            }
        }

        /// <summary>
        /// IsDone exposes the raw byte, so callers testing it must compare it against a number, not
        /// against true or false.
        /// </summary>
        public byte IsDone
        {
            get { return isdone; }
            set
            {
                isdone = value;
                RaisePropertyChangedEvent("IsDone"); 
            }
        }

        public byte IsSyn
        {
            get { return issyn; }
            set
            {
                issyn = value;
                RaisePropertyChangedEvent("IsSyn"); 
            }
        }

        public decimal CashCoupon
        {
            get { return cashcoupon; }
            set
            {
                cashcoupon = value;
                RaisePropertyChangedEvent("CashCoupon"); 
            }
        }

        public decimal MemberDiscount
        {
            get { return memberdiscount; }
            set
            {
                memberdiscount = value;
                RaisePropertyChangedEvent("MemberDiscount"); 
            }
        }

        public decimal Invoice
        {
            get { return invoice; }
            set
            {
                invoice = value;
                RaisePropertyChangedEvent("Invoice"); 
            }
        }

        public decimal GiveDiscount
        {
            get { return givediscount; }
            set
            {
                givediscount = value;
                RaisePropertyChangedEvent("GiveDiscount"); 
            }
        }

        /// <summary>
        /// DiscountPrice is a single decimal total, and DiscountDetail keeps a separate string.
        /// Neither is kept in step with the other or with DisCountInfo.
        /// </summary>
        public decimal DiscountPrice
        {
            get { return discountprice; }
            set
            {
                discountprice = value;
                RaisePropertyChangedEvent("DiscountPrice"); 
            }
        }

        public string DiscountDetail
        {
            get { return discountdetail; }
            set
            {
                discountdetail = value;
                RaisePropertyChangedEvent("DiscountDetail"); 
            }
        }

        public string PrivilegeName
        {
            get { return privilegename; }
            set
            {
                privilegename = value;
                RaisePropertyChangedEvent("PrivilegeName"); 
            }
        }

        public decimal RoundPrice
        {
            get { return roundprice; }
            set
            {
                roundprice = value;
                RaisePropertyChangedEvent("RoundPrice"); 
            }
        }

        public int ServerChangeTimes
        {
            get { return serverchangetimes; }
            set
            {
                serverchangetimes = value;
                RaisePropertyChangedEvent("ServerChangeTimes"); 
            }
        }

        public decimal FuckPrice
        {
            get { return fuckprice; }
            set
            {
                fuckprice = value;
                RaisePropertyChangedEvent("FuckPrice"); 
            }
        }

        public decimal ChangePrice
        {
            get { return changeprice; }
            set
            {
                changeprice = value;
                RaisePropertyChangedEvent("ChangePrice"); 
            }
        }

        /// <summary>
        /// ReceivablePrice stores whatever callers assign; the class does not subtract the discount
        /// fields from any price to produce it.
        /// </summary>
        public decimal ReceivablePrice
        {
            get { return receivableprice; }
            set
            {
                receivableprice = value;
                RaisePropertyChangedEvent("ReceivablePrice"); 
            }
        }

        /// <summary>
        /// ServiceCharge is a decimal here but a string on HallCOrderInfoDTOViewModel.
        /// </summary>
        public decimal ServiceCharge
        {
            get { return servicecharge; }
            set
            {
                servicecharge = value;
                RaisePropertyChangedEvent("ServiceCharge"); 
            }
        }

        public string CheckType
        {
            get { return checktype; }
            set
            {
                checktype = value;
                RaisePropertyChangedEvent("CheckType"); 
            }
        }

        public decimal FeatureDiscount
        {
            get { return featurediscount; }
            set
            {
                featurediscount = value;
                RaisePropertyChangedEvent("FeatureDiscount"); 
            }
        }

        public decimal PointDiscount
        {
            get { return pointdiscount; }
            set
            {
                pointdiscount = value;
                RaisePropertyChangedEvent("PointDiscount"); 
            }
        }

        public int UsePointNum
        {
            get { return usepointnum; }
            set
            {
                usepointnum = value;
                RaisePropertyChangedEvent("UsePointNum"); 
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

        public string RealPrice
        {
            get { return realprice; }
            set
            {
                realprice = value;
                RaisePropertyChangedEvent("RealPrice"); 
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

        public int CashierId
        {
            get { return cashierid; }
            set
            {
                cashierid = value;
                RaisePropertyChangedEvent("CashierId"); 
            }
        }

        public string OrderType
        {
            get { return ordertype; }
            set
            {
                ordertype = value;
                RaisePropertyChangedEvent("OrderType");
            }
        }

        /// <summary>
        /// Cashier_Name and Order_From keep underscores in both the property and the event string,
        /// and the two must stay identical.
        /// </summary>
        public string Cashier_Name
        {
            get { return cashier_name; }
            set
            {
                cashier_name = value;
                RaisePropertyChangedEvent("Cashier_Name"); 
            }
        }

        public string Order_From
        {
            get { return order_from; }
            set
            {
                order_from = value; 
                RaisePropertyChangedEvent("Order_From");
            }
        }

        /// <summary>
        /// Replacing PayInfo raises this event, but because the type is List&lt;T&gt;, a view
        /// showing the list is not told about items added to it afterwards.
        /// </summary>
        public System.Collections.Generic.List<HallPayInfoDTOViewModel> PayInfo
        {
            get { return payinfo; }
            set
            {
                payinfo = value;
                RaisePropertyChangedEvent("PayInfo"); 
            }
        }

        /// <summary>
        /// DisCountInfo may be set to null, after which calling Add on it without a check would
        /// throw a NullReferenceException.
        /// </summary>
        public System.Collections.Generic.List<HallDisCountInfoDTOViewModel> DisCountInfo
        {
            get { return discountinfo; }
            set
            {
                discountinfo = value; 
                RaisePropertyChangedEvent("DisCountInfo");
            }
        }

        /// <summary>
        /// The cancel object is held by reference, so if another order holds the same instance,
        /// edits made through either order show in both.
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

        public decimal Earnest
        {
            get { return earnest; }
            set
            {
                earnest = value; 
                RaisePropertyChangedEvent("Earnest");
            }
        }

        /// <summary>
        /// RefundEarnest is separate from Earnest; setting one leaves the other unchanged.
        /// </summary>
        public decimal RefundEarnest
        {
            get { return refundearnest; }
            set
            {
                refundearnest = value;
                RaisePropertyChangedEvent("RefundEarnest"); 
            }

        }
    }
}
