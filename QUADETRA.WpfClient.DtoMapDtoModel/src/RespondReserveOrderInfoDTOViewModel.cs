/*
 * Models one reservation order for display: a CReservation object with the order's details, a list
 * of reserved product entries, and three flags for a mask and two cancel windows, with a ViewTag
 * on every class. The constructors build CReservation and an empty product list, and each product
 * entry builds its own product, good and goods-kind objects, so nested reads on new instances do
 * not meet null. Every setter stores the value and then calls RaisePropertyChangedEvent with the
 * property name, and most reservation fields are strings, so no date, amount or status is parsed
 * or checked here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DtoMapDtoModel
{
    /// <summary>
    /// Root of the reservation order. ShowMask, ShowCancelWindow1 and ShowCancelWindow2 start false
    /// and are not linked, so turning on a cancel window does not turn on the mask.
    /// </summary>
    public class RespondReserveOrderInfoDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondReserveOrderInfoCReservationDTOViewModel creservation;
        private List<RespondReserveOrderInfoCReserveProductsDTOViewModel> creserveproducts;
        private bool showmask;
        private bool showcancelwindow1;
        private bool showcancelwindow2;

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

        public RespondReserveOrderInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            creservation = new RespondReserveOrderInfoCReservationDTOViewModel();
            // CReserveProducts is a plain List, not an ObservableCollection, so adding or removing
            // entries raises no notification; only assigning a new list through the setter makes
            // the RaisePropertyChangedEvent call.
            creserveproducts = new List<RespondReserveOrderInfoCReserveProductsDTOViewModel>();
        }

        public RespondReserveOrderInfoCReservationDTOViewModel CReservation
        {
            get
            {
                return creservation;
            }
            // Null is accepted here, after which every nested read through it, such as
            // CReservation.Mobile, needs a guard; the old object stays valid for any code that
            // kept it.
            set
            {
                creservation = value;
                RaisePropertyChangedEvent("CReservation");
            }
        }
        public List<RespondReserveOrderInfoCReserveProductsDTOViewModel> CReserveProducts
        {
            get
            {
                return creserveproducts;
            }
            // To show a changed product set, build the new list and assign it here, because
            // changing the current list in place never reaches this RaisePropertyChangedEvent
            // call.
            set
            {
                creserveproducts = value;
                RaisePropertyChangedEvent("CReserveProducts");
            }
        }
        public bool ShowMask
        {
            get
            {
                return showmask;
            }
            set
            {
                showmask = value;
                RaisePropertyChangedEvent("ShowMask");
            }
        }
        public bool ShowCancelWindow1
        {
            get
            {
                return showcancelwindow1;
            }
            // Both cancel-window flags can be true at once, since nothing here makes them
            // exclusive.
            set
            {
                showcancelwindow1 = value;
                RaisePropertyChangedEvent("ShowCancelWindow1");
            }
        }
        public bool ShowCancelWindow2
        {
            get
            {
                return showcancelwindow2;
            }
            set
            {
                showcancelwindow2 = value;
                RaisePropertyChangedEvent("ShowCancelWindow2");
            }
        }
    }

    /// <summary>
    /// Holds the reservation's details as twenty-two strings and one Int32, Number, which starts at
    /// 0 while the strings start as null. Fields named as times, such as Created, OnTime,
    /// CancelTime and CreateOrderTime, are not parsed or ordered here, and those named as amounts,
    /// such as Earnest, TotalPrice and RefundMoney, are never summed or compared.
    /// </summary>
    public class RespondReserveOrderInfoCReservationDTOViewModel : NotifyObject
    {
        private object viewtag;
        private string mobile;
        private string name;
        private string created;
        private string ontime;
        private string earnest;
        private string expired;
        private string from;
        private string seatid;
        private string mark;
        private string active;
        private string use;
        private string cancelreason;
        private string canceltime;
        private string operatingpersonnel;
        private string room;
        private string seatno;
        private string seatname;
        private string totalprice;
        private string createorderseatno;
        private string createordertime;
        private string autoexpiredtime;
        private Int32 number;
        private string refundmoney;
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
        public RespondReserveOrderInfoCReservationDTOViewModel()
        {
            // Only ViewTag is set at construction, and through its property, so one
            // RaisePropertyChangedEvent call is made; no reservation field gets a default other
            // than null or 0.
            ViewTag = new DynamicViewModel();
        }
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                RaisePropertyChangedEvent("Mobile");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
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
        public string OnTime
        {
            get
            {
                return ontime;
            }
            set
            {
                ontime = value;
                RaisePropertyChangedEvent("OnTime");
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
        public string Expired
        {
            get
            {
                return expired;
            }
            set
            {
                expired = value;
                RaisePropertyChangedEvent("Expired");
            }
        }
        public string From
        {
            get
            {
                return from;
            }
            // From is a contextual keyword only inside query expressions, so it works as an
            // ordinary property name here, and its backing field is the lower-case from.
            set
            {
                from = value;
                RaisePropertyChangedEvent("From");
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
                RaisePropertyChangedEvent("SeatID");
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
        public string Active
        {
            get
            {
                return active;
            }
            // Active and Use are strings, not bools, so nothing here limits them to a fixed set of
            // values, and readers compare them as text.
            set
            {
                active = value;
                RaisePropertyChangedEvent("Active");
            }
        }
        public string Use
        {
            get
            {
                return use;
            }
            set
            {
                use = value;
                RaisePropertyChangedEvent("Use");
            }
        }
        /// <summary>
        /// CancelReason and CancelTime are set independently of Active and Use, and nothing here
        /// clears them when another field changes.
        /// </summary>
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
        public string CancelTime
        {
            get
            {
                return canceltime;
            }
            set
            {
                canceltime = value;
                RaisePropertyChangedEvent("CancelTime");
            }
        }
        public string OperatingPersonnel
        {
            get
            {
                return operatingpersonnel;
            }
            set
            {
                operatingpersonnel = value;
                RaisePropertyChangedEvent("OperatingPersonnel");
            }
        }
        public string Room
        {
            get
            {
                return room;
            }
            set
            {
                room = value;
                RaisePropertyChangedEvent("Room");
            }
        }
        /// <summary>
        /// SeatID, SeatNo, SeatName and CreateOrderSeatNo are four independent strings; setting one
        /// does not update the others, so the holder must keep them consistent.
        /// </summary>
        public string SeatNo
        {
            get
            {
                return seatno;
            }
            set
            {
                seatno = value;
                RaisePropertyChangedEvent("SeatNo");
            }
        }
        public string SeatName
        {
            get
            {
                return seatname;
            }
            set
            {
                seatname = value;
                RaisePropertyChangedEvent("SeatName");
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
        public string CreateOrderSeatNo
        {
            get
            {
                return createorderseatno;
            }
            set
            {
                createorderseatno = value;
                RaisePropertyChangedEvent("CreateOrderSeatNo");
            }
        }
        public string CreateOrderTime
        {
            get
            {
                return createordertime;
            }
            set
            {
                createordertime = value;
                RaisePropertyChangedEvent("CreateOrderTime");
            }
        }
        public string AutoExpiredTime
        {
            get
            {
                return autoexpiredtime;
            }
            set
            {
                autoexpiredtime = value;
                RaisePropertyChangedEvent("AutoExpiredTime");
            }
        }
        public Int32 Number
        {
            get
            {
                return number;
            }
            // Number is the only numeric field; as an Int32 it accepts negative values and 0 with
            // no check.
            set
            {
                number = value;
                RaisePropertyChangedEvent("Number");
            }
        }
        public string RefundMoney
        {
            get
            {
                return refundmoney;
            }
            // RefundMoney is stored separately from Earnest and TotalPrice, and no refund amount
            // is derived from them or limited by them here.
            set
            {
                refundmoney = value;
                RaisePropertyChangedEvent("RefundMoney");
            }
        }
    }

    /// <summary>
    /// One reserved product entry made of three parts, CReserveProduct, CGood and CGoodsKind, each
    /// created by the constructor so that a new entry carries all three.
    /// </summary>
    public class RespondReserveOrderInfoCReserveProductsDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondReserveOrderInfoCReserveProductDTOViewModel creserveproduct;
        private RespondReserveOrderInfoCGoodDTOViewModel cgood;
        private RespondReserveOrderInfoCGoodsKindDTOViewModel cgoodskind;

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

        public RespondReserveOrderInfoCReserveProductsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            creserveproduct = new RespondReserveOrderInfoCReserveProductDTOViewModel();
            cgood = new RespondReserveOrderInfoCGoodDTOViewModel();
            // The three children are written to their fields directly, so only the ViewTag
            // assignment above makes a RaisePropertyChangedEvent call during construction.
            cgoodskind = new RespondReserveOrderInfoCGoodsKindDTOViewModel();
        }

        public RespondReserveOrderInfoCReserveProductDTOViewModel CReserveProduct
        {
            get
            {
                return creserveproduct;
            }
            set
            {
                creserveproduct = value;
                RaisePropertyChangedEvent("CReserveProduct");
            }
        }
        public RespondReserveOrderInfoCGoodDTOViewModel CGood
        {
            get
            {
                return cgood;
            }
            set
            {
                cgood = value;
                RaisePropertyChangedEvent("CGood");
            }
        }
        public RespondReserveOrderInfoCGoodsKindDTOViewModel CGoodsKind
        {
            get
            {
                return cgoodskind;
            }
            // Replacing CGoodsKind, or either sibling, affects only this entry; other entries in
            // the parent list hold their own instances unless the same object is assigned to
            // several of them.
            set
            {
                cgoodskind = value;
                RaisePropertyChangedEvent("CGoodsKind");
            }
        }
    }
}
