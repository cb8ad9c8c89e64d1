/*
 * Holds the form data for sending coupons. The voucher and member-level choices are offered as
 * ID/Name lists, alongside the chosen VoucherID, the target MobileNos or member levels, an Offday
 * value, a VipNum and several bool switches. The two option lists start empty, every other field
 * starts null or false, and each setter raises a change event named after its property.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondSendCouponDTOViewModel : NotifyObject
    {
        public RespondSendCouponDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            // Both option lists are plain List instances, so filling them after binding raises no
            // notification; assign a new list through the setter for a bound view to refresh.
            this.voucherarray = new List<RespondSendCouponElementDTOViewModel>();
            this.memberlevelarray = new List<RespondSendCouponElementDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private List<RespondSendCouponElementDTOViewModel> voucherarray;
        public List<RespondSendCouponElementDTOViewModel> VoucherArray
        {
            get { return this.voucherarray; }
            set { this.voucherarray = value; RaisePropertyChangedEvent("VoucherArray"); }
        }
        private List<RespondSendCouponElementDTOViewModel> memberlevelarray;
        public List<RespondSendCouponElementDTOViewModel> MemberLevelArray
        {
            get { return this.memberlevelarray; }
            set { this.memberlevelarray = value; RaisePropertyChangedEvent("MemberLevelArray"); }
        }
        /// <summary>
        /// VoucherID is a bare string; nothing here checks that it matches an entry in
        /// VoucherArray.
        /// </summary>
        private string voucherid;
        public string VoucherID
        {
            get { return this.voucherid; }
            set { this.voucherid = value; RaisePropertyChangedEvent("VoucherID"); }
        }
        /// <summary>
        /// MobileNos holds all the numbers in one string; this class does no splitting or format
        /// checking on it.
        /// </summary>
        private string mobilenos;
        public string MobileNos
        {
            get { return this.mobilenos; }
            set { this.mobilenos = value; RaisePropertyChangedEvent("MobileNos"); }
        }
        /// <summary>
        /// ToMemberLevel and AllMemberLevel are independent strings, with no check against
        /// MemberLevelArray or against each other.
        /// </summary>
        private string tomemberlevel;
        public string ToMemberLevel
        {
            get { return this.tomemberlevel; }
            set { this.tomemberlevel = value; RaisePropertyChangedEvent("ToMemberLevel"); }
        }
        private string allmemberlevel;
        public string AllMemberLevel
        {
            get { return this.allmemberlevel; }
            set { this.allmemberlevel = value; RaisePropertyChangedEvent("AllMemberLevel"); }
        }
        private string offday;
        public string Offday
        {
            get { return this.offday; }
            set { this.offday = value; RaisePropertyChangedEvent("Offday"); }
        }
        private bool tomember;
        public bool ToMember
        {
            get { return this.tomember; }
            set { this.tomember = value; RaisePropertyChangedEvent("ToMember"); }
        }
        private string vipnum;
        public string VipNum
        {
            get { return this.vipnum; }
            set { this.vipnum = value; RaisePropertyChangedEvent("VipNum"); }
        }
        private bool sendtype;
        public bool SendType
        {
            get { return this.sendtype; }
            set { this.sendtype = value; RaisePropertyChangedEvent("SendType"); }
        }
        /// <summary>
        /// Model1, Model2 and Model3 are separate bools, and nothing here keeps only one of them
        /// true. Any exclusivity must come from the code or view that sets them.
        /// </summary>
        private bool model1;
        public bool Model1
        {
            get { return this.model1; }
            set { this.model1 = value; RaisePropertyChangedEvent("Model1"); }
        }
        private bool model2;
        public bool Model2
        {
            get { return this.model2; }
            set { this.model2 = value; RaisePropertyChangedEvent("Model2"); }
        }
        private bool model3;
        public bool Model3
        {
            get { return this.model3; }
            set { this.model3 = value; RaisePropertyChangedEvent("Model3"); }
        }
    }
}
