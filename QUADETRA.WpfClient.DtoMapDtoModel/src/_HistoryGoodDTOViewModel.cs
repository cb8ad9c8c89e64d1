/*
 * Bindable holders for goods already placed on an order, with input rules on the fields a user
 * edits. HistoryGoodDTOViewModel carries a good's identity, prices and quantities, many state
 * flags, operator details and two ObservableCollections. Its Chooses collection holds
 * HistoryGoodDetailDTOViewModel items, each pairing a HistoryGoodDetailInfoDTOViewModel with a
 * HistoryGoodDetailCountDTOViewModel, and ChooseGoodsDetail holds OrderGoodDetailInfoDTOViewModel
 * items. Price, Weight, Number, CurrentNumber and CurrentCancelNumber carry Required and
 * RegularExpression attributes from System.ComponentModel.DataAnnotations. The setters accept any
 * string, so these rules apply only when something runs DataAnnotations validation on the object.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class HistoryGoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// ViewTag is typed dynamic here, unlike the object-typed ViewTag in the other classes, so
        /// member access on it compiles without a cast and is resolved at run time; it throws then
        /// if the stored value lacks the member, while the backing field stays object.
        /// </summary>
        public dynamic ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public HistoryGoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // Both collections are assigned through their fields, so construction calls
            // RaisePropertyChangedEvent only for ViewTag; they start empty and raise
            // CollectionChanged as items are added or removed.
            this.chooses = new System.Collections.ObjectModel.ObservableCollection<HistoryGoodDetailDTOViewModel>();
            this.choosegoodsdetail = new System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string goodid;
        public string GoodId{ get{ return goodid;}set{ goodid = value; RaisePropertyChangedEvent("GoodId") ; } }
	
        private int categoryid;
        /// <summary>
        /// CategoryId and KitchenSort are ints that default to 0, while CategoryName here and
        /// CategoryID on HistoryGoodDetailInfoDTOViewModel are strings, so mapping between them
        /// needs parsing.
        /// </summary>
        public int CategoryId{ get{ return categoryid;}set{ categoryid = value; RaisePropertyChangedEvent("CategoryId") ; } }
	
        private int kitchensort;
        public int KitchenSort{ get{ return kitchensort;}set{ kitchensort = value; RaisePropertyChangedEvent("KitchenSort") ; } }
	
        private string categoryname;
        public string CategoryName{ get{ return categoryname;}set{ categoryname = value; RaisePropertyChangedEvent("CategoryName") ; } }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
	
        private string price;
        /// <summary>
        /// The pattern accepts a number with at least one non-zero digit, with or without a
        /// fraction: "12", "0.5" and "1.0" pass, while "0", "0.0", ".5" and "-1" fail.
        /// RequiredAttribute rejects null, empty or whitespace-only text, and
        /// RegularExpressionAttribute counts null or empty as valid, so both attributes are needed
        /// to reject a blank price.
        /// </summary>
        [Required(ErrorMessage = "请输入价格")]
        [RegularExpression(@"^(([0-9]+\.[0-9]*[1-9][0-9]*)|([0-9]*[1-9][0-9]*\.[0-9]+)|([0-9]*[1-9][0-9]*))$", ErrorMessage = "请输入小数")]
        public string Price{ get{ return price;}set{ price = value; RaisePropertyChangedEvent("Price") ; } }
	
        private string weight;
        /// <summary>
        /// The pattern needs exactly one digit, a dot and then one or two digits: "2.5", "0.75" and
        /// "0.00" pass, while "2", "12.5" and "2.555" fail.
        /// </summary>
        [Required(ErrorMessage = "请输入重量")]
        [RegularExpression(@"^\d(\.\d{1,2})$", ErrorMessage = "请输入小数")]
        public string Weight{ get{ return weight;}set{ weight = value; RaisePropertyChangedEvent("Weight") ; } }
	
        private string number;
        /// <summary>
        /// The pattern allows digits only, with at least one non-zero digit: "3", "10" and "007"
        /// pass, while "0", "1.5" and "-2" fail, and blank input is left to Required.
        /// </summary>
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入数字")]
        public string Number{ get{ return number;}set{ number = value; RaisePropertyChangedEvent("Number") ; } }
	
        private string icon;
        public string Icon{ get{ return icon;}set{ icon = value; RaisePropertyChangedEvent("Icon") ; } }
	
        private string status;
        public string Status{ get{ return status;}set{ status = value; RaisePropertyChangedEvent("Status") ; } }
	
        private string mark;
        public string Mark{ get{ return mark;}set{ mark = value; RaisePropertyChangedEvent("Mark") ; } }
	
        private int huacai_state;
        /// <summary>
        /// Huacai_State (an int) and IsHuaCai (a bool) are stored separately, and setting one never
        /// updates the other.
        /// </summary>
        public int Huacai_State{ get{ return huacai_state;}set{ huacai_state = value; RaisePropertyChangedEvent("Huacai_State") ; } }
	
        private bool ishuacai;
        public bool IsHuaCai{ get{ return ishuacai;}set{ ishuacai = value; RaisePropertyChangedEvent("IsHuaCai") ; } }
	
        private string kindid;
        public string KindId{ get{ return kindid;}set{ kindid = value; RaisePropertyChangedEvent("KindId") ; } }
	
        private string goods_type;
        public string Goods_type{ get{ return goods_type;}set{ goods_type = value; RaisePropertyChangedEvent("Goods_type") ; } }
	
        private int isprintkitchen;
        /// <summary>
        /// IsPrintKitchen is an int rather than a bool, so the setter stores any integer, not just
        /// 0 or 1.
        /// </summary>
        public int IsPrintKitchen{ get{ return isprintkitchen;}set{ isprintkitchen = value; RaisePropertyChangedEvent("IsPrintKitchen") ; } }
	
        private string reminder_status;
        public string Reminder_Status{ get{ return reminder_status;}set{ reminder_status = value; RaisePropertyChangedEvent("Reminder_Status") ; } }
	
        private string goodsn;
        public string GoodSn{ get{ return goodsn;}set{ goodsn = value; RaisePropertyChangedEvent("GoodSn") ; } }
	
        private string unit;
        public string Unit{ get{ return unit;}set{ unit = value; RaisePropertyChangedEvent("Unit") ; } }

        private bool isnothistory;
        /// <summary>
        /// IsNotHistory through AlterPrice are independent bools that start false; no setter sets
        /// or clears another, so pairs such as IsGive and IsCancelGive both being true are not
        /// prevented here.
        /// </summary>
        public bool IsNotHistory { get { return isnothistory; } set { isnothistory = value; RaisePropertyChangedEvent("IsNotHistory"); } }

        private bool ismodify;
        public bool IsModify { get { return ismodify; } set { ismodify = value; RaisePropertyChangedEvent("IsModify"); } }

        private string action;
        public string Action { get { return action; } set { action = value; RaisePropertyChangedEvent("Action"); } }

        private bool isgive;
        public bool IsGive { get { return isgive; } set { isgive = value; RaisePropertyChangedEvent("IsGive"); } }

        private bool isdelete;
        public bool IsDelete { get { return isdelete; } set { isdelete = value; RaisePropertyChangedEvent("IsDelete"); } }

        private bool iscancelgive;
        public bool IsCancelGive { get { return iscancelgive; } set { iscancelgive = value; RaisePropertyChangedEvent("IsCancelGive"); } }

        private bool isselected;
        public bool IsSelected { get { return isselected; } set { isselected = value; RaisePropertyChangedEvent("IsSelected"); } }

        private bool alterprice;
        public bool AlterPrice { get { return alterprice; } set { alterprice = value; RaisePropertyChangedEvent("AlterPrice"); } }

        private int index;
        /// <summary>
        /// Index defaults to 0, and the setter stores any int without range checks.
        /// </summary>
        public int Index { get { return index; } set { index = value; RaisePropertyChangedEvent("Index"); } }

        private string retailnumber;
        public string RetailNumber { get { return retailnumber; } set { retailnumber = value; RaisePropertyChangedEvent("RetailNumber"); } }

        private string currentnumber;
        /// <summary>
        /// CurrentNumber and CurrentCancelNumber use the same positive whole-number rule as Number;
        /// nothing here compares them with Number, so a cancel count larger than the ordered count
        /// still passes these attributes.
        /// </summary>
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入整数")]
        public string CurrentNumber { get { return currentnumber; } set { currentnumber = value; RaisePropertyChangedEvent("CurrentNumber"); } }

        private string currentcancelnumber;
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入整数")]
        public string CurrentCancelNumber { get { return currentcancelnumber; } set { currentcancelnumber = value; RaisePropertyChangedEvent("CurrentCancelNumber"); } }

        private string sn;
        public string Sn { get { return sn; } set { sn = value; RaisePropertyChangedEvent("Sn"); } }


        private System.Collections.ObjectModel.ObservableCollection<HistoryGoodDetailDTOViewModel> chooses;
        /// <summary>
        /// Assigning a new collection to Chooses calls RaisePropertyChangedEvent, but handlers that
        /// were attached to the old collection's CollectionChanged stay on the old instance.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HistoryGoodDetailDTOViewModel> Chooses { get { return chooses; } set { chooses = value; RaisePropertyChangedEvent("Chooses"); } }

	
        private string auditid;
        public string AuditId{ get{ return auditid;}set{ auditid = value; RaisePropertyChangedEvent("AuditId") ; } }
	
        private string remindertimes;
        public string ReminderTimes{ get{ return remindertimes;}set{ remindertimes = value; RaisePropertyChangedEvent("ReminderTimes") ; } }
	
        private string operatefrom;
        public string OperateFrom{ get{ return operatefrom;}set{ operatefrom = value; RaisePropertyChangedEvent("OperateFrom") ; } }
	
        private string operatestaffid;
        public string OperateStaffId{ get{ return operatestaffid;}set{ operatestaffid = value; RaisePropertyChangedEvent("OperateStaffId") ; } }
	
        private string operateuserid;
        public string OperateUserId{ get{ return operateuserid;}set{ operateuserid = value; RaisePropertyChangedEvent("OperateUserId") ; } }
	
        private string operateremark;
        public string OperateRemark{ get{ return operateremark;}set{ operateremark = value; RaisePropertyChangedEvent("OperateRemark") ; } }
		
        private System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel> choosegoodsdetail;
        /// <summary>
        /// ChooseGoodsDetail is kept apart from Chooses, and nothing here keeps the two collections
        /// in step when items are added to either.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel> ChooseGoodsDetail{ get{ return choosegoodsdetail;}set{ choosegoodsdetail = value; RaisePropertyChangedEvent("ChooseGoodsDetail") ; } }

       private bool joinstore;
       /// <summary>
       /// 是否加入库存
       /// </summary>
       public bool JoinStore { get { return joinstore; } set { joinstore = value; RaisePropertyChangedEvent("JoinStore"); } }

       /// <summary>
       /// Has_Component is an int here, while FoodCGoodDTOViewModel uses a bool HasComponent, so
       /// mapping between them needs a conversion rule.
       /// </summary>
       private int has_component;
       /// <summary>
       /// 是否有配菜类型
       /// </summary>
       public int Has_Component { get { return has_component; } set { has_component = value; RaisePropertyChangedEvent("Has_Component"); } }

       /// <summary>
       /// MemberPrice is a decimal defaulting to 0, so arithmetic on it is exact in base ten: 0.1m
       /// + 0.2m gives exactly 0.3m, unlike the double prices in the other classes.
       /// </summary>
       private decimal memberprice;
       /// <summary>
       /// 会员价格
       /// </summary>
       public decimal MemberPrice { get { return memberprice; } set { memberprice = value; RaisePropertyChangedEvent("MemberPrice"); } }

       private string member_price_type;
       /// <summary>
       /// 会员价格方式
       /// </summary>
       public string Member_price_type { get { return member_price_type; } set { member_price_type = value; RaisePropertyChangedEvent("Member_price_type"); } }

       private string kind_member_price_type;
       /// <summary>
       /// 口味会员价格方式
       /// </summary>
       public string Kind_Member_Price_Type { get { return kind_member_price_type; } set { kind_member_price_type = value; RaisePropertyChangedEvent("Kind_Member_Price_Type"); } }

       private bool is_temp_goods;
       /// <summary>
       /// 是否临时商品
       /// </summary>
       public bool Is_temp_goods { get { return is_temp_goods; } set { is_temp_goods = value; RaisePropertyChangedEvent("Is_temp_goods"); } }
    }
	
    /// <summary>
    /// One entry of Chooses: its constructor creates DetailInfo and CountInfo through fields, so
    /// each new entry holds two non-null parts, and only the ViewTag assignment calls
    /// RaisePropertyChangedEvent during construction.
    /// </summary>
    public class HistoryGoodDetailDTOViewModel : NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public HistoryGoodDetailDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            this.detailinfo = new HistoryGoodDetailInfoDTOViewModel();
            this.countinfo = new HistoryGoodDetailCountDTOViewModel();
        }
		
        private HistoryGoodDetailInfoDTOViewModel detailinfo;
        public HistoryGoodDetailInfoDTOViewModel DetailInfo{ get{ return detailinfo;}set{ detailinfo = value; RaisePropertyChangedEvent("DetailInfo") ; } }
		
        private HistoryGoodDetailCountDTOViewModel countinfo;
        public HistoryGoodDetailCountDTOViewModel CountInfo{ get{ return countinfo;}set{ countinfo = value; RaisePropertyChangedEvent("CountInfo") ; } }
    }
	
    /// <summary>
    /// All ids here, including CategoryID and UnitID, are strings, and the uppercase ID spelling is
    /// used both in the property names and in the strings passed to RaisePropertyChangedEvent.
    /// </summary>
    public class HistoryGoodDetailInfoDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public HistoryGoodDetailInfoDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
	
        private string unit;
        public string Unit{ get{ return unit;}set{ unit = value; RaisePropertyChangedEvent("Unit") ; } }
	
        private string categoryid;
        public string CategoryID{ get{ return categoryid;}set{ categoryid = value; RaisePropertyChangedEvent("CategoryID") ; } }
	
        private string categoryname;
        public string CategoryName{ get{ return categoryname;}set{ categoryname = value; RaisePropertyChangedEvent("CategoryName") ; } }
	
        private string kindsid;
        public string KindsId{ get{ return kindsid;}set{ kindsid = value; RaisePropertyChangedEvent("KindsId") ; } }
	
        private string retailtotal;
        public string RetailTotal{ get{ return retailtotal;}set{ retailtotal = value; RaisePropertyChangedEvent("RetailTotal") ; } }
	
        private string unitid;
        public string UnitID{ get{ return unitid;}set{ unitid = value; RaisePropertyChangedEvent("UnitID") ; } }

        private bool isselect;
        /// <summary>
        /// The selection flag here is named IsSelect, not IsSelected as on HistoryGoodDTOViewModel,
        /// so a binding or template shared by the two types must use each name as written.
        /// </summary>
        public bool IsSelect { get { return isselect; } set { isselect = value; RaisePropertyChangedEvent("IsSelect"); } }
    }
}
