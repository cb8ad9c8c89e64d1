/*
 * Holds the header of an order's details: number, serial number, id, created and check times,
 * several price figures, head count, staff, member, source, earnest, mark, cancel reason and seat.
 * It also holds pay lines, discount lines and a cancel-info object. Prices and counts are all
 * strings, and nothing here derives one from another. The constructor creates PayInfo,
 * DisCountInfo and CancelInfo so they start non-null. RespondRunUpAnAccountOrderInfoDTOViewModel
 * creates one as its COrderInfo.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderInfoFromHallDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// NO, SN and OrderID are three separate identifiers; none is computed from another.
        /// </summary>
        private string no;
        private string sn;
        private string orderid;
        private string created;
        /// <summary>
        /// CheckTime is text like Created; nothing requires either to be set.
        /// </summary>
        private string checktime;
        /// <summary>
        /// FinalPrice, TotalPrice, RealPrice and DiscountPrice are independent strings. For
        /// example, setting TotalPrice to "100" and DiscountPrice to "10" leaves FinalPrice
        /// unchanged, since no arithmetic runs here.
        /// </summary>
        private string finalprice;
        private string totalprice;
        private string realprice;
        /// <summary>
        /// The field and property keep the spelling Presons, and the raised name "Presons" matches
        /// the property, so both must change together if renamed.
        /// </summary>
        private string presons;
        private string staff;
        /// <summary>
        /// MemberID is a string and is not linked to any MemberInfoDTOViewModel here.
        /// </summary>
        private string memberid;
        private string orderfrom;
        /// <summary>
        /// Earnest is text and is not added to or subtracted from any price in this class.
        /// </summary>
        private string earnest;
        private string mark;
        /// <summary>
        /// The CancelReason string and the CancelInfo object are kept side by side; setting one
        /// does not update the other.
        /// </summary>
        private string cancelreason;
        private string seatid;
        /// <summary>
        /// PayInfo and DisCountInfo are plain List fields, so items added in place raise nothing.
        /// Only assigning a new list through the property raises an event.
        /// </summary>
        private List<HallPayInfoDTOViewModel> payinfo;
        private List<HallDisCountInfoDTOViewModel> discountinfo;
        private HallCancelInfoDTOViewModel cancelinfo;
        private string discountprice;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondRunUpAnAccountOrderInfoFromHallDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            payinfo = new List<HallPayInfoDTOViewModel>();
            discountinfo = new List<HallDisCountInfoDTOViewModel>();
            // CancelInfo is created up front, so it is non-null after construction whatever
            // CancelReason holds.
            cancelinfo = new HallCancelInfoDTOViewModel();
        }

        public string NO
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
                RaisePropertyChangedEvent("NO");
            }
        }

        public string SN
        {
            get
            {
                return sn;
            }
            set
            {
                sn = value;
                RaisePropertyChangedEvent("SN");
            }
        }

        public string OrderID
        {
            get
            {
                return orderid;
            }
            set
            {
                orderid = value;
                RaisePropertyChangedEvent("OrderID");
            }
        }

        public string Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
                RaisePropertyChangedEvent("Created");
            }
        }

        public string CheckTime
        {
            get
            {
                return checktime;
            }
            set
            {
                checktime = value;
                RaisePropertyChangedEvent("CheckTime");
            }
        }

        public string FinalPrice
        {
            get
            {
                return finalprice;
            }
            set
            {
                finalprice = value;
                RaisePropertyChangedEvent("FinalPrice");
            }
        }

        public string TotalPrice
        {
            get
            {
                return totalprice;
            }
            set
            {
                totalprice = value;
                RaisePropertyChangedEvent("TotalPrice");
            }
        }

        public string RealPrice
        {
            get
            {
                return realprice;
            }
            set
            {
                realprice = value;
                RaisePropertyChangedEvent("RealPrice");
            }
        }

        public string Presons
        {
            get
            {
                return presons;
            }
            set
            {
                presons = value;
                RaisePropertyChangedEvent("Presons");
            }
        }

        public string Staff
        {
            get
            {
                return staff;
            }
            set
            {
                staff = value;
                RaisePropertyChangedEvent("Staff");
            }
        }

        public string MemberID
        {
            get
            {
                return memberid;
            }
            set
            {
                memberid = value;
                RaisePropertyChangedEvent("MemberID");
            }
        }

        public string OrderFrom
        {
            get
            {
                return orderfrom;
            }
            set
            {
                orderfrom = value;
                RaisePropertyChangedEvent("OrderFrom");
            }
        }

        public string Earnest
        {
            get
            {
                return earnest;
            }
            set
            {
                earnest = value;
                RaisePropertyChangedEvent("Earnest");
            }
        }

        public string Mark
        {
            get
            {
                return mark;
            }
            set
            {
                mark = value;
                RaisePropertyChangedEvent("Mark");
            }
        }

        public string CancelReason
        {
            get
            {
                return cancelreason;
            }
            set
            {
                cancelreason = value;
                RaisePropertyChangedEvent("CancelReason");
            }
        }

        public string SeatID
        {
            get
            {
                return seatid;
            }
            set
            {
                seatid = value;
                // SeatID is free text; no seat object is held here.
                RaisePropertyChangedEvent("SeatID");
            }
        }

        public List<HallPayInfoDTOViewModel> PayInfo
        {
            get
            {
                return payinfo;
            }
            set
            {
                payinfo = value;
                RaisePropertyChangedEvent("PayInfo");
            }
        }

        public List<HallDisCountInfoDTOViewModel> DisCountInfo
        {
            get
            {
                return discountinfo;
            }
            set
            {
                discountinfo = value;
                RaisePropertyChangedEvent("DisCountInfo");
            }
        }

        public HallCancelInfoDTOViewModel CancelInfo
        {
            get
            {
                return cancelinfo;
            }
            set
            {
                cancelinfo = value;
                RaisePropertyChangedEvent("CancelInfo");
            }
        }

        public string DiscountPrice
        {
            get
            {
                return discountprice;
            }
            set
            {
                discountprice = value;
                // DiscountPrice is separate from DisCountInfo; the price is not recalculated when
                // discount lines change.
                RaisePropertyChangedEvent("DiscountPrice");
            }
        }
    }
}
