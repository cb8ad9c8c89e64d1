/*
 * Holds the shift-handover (交班) figures in property-change-notifying objects for the WPF client.
 * Most values are either an element that pairs a name with a text value, or a composite that nests
 * such elements, lists of them, and custom sections. Request classes carry plain ints, bools and
 * strings instead. Every class derives from NotifyObject, and each property setter stores its
 * value and then calls RaisePropertyChangedEvent with the property's name. Each constructor first
 * sets ViewTag to a new DynamicViewModel; about half of the constructors also create their child
 * objects directly in the backing fields, so nested paths start non-null. Nothing here computes,
 * parses or validates a figure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace DtoMapDtoModel
{
    #region ==HandOverItemDTOViewModel ==
    /// <summary>
    ///  交班项DTOViewModel
    /// </summary>
    public class HandOverItemDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Backing store for ViewTag. It is typed as Object, so the setter accepts the
        /// DynamicViewModel from the constructor, null, or any other object without a type check.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            // The getter returns the stored reference as is, so callers share the same tag object
            // rather than receiving a copy.
            get { return viewtag; }
            set
            {
                viewtag = value;
                // The notification fires on every assignment, including re-assigning the same
                // reference, because no equality check is made. The string literal must stay
                // identical to the property name when renaming, or listeners keyed on the name
                // stop matching.
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        ///交班项目的默认值
        ///</summary>
        public HandOverItemDTOViewModel()
        {
            // ViewTag is set through its property, so construction raises one ViewTag
            // notification. The element slots below are written straight to their fields and raise
            // none, because no listener can be attached yet.
            ViewTag = new DynamicViewModel();
            // Each of the nineteen element slots gets its own instance, so a path such as
            // Balance.ElementValue resolves on a fresh object instead of null. With this object's
            // own tag and the Custom section's tag, one construction allocates twenty-one
            // DynamicViewModel instances.
            balance = new RespondHandOverElementDTOViewModel();
            total = new RespondHandOverElementDTOViewModel();
            invoice = new RespondHandOverElementDTOViewModel();
            cash = new RespondHandOverElementDTOViewModel();
            bank = new RespondHandOverElementDTOViewModel();
            card = new RespondHandOverElementDTOViewModel();
            online = new RespondHandOverElementDTOViewModel();
            wxpay = new RespondHandOverElementDTOViewModel();
            alipay = new RespondHandOverElementDTOViewModel();
            // Custom is the one slot of a different type. Its constructor also creates an empty
            // Items collection, so the custom section starts with zero entries rather than a null
            // list.
            custom = new RespondCustomElementDTOViewModel();
            frontbusinessrealprice = new RespondHandOverElementDTOViewModel();
            memberrechargereal = new RespondHandOverElementDTOViewModel();
            deposittotal = new RespondHandOverElementDTOViewModel();
            depositunsubscribetotal = new RespondHandOverElementDTOViewModel();
            debttotal = new RespondHandOverElementDTOViewModel();
            refundtotal = new RespondHandOverElementDTOViewModel();
            nonoperatingincometotal = new RespondHandOverElementDTOViewModel();
            nonoperatingexpend = new RespondHandOverElementDTOViewModel();
            nodonetotalprice = new RespondHandOverElementDTOViewModel();
            // Cashcoupon is the last slot created here. A new slot needs both an initializer in
            // this constructor and a property below; without the initializer its getter returns
            // null until a caller assigns one.
            cashcoupon = new RespondHandOverElementDTOViewModel();
           
        }

        #region   当前余额===
        /// <summary>
        /// Holds one element reference. Assigning a new element replaces it, and anything that
        /// captured the old instance keeps reading the old values.
        /// </summary>
        private RespondHandOverElementDTOViewModel balance;
        /// <summary>
        /// 当前余额 名称含 合计/余额 的字符
        /// </summary>
        public RespondHandOverElementDTOViewModel Balance
        {
            get { return balance; }
            set
            {
                 // A null value is stored as given. After that, a nested path like Balance.Name
                 // has nothing to resolve against until another element is assigned.
                 balance= value;
                 // Only the Balance name is raised. Changing Name or ElementValue on the existing
                 // element raises notifications on that element, not here.
                 RaisePropertyChangedEvent("Balance");
            }
        }
        #endregion

        #region   合计
        /// <summary>
        /// Total and Balance are separate instances created in the constructor, and setting one
        /// never touches the other. Their identical summaries do not make them the same value.
        /// </summary>
        private RespondHandOverElementDTOViewModel  total;
        /// <summary>
        /// 合计 名称含 合计/余额 的字符
        /// </summary>
        public RespondHandOverElementDTOViewModel Total
        {
            get { return  total; }
            set
            {
                // Replacing Total does not recompute anything from the payment slots. The
                // composite stores whatever element is assigned, so keeping it consistent with
                // Cash, Card and the others is the caller's job.
                total = value;
                RaisePropertyChangedEvent("Total");
            }
        }
        #endregion

        #region   发票
        /// <summary>
        /// Invoice uses the same element type as the payment slots. It is distinguished only by
        /// this property and by the Name the element carries.
        /// </summary>
        private RespondHandOverElementDTOViewModel  invoice;
        /// <summary>
        /// 发票 
        /// </summary>
        public RespondHandOverElementDTOViewModel Invoice
        {
            get { return invoice; }
            set
            {
                invoice = value;
                RaisePropertyChangedEvent("Invoice");
            }
        }
        #endregion

        #region    现金
        /// <summary>
        /// Cash, Bank, Card, Online, Wxpay and Alipay all share one element type with no field
        /// naming the payment kind. Assigning an element to the wrong property would therefore
        /// mislabel the amount without any error.
        /// </summary>
        private RespondHandOverElementDTOViewModel cash;
        /// <summary>
        /// 现金
        /// </summary>
        public RespondHandOverElementDTOViewModel Cash
        {
            get { return cash; }
            set
            {
                // The stored reference is the caller's element itself, so later edits the caller
                // makes to that element show up through Cash as well.
                cash = value;
                RaisePropertyChangedEvent("Cash");
            }
        }
        #endregion

        #region  银行汇款
        /// <summary>
        /// Bank starts as its own empty element. Its Name and ElementValue are null until a caller
        /// fills them or assigns a populated element.
        /// </summary>
        private RespondHandOverElementDTOViewModel bank;
        /// <summary>
        /// 银行汇款
        /// </summary>
        public RespondHandOverElementDTOViewModel Bank
        {
            get { return bank; }
            set
            {
                bank = value;
                RaisePropertyChangedEvent("Bank");
            }
        }
        #endregion


        #region   银行刷卡
        /// <summary>
        /// Card is independent of Bank and Online; nothing here sums or cross-checks the
        /// bank-related slots.
        /// </summary>
        private RespondHandOverElementDTOViewModel  card;
        /// <summary>
        /// 银行刷卡
        /// </summary>
        public RespondHandOverElementDTOViewModel Card
        {
            get { return card; }
            set
            {
                card = value;
                RaisePropertyChangedEvent("Card");
            }
        }
        #endregion

        #region  网上银行
        /// <summary>
        /// Online follows the same pattern as the other payment slots: it is pre-created in the
        /// constructor, and its setter replaces the reference and raises "Online".
        /// </summary>
        private RespondHandOverElementDTOViewModel online;
        /// <summary>
        /// 网上银行
        /// </summary>
        public RespondHandOverElementDTOViewModel Online
        {
            get { return online; }
            set
            {
                online = value;
                RaisePropertyChangedEvent("Online");
            }
        }
        #endregion
 
        #region  微信支付
        /// <summary>
        /// The property is spelled Wxpay, with one capital. Binding paths and the notification
        /// literal must use exactly that casing.
        /// </summary>
        private RespondHandOverElementDTOViewModel wxpay;
        /// <summary>
        /// 微信支付
        /// </summary>
        public RespondHandOverElementDTOViewModel Wxpay
        {
            get { return wxpay; }
            set
            {
                wxpay = value;
                RaisePropertyChangedEvent("Wxpay");
            }
        }
        #endregion

        #region   支付宝支付
        /// <summary>
        /// Alipay is the last of the payment-method slots. Like Wxpay, it exists on this composite
        /// but not on the log items class further down.
        /// </summary>
        private RespondHandOverElementDTOViewModel alipay;
        /// <summary>
        ///  支付宝支付
        /// </summary>
        public RespondHandOverElementDTOViewModel Alipay
        {
            get { return alipay; }
            set
            {
                alipay = value;
                RaisePropertyChangedEvent("Alipay");
            }
        }
        #endregion

        #region    自定义项
        /// <summary>
        /// Unlike the other slots, Custom holds a name plus a collection of elements. This lets one
        /// property carry a variable number of user-defined lines.
        /// </summary>
        private RespondCustomElementDTOViewModel custom;
        /// <summary>
        /// 自定义
        /// </summary>
        public RespondCustomElementDTOViewModel Custom
        {
            get { return custom; }
            set
            {
                // Assigning a new custom object swaps out its whole Items collection with it.
                // Adding to Custom.Items instead keeps this reference and is reported by the
                // collection's own CollectionChanged event, not by this setter.
                custom = value;
                RaisePropertyChangedEvent("Custom");
            }
        }
        #endregion

        #region  前台营业实收
        /// <summary>
        /// The property name is FrontBusinessRealPrice while the field is all lower case. Only the
        /// string passed to RaisePropertyChangedEvent has to match the property.
        /// </summary>
        private RespondHandOverElementDTOViewModel  frontbusinessrealprice;
        /// <summary>
        /// 前台营业实收
        /// </summary>
        public RespondHandOverElementDTOViewModel  FrontBusinessRealPrice
        {
            get { return frontbusinessrealprice; }
            set
            {
                frontbusinessrealprice = value;
                RaisePropertyChangedEvent("FrontBusinessRealPrice");
            }
        }
        #endregion

        #region   会员充值实收
        /// <summary>
        /// MemberRechargeReal, like FrontBusinessRealPrice, carries its amount as text inside the
        /// element's ElementValue, not as a number.
        /// </summary>
        private RespondHandOverElementDTOViewModel  memberrechargereal;
        /// <summary>
        /// 会员充值实收
        /// </summary>
        public RespondHandOverElementDTOViewModel MemberRechargeReal
        {
            get { return memberrechargereal; }
            set
            {
                memberrechargereal = value;
                RaisePropertyChangedEvent("MemberRechargeReal");
            }
        }
        #endregion

        #region  预订定金
        /// <summary>
        /// DepositTotal and DepositUnsubscribeTotal are separate slots. Nothing subtracts one from
        /// the other here, so any net deposit figure has to be derived elsewhere.
        /// </summary>
        private RespondHandOverElementDTOViewModel  deposittotal;
        /// <summary>
        /// 预订定金
        /// </summary>
        public RespondHandOverElementDTOViewModel DepositTotal
        {
            get { return deposittotal; }
            set
            {
                deposittotal = value;
                RaisePropertyChangedEvent("DepositTotal");
            }
        }
        #endregion

        #region 预订定金取消退款
        /// <summary>
        /// The notification literal is "DepositUnsubscribeTotal". It must track the property name
        /// exactly, including the capital U.
        /// </summary>
        private RespondHandOverElementDTOViewModel depositunsubscribetotal;
        /// <summary>
        /// 预订定金取消退款
        /// </summary>
        public RespondHandOverElementDTOViewModel DepositUnsubscribeTotal
        {
            get { return depositunsubscribetotal; }
            set
            {
                depositunsubscribetotal = value;
                RaisePropertyChangedEvent("DepositUnsubscribeTotal");
            }
        }
        #endregion

        #region   营业欠账
        /// <summary>
        /// DebtTotal is a single element here, while the UI-facing class below keeps debt as a
        /// collection of strings. Mapping between them needs an explicit conversion.
        /// </summary>
        private RespondHandOverElementDTOViewModel debttotal;
        /// <summary>
        /// 营业欠账
        /// </summary>
        public RespondHandOverElementDTOViewModel DebtTotal
        {
            get { return debttotal; }
            set
            {
                debttotal = value;
                RaisePropertyChangedEvent("DebtTotal");
            }
        }
        #endregion

        #region   营业退款
        /// <summary>
        /// RefundTotal holds one element. The per-entry refund lines live in the list and
        /// collection classes further down, not here.
        /// </summary>
        private RespondHandOverElementDTOViewModel refundtotal;
        /// <summary>
        /// 营业退款
        /// </summary>
        public RespondHandOverElementDTOViewModel RefundTotal
        {
            get { return refundtotal; }
            set
            {
                refundtotal = value;
                RaisePropertyChangedEvent("RefundTotal");
            }
        }
        #endregion

        #region    非营业收入
        /// <summary>
        /// The property is spelled NonoperatingIncomeTotal with a lower-case o in "operating".
        /// Binding paths must use that exact spelling.
        /// </summary>
        private RespondHandOverElementDTOViewModel nonoperatingincometotal;
        /// <summary>
        /// 非营业收入
        /// </summary>
        public RespondHandOverElementDTOViewModel  NonoperatingIncomeTotal
        {
            get { return nonoperatingincometotal; }
            set
            {
                nonoperatingincometotal = value;
                RaisePropertyChangedEvent("NonoperatingIncomeTotal");
            }
        }
        #endregion

        #region   非营业开支
        /// <summary>
        /// NonoperatingExpend has no "Total" suffix, unlike its income counterpart. The
        /// notification literal repeats that exact name.
        /// </summary>
        private RespondHandOverElementDTOViewModel nonoperatingexpend;
        /// <summary>
        /// 非营业开支
        /// </summary>
        public RespondHandOverElementDTOViewModel NonoperatingExpend
        {
            get { return nonoperatingexpend; }
            set
            {
                nonoperatingexpend = value;
                RaisePropertyChangedEvent("NonoperatingExpend");
            }
        }
        #endregion

        #region    无匹配流水项
        /// <summary>
        /// The property's casing, NodonetotalPrice, is unusual. The string raised below uses the
        /// same casing, and any binding path must match it exactly.
        /// </summary>
        private RespondHandOverElementDTOViewModel  nodonetotalprice;
        /// <summary>
        /// 无匹配
        /// </summary>
        public RespondHandOverElementDTOViewModel NodonetotalPrice
        {
            get { return nodonetotalprice; }
            set
            {
                nodonetotalprice = value;
                // The literal has to stay in step with the odd casing above. A corrected spelling
                // in only one of the two places would break notification for this property.
                RaisePropertyChangedEvent("NodonetotalPrice");
            }
        }
        #endregion

        #region 代金券
        /// <summary>
        /// Cashcoupon is created in the constructor like the other slots, so
        /// CashCoupon.ElementValue is readable, as null, immediately after construction.
        /// </summary>
        private RespondHandOverElementDTOViewModel cashcoupon;
        /// <summary>
        /// 代金券
        /// </summary>
        public RespondHandOverElementDTOViewModel CashCoupon
        {
            get { return cashcoupon; }
            set
            {
                // Each setter in this class follows the same sequence: store the value first, then
                // raise the notification. Listeners reacting to the event therefore already read
                // the new value.
                cashcoupon = value;
                RaisePropertyChangedEvent("CashCoupon");
            }
        }
        #endregion

    }
    #endregion

    #region ==NewRespondDTOViewModel==
    /// <summary>
    /// Pairs a category name with a list of text lines. Only ViewTag is created by the constructor.
    /// </summary>
    public class NewRespondDTOViewModel:NotifyObject
    {
        /// <summary>
        /// This is the same ViewTag pattern as the other classes: an object-typed field that the
        /// constructor fills with a DynamicViewModel.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// Name and Items are left null here, unlike the composites that pre-create their children.
        /// Code that enumerates Items must assign it first or check for null.
        /// </summary>
        public NewRespondDTOViewModel()
        {
            // Setting ViewTag through the property raises a notification during construction,
            // before any listener can have subscribed.
            ViewTag = new DynamicViewModel();
        }

        #region  	前台营业大类名称
        /// <summary>
        /// Null until assigned. No default label is supplied.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
        #endregion

        #region  簿记流水的详细
        /// <summary>
        /// This is a plain List&lt;string&gt;. Adding or removing lines raises nothing; only
        /// replacing the whole list through the setter produces a notification.
        /// </summary>
        private List<string> items;
        public List<string> Items
        {
            get { return items; }
            set
            {
                // The caller's list instance is stored directly, so later changes the caller makes
                // to it are visible here but unannounced.
                items = value;
                RaisePropertyChangedEvent("Items");
            }

        }
        #endregion

    }
    #endregion

    #region ==RespondHandOverElementDTOViewModel==
    ///<summary>
    ///  交班项 标签+值 元素对应的DTOViewModel类
    ///</summary>
    public class RespondHandOverElementDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Declared with the keyword object, which is the same type as the Object used in other
        /// classes of this file.
        /// </summary>
        private object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        ///交班项元素对象 的默认值
        ///</summary>
        public RespondHandOverElementDTOViewModel()
        {
            // Many composites here create several of these, so each element construction allocates
            // its own DynamicViewModel. Element tags are never shared between slots.
            ViewTag = new DynamicViewModel();
        }

        #region  交班项元素名称
        /// <summary>
        /// The label half of the label-plus-value pair named in the class summary. It is null until
        /// set.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
        #endregion

        #region  交班项元素值
        /// <summary>
        /// The value is kept as a string, not a number. Text such as "12.50" is stored exactly as
        /// given, with no rounding or format check, and any arithmetic across elements first
        /// requires parsing.
        /// </summary>
        private string elementvalue;
        public string ElementValue
        {
            get { return elementvalue; }
            set
            {
                // An empty string and null are both stored unchanged, and the two are not
                // distinguished or normalised here.
                elementvalue = value;
                RaisePropertyChangedEvent("ElementValue");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondCustomElementDTOViewModel==
    ///<summary>
    /// 自定义类型的扩展DTOViewModel类
    ///</summary>
    public class RespondCustomElementDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Backing field for this section's tag. This class is the only one that the
        /// element-holding composites nest as their Custom slot.
        /// </summary>
        private object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        ///自定义类型的扩展 的默认值
        ///</summary>
        public RespondCustomElementDTOViewModel()
        {
            // ViewTag is set first through the property; Items is then written directly to its
            // field, so only ViewTag raises a notification during construction.
            ViewTag = new DynamicViewModel();
            // Items starts as an empty ObservableCollection, so a view bound to it sees zero rows
            // rather than null. Entries added later are announced by the collection's
            // CollectionChanged event.
            items = new ObservableCollection<RespondHandOverElementDTOViewModel>();
        }

        #region  自定义类别名
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
        #endregion

        #region  自定义Values
        /// <summary>
        /// Holds element view models, so each custom line has its own Name and ElementValue, just
        /// like the fixed slots.
        /// </summary>
        private   ObservableCollection<RespondHandOverElementDTOViewModel> items;
        public  ObservableCollection<RespondHandOverElementDTOViewModel> Items
        {
            get { return items; }
            set
            {
                // Replacing the collection raises "Items". A listener still subscribed to the old
                // collection's CollectionChanged keeps watching the old one.
                items = value;
                RaisePropertyChangedEvent("Items");
            }
        }
        #endregion


    }
    #endregion

    #region ==RequestHandOverOutLineDTOViewModel==
    /// <summary>
    ///  交班提要(金额 单位元) 的DTOViewModel
    /// </summary>
    public class RequestHandOverOutLineDTOViewModel:NotifyObject
    {
        /// <summary>
        /// Backing field for the request's tag. The request itself carries only strings and ints.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        ///交班提要(金额 单位元) 的默认值
        ///</summary>
        public RequestHandOverOutLineDTOViewModel()
        {
            // Only ViewTag is set. The two money strings stay null, and all nine int fields start
            // at 0.
            ViewTag = new DynamicViewModel();
        }

        #region  上版交班余额
        /// <summary>
        /// Stored as a string, while the section fields below are ints. The yuan unit named in the
        /// class summary applies to this text, which has no numeric validation.
        /// </summary>
        private string  remainmoney;
        /// <summary>
        /// 上版交班余额
        /// </summary>
        public string RemainMoney
        {
            get { return remainmoney; }
            set
            {
                remainmoney = value;
                RaisePropertyChangedEvent("RemainMoney");
            }
        }
        #endregion

        #region  本次收款余额
        /// <summary>
        /// SubmitMoney, like RemainMoney, is text. Nothing here relates the two amounts or checks
        /// that they parse.
        /// </summary>
        private string  submitmoney;
        /// <summary>
        /// 本次收款余额
        /// </summary>
        public string SubmitMoney
        {
            get { return submitmoney; }
            set
            {
                submitmoney = value;
                RaisePropertyChangedEvent("SubmitMoney");
            }
        }
        #endregion

        #region  汇总
        /// <summary>
        /// An int rather than a bool, whereas the log-print request below uses bools for sections
        /// with the same names. Left unset, it reads as 0.
        /// </summary>
        private int  confluence;
        /// <summary>
        /// 汇总
        /// </summary>
        public int Confluence
        {
            get { return confluence; }
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        #endregion

        #region  前台营业
        /// <summary>
        /// FrontBusiness is an int in both this request and the print-preparation request, so
        /// values copy between them without conversion.
        /// </summary>
        private int  frontbusiness;
        /// <summary>
        /// 前台营业
        /// </summary>
        public int FrontBusiness
        {
            get { return frontbusiness; }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }
        #endregion

        #region  会员充值
        /// <summary>
        /// MemberRecharge defaults to 0. Assigning the same value again still raises a
        /// notification.
        /// </summary>
        private int  memberrecharge;
        /// <summary>
        /// 会员充值
        /// </summary>
        public int MemberRecharge
        {
            get { return memberrecharge; }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }
        #endregion

        #region  预订定金
        /// <summary>
        /// Deposit holds no separate refund counterpart here, unlike the response classes that
        /// split deposit and deposit refund.
        /// </summary>
        private int  deposit;
        /// <summary>
        /// 预订定金
        /// </summary>
        public int Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }
        #endregion

        #region  营业欠账
        /// <summary>
        /// Debt is an int here, an element in HandOverItemDTOViewModel's DebtTotal, and a string
        /// collection in the UI class, so each mapping needs its own conversion.
        /// </summary>
        private  int debt;
        /// <summary>
        /// 营业欠账
        /// </summary>
        public int Debt
        {
            get { return debt; }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }
        #endregion

        #region   营业退款
        /// <summary>
        /// Refund defaults to 0 and has no range check, so negative values are stored as given.
        /// </summary>
        private int  refund;
        /// <summary>
        /// 营业退款
        /// </summary>
        public int Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }
        #endregion

        #region   非营业
        /// <summary>
        /// A single Nonoperating field covers what the response classes split into income and
        /// expenditure.
        /// </summary>
        private int  nonoperating;
        /// <summary>
        /// 非营业
        /// </summary>
        public int  Nonoperating
        {
            get { return nonoperating; }
            set
            {
                nonoperating = value;
                RaisePropertyChangedEvent("Nonoperating");
            }
        }
        #endregion

        #region   快餐外带
        /// <summary>
        /// Wrap and GoodsInduce appear here and in the print-preparation request but not in the
        /// log-print request, which has no such fields.
        /// </summary>
        private int  wrap;
        /// <summary>
        /// 快餐外带
        /// </summary>
        public int  Wrap
        {
            get { return wrap; }
            set
            {
                wrap = value;
                RaisePropertyChangedEvent("Wrap");
            }
        }
        #endregion

        #region   商品诱导
        /// <summary>
        /// GoodsInduce is the last of the nine ints, and, like the others, it has no initializer,
        /// so it starts at 0.
        /// </summary>
        private int goodsinduce;
        /// <summary>
        /// 商品诱导
        /// </summary>
        public int GoodsInduce
        {
            get { return goodsinduce; }
            set
            {
                goodsinduce = value;
                RaisePropertyChangedEvent("GoodsInduce");
            }
        }
        #endregion

    }
    #endregion

    #region ==RequestHandOverPreparePrintDTOViewModel==
    ///<summary>
    /// 交班(打印)请求类
    ///</summary>
    public class RequestHandOverPreparePrintDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Backing field for the print-preparation request's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        /// 交班(打印)请求类 的默认值
        ///</summary>
        public RequestHandOverPreparePrintDTOViewModel()
        {
            // Same field set as the outline request minus the two money strings; all nine ints
            // default to 0.
            ViewTag = new DynamicViewModel();
        }

        #region  前台营业业务
        /// <summary>
        /// The fields are declared in a different order from the outline request's. Code copying
        /// between the two classes should match by name, not by position.
        /// </summary>
        private int  confluence;
        /// <summary>
        /// 前台营业业务
        /// </summary>
        public int Confluence
        {
            get { return confluence; }
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        #endregion

        #region  营业欠账
        private int debt;
        /// <summary>
        ///  营业欠账
        /// </summary>
        public int Debt
        {
            get { return debt; }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }
        #endregion

        #region   预订定金
        private int deposit;
        /// <summary>
        /// 预订定金
        /// </summary>
        public int Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }
        #endregion

        #region   前台营业收取
        /// <summary>
        /// FrontBusiness has the same name and type as in the outline request, although the two
        /// summaries describe it with different wording.
        /// </summary>
        private int frontbusiness;
        /// <summary>
        /// 前台营业收取
        /// </summary>
        public int FrontBusiness
        {
            get { return frontbusiness; }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }
        #endregion

        #region  会员充值
        private int memberrecharge;
        /// <summary>
        ///会员充值
        /// </summary>
        public int MemberRecharge
        {
            get { return memberrecharge; }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }
        #endregion

        #region    非营业收支
        /// <summary>
        /// Nonoperating is again a single int covering what the response side splits into income
        /// and expenditure lists.
        /// </summary>
        private int nonoperating;
        /// <summary>
        /// 非营业收支
        /// </summary>
        public int Nonoperating
        {
            get { return nonoperating; }
            set
            {
                nonoperating = value;
                RaisePropertyChangedEvent("Nonoperating");
            }
        }
        #endregion

        #region   营业退款
        private int refund;
        /// <summary>
        /// 营业退款
        /// </summary>
        public int Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }
        #endregion

        #region  快餐外带销售
        /// <summary>
        /// Wrap is set only through this setter. Nothing in the class derives it from other fields.
        /// </summary>
        private int wrap;
        /// <summary>
        ///快餐外带销售
        /// </summary>
        public int Wrap
        {
            get { return wrap; }
            set
            {
                wrap = value;
                RaisePropertyChangedEvent("Wrap");
            }
        }
        #endregion

        #region  商品诱导销售
        /// <summary>
        /// GoodsInduce closes the request. Any value, including 0 or a negative number, is stored
        /// and announced.
        /// </summary>
        private int goodsinduce;
        /// <summary>
        /// 商品诱导销售
        /// </summary>
        public int GoodsInduce
        {
            get { return goodsinduce; }
            set
            {
                goodsinduce = value;
                RaisePropertyChangedEvent("GoodsInduce");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondHandOverLogsInformationConfluenceDTOViewModel==
    ///<summary>
    /// RespondHandOverLogsInformationConfluenceDTOViewModel
    ///</summary>
    public class RespondHandOverLogsInformationConfluenceDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Backing field for the summary's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        ///<summary>
        /// 默认构造者
        ///</summary>
        public RespondHandOverLogsInformationConfluenceDTOViewModel()
        {
            // ViewTag is created first, through the property; the nested items holder follows,
            // written directly to its field.
            ViewTag = new DynamicViewModel();
            // Items is created eagerly, and its constructor in turn creates eleven elements and a
            // custom section. Building one summary object therefore builds that whole tree.
            items = new RespondHandOverLogsInformationConfluenceItemsDTOViewModel();

        }

        #region    汇总
        /// <summary>
        /// Null until assigned. Only the nested Items holder gets a value from the constructor.
        /// </summary>
        private string name;
        /// <summary>
        /// 汇总
        /// </summary>
        public string  Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
        #endregion

        #region    汇总内详细结果
        /// <summary>
        /// Holds a single items object, not a collection, despite the plural name.
        /// </summary>
        private RespondHandOverLogsInformationConfluenceItemsDTOViewModel items;
        /// <summary>
        /// 汇总内详细结果
        /// </summary>
        public RespondHandOverLogsInformationConfluenceItemsDTOViewModel Items
        {
            get { return items; }
            set
            {
                // Replacing Items swaps in a whole new tree of slots. Anything holding references
                // to the old slots keeps the old values.
                items = value;
                RaisePropertyChangedEvent("Items");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondUIHandOverLogsInformationDTOViewModel==
    /// <summary>
    /// RespondUIHandOverLogsInformationDTOViewModel
    /// </summary>
    public class RespondUIHandOverLogsInformationDTOViewModel:NotifyObject
    {
        /// <summary>
        /// Backing field for the log-information wrapper's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// 默认构造者
        /// </summary>
        public RespondUIHandOverLogsInformationDTOViewModel()
        {
            // ViewTag is the only property set through its setter in this constructor.
            ViewTag = new DynamicViewModel();
            // Confluence is this class's only content besides ViewTag. Constructing it builds a
            // summary object, its items holder, and all the elements beneath them.
            confluence = new RespondHandOverLogsInformationConfluenceDTOViewModel();

        }

        #region  交班记录详细汇总
        /// <summary>
        /// Shares its type with the Temp class's Confluence, so the same summary instance can be
        /// assigned to both.
        /// </summary>
        private RespondHandOverLogsInformationConfluenceDTOViewModel confluence;
        /// <summary>
        /// 交班记录详细汇总
        /// </summary>
        public RespondHandOverLogsInformationConfluenceDTOViewModel Confluence
        {
            get { return confluence; }
            set
            {
                // Assigning null is accepted. A path such as Confluence.Items.Total then has
                // nothing to resolve against.
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondHandOverLogsInformationConfluenceItemsDTOViewModel==
    /// <summary>
    /// Holds the detailed lines of a handover log summary as separate element slots. It shares
    /// Total, Balance, Invoice, Cash, Bank, Card, Online and Custom with HandOverItemDTOViewModel,
    /// adds four cash slots, and has none of the mobile-payment or business-category slots.
    /// </summary>
    public class RespondHandOverLogsInformationConfluenceItemsDTOViewModel:NotifyObject
    {
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// Every slot is pre-created here; the eleven element slots and the custom one are
        /// independent instances.
        /// </summary>
        public RespondHandOverLogsInformationConfluenceItemsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            total = new RespondHandOverElementDTOViewModel();
            totalcash = new RespondHandOverElementDTOViewModel();
            balancecash = new RespondHandOverElementDTOViewModel();
            balance = new RespondHandOverElementDTOViewModel();
            downcash = new RespondHandOverElementDTOViewModel();
            upcash = new RespondHandOverElementDTOViewModel();
            invoice = new RespondHandOverElementDTOViewModel();
            cash = new RespondHandOverElementDTOViewModel();
            bank = new RespondHandOverElementDTOViewModel();
            card = new RespondHandOverElementDTOViewModel();
            online = new RespondHandOverElementDTOViewModel();
            custom = new RespondCustomElementDTOViewModel();

        }

        #region  合计 
        /// <summary>
        /// The sum described in its summary is not computed here. Total holds whatever element is
        /// assigned, and nothing keeps it consistent with Balance and Cash.
        /// </summary>
        private RespondHandOverElementDTOViewModel total;
        /// <summary>
        /// 合计(余额+现金)
        /// </summary>
        public RespondHandOverElementDTOViewModel  Total
        {
            get { return total; }
            set
            {
                total = value;
                RaisePropertyChangedEvent("Total");
            }
        }
        #endregion

        #region 现金合计
        /// <summary>
        /// TotalCash is a separate instance from Cash, created on its own line in the constructor,
        /// and the two are never linked.
        /// </summary>
        private RespondHandOverElementDTOViewModel totalcash;
        /// <summary>
        /// 现金
        /// </summary>
        public RespondHandOverElementDTOViewModel  TotalCash
        {
            get { return totalcash; }
            set
            {
                totalcash = value;
                RaisePropertyChangedEvent("TotalCash");
            }
        }
        #endregion

        #region  现金余额
        /// <summary>
        /// BalanceCash and Balance are distinct slots with no link between them. Setting one leaves
        /// the other unchanged.
        /// </summary>
        private RespondHandOverElementDTOViewModel  balancecash;
        /// <summary>
        /// 现金余额
        /// </summary>
        public RespondHandOverElementDTOViewModel BalanceCash
        {
            get { return balancecash; }
            set
            {
                balancecash = value;
                RaisePropertyChangedEvent("BalanceCash");
            }
        }
        #endregion


        #region  卡币余额
        /// <summary>
        /// Balance here and Balance in HandOverItemDTOViewModel share a name and type but belong to
        /// different objects.
        /// </summary>
        private RespondHandOverElementDTOViewModel  balance;
        /// <summary>
        /// 卡币余额
        /// </summary>
        public RespondHandOverElementDTOViewModel  Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                RaisePropertyChangedEvent("Balance");
            }
        }
        #endregion

        #region  下行现金
        /// <summary>
        /// DownCash and UpCash are independent slots; no code here relates them to BalanceCash or
        /// TotalCash.
        /// </summary>
        private RespondHandOverElementDTOViewModel downcash;
        /// <summary>
        /// 下行现金
        /// </summary>
        public RespondHandOverElementDTOViewModel DownCash
        {
            get { return downcash; }
            set
            {
                downcash = value;
                RaisePropertyChangedEvent("DownCash");
            }
        }
        #endregion

        #region   上交现金
        /// <summary>
        /// UpCash accepts any element, including null, and raises "UpCash" on every assignment.
        /// </summary>
        private RespondHandOverElementDTOViewModel  upcash;
        /// <summary>
        /// 上交现金
        /// </summary>
        public RespondHandOverElementDTOViewModel UpCash
        {
            get { return upcash; }
            set
            {
                upcash = value;
                RaisePropertyChangedEvent("UpCash");
            }
        }
        #endregion

        #region   发票
        /// <summary>
        /// Invoice is pre-created like the other slots, so Invoice.ElementValue reads null rather
        /// than throwing right after construction.
        /// </summary>
        private RespondHandOverElementDTOViewModel invoice;
        /// <summary>
        /// 发票
        /// </summary>
        public RespondHandOverElementDTOViewModel Invoice
        {
            get { return invoice; }
            set
            {
                invoice = value;
                RaisePropertyChangedEvent("Invoice");
            }
        }
        #endregion

        #region   现金
        /// <summary>
        /// Cash here follows the same pattern as Cash in HandOverItemDTOViewModel, but the two are
        /// unrelated instances.
        /// </summary>
        private RespondHandOverElementDTOViewModel  cash;
        /// <summary>
        /// 现金
        /// </summary>
        public RespondHandOverElementDTOViewModel Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                RaisePropertyChangedEvent("Cash");
            }
        }
        #endregion

        #region    银行汇款
        /// <summary>
        /// Bank, Card and Online carry no link to one another and no combined total.
        /// </summary>
        private RespondHandOverElementDTOViewModel  bank;
        /// <summary>
        /// 银行汇款
        /// </summary>
        public RespondHandOverElementDTOViewModel  Bank
        {
            get { return bank; }
            set
            {
                bank = value;
                RaisePropertyChangedEvent("Bank");
            }
        }
        #endregion

        #region  银行刷卡
        private RespondHandOverElementDTOViewModel card;
        /// <summary>
        /// 银行刷卡
        /// </summary>
        public RespondHandOverElementDTOViewModel Card
        {
            get { return card; }
            set
            {
                card = value;
                RaisePropertyChangedEvent("Card");
            }
        }
        #endregion

        #region   网上银行
        /// <summary>
        /// Online is the last element slot before the custom section.
        /// </summary>
        private RespondHandOverElementDTOViewModel  online;
        /// <summary>
        /// 网上银行
        /// </summary>
        public RespondHandOverElementDTOViewModel  Online
        {
            get { return online; }
            set
            {
                online = value;
                RaisePropertyChangedEvent("Online");
            }
        }
        #endregion

        #region  自定义
        /// <summary>
        /// The custom section arrives with an empty Items collection from its own constructor.
        /// </summary>
        private RespondCustomElementDTOViewModel custom;
        /// <summary>
        /// 自定义
        /// </summary>
        public RespondCustomElementDTOViewModel Custom
        {
          // The getter returns the reference directly. Edits to Custom.Items go to this object's
          // collection without passing through the setter.
          get { return custom; }
            set
            {
                custom = value;
                RaisePropertyChangedEvent("Custom");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondUIHandOverLogsInformationTempDTOViewModel==
    /// <summary>
    /// RespondUIHandOverLogsInformationTempDTOViewModel
    /// </summary>
    public class RespondUIHandOverLogsInformationTempDTOViewModel:NotifyObject
    {
        /// <summary>
        /// Backing field for the temporary log-view holder's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// 默认构造者
        /// </summary>
        public RespondUIHandOverLogsInformationTempDTOViewModel()
        {
            // ViewTag is set through the property first; the nine children below are written
            // straight to their fields.
            ViewTag = new DynamicViewModel();
            // The eight section lists are plain List<T> instances, so filling them after binding
            // raises no change. Assigning a completed list through the property is what produces a
            // notification.
            frontbusiness = new List<RespondHandOverElementDTOViewModel>();
            memberrecharge = new List<RespondHandOverElementDTOViewModel>();
            deposit = new List<RespondHandOverElementDTOViewModel>();
            depositunsubscribe = new List<RespondHandOverElementDTOViewModel>();
            debt = new List<RespondHandOverElementDTOViewModel>();
            refund = new List<RespondHandOverElementDTOViewModel>();
            nonoperatingincome = new List<RespondHandOverElementDTOViewModel>();
            nonoperatingexpend = new List<RespondHandOverElementDTOViewModel>();
            // Unlike RespondHandOverInfoForUIDTOViewModel, whose Confluence is a collection,
            // Confluence here is a single summary object with its own nested items.
            confluence = new RespondHandOverLogsInformationConfluenceDTOViewModel();

        }

        #region 前台营业绑定
        /// <summary>
        /// Starts as an empty list from the constructor, so enumerating it before it is filled
        /// yields zero items.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> frontbusiness;
        /// <summary>
        /// 前台营业绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> FrontBusiness
        {
            get { return frontbusiness; }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }
        #endregion

        #region   会员充值绑定
        /// <summary>
        /// MemberRecharge is an empty list until filled. Add calls on it are silent.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> memberrecharge;
        /// <summary>
        /// 会员充值绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> MemberRecharge
        {
            get { return memberrecharge; }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }
        #endregion

        #region   预订定金绑定
        /// <summary>
        /// Deposit and DepositUnsubscribe are separate lists, matching the separate deposit and
        /// deposit-refund slots in HandOverItemDTOViewModel.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> deposit;
        /// <summary>
        /// 预订定金绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }
        #endregion

        #region    预订定金退款绑定
        /// <summary>
        /// Entries are element view models, so each line carries its own Name and ElementValue
        /// strings.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> depositunsubscribe;
        /// <summary>
        /// 预订定金退款绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> DepositUnsubscribe
        {
            get { return depositunsubscribe; }
            set
            {
                depositunsubscribe = value;
                RaisePropertyChangedEvent("DepositUnsubscribe");
            }
        }
        #endregion

        #region     营业欠账绑定
        /// <summary>
        /// Debt holds element view models here, in contrast to the UI class, where Debt is a
        /// collection of strings.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> debt;
        /// <summary>
        /// 营业欠账绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> Debt
        {
            get { return debt; }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }
        #endregion

        #region    营业退款绑定
        /// <summary>
        /// Refund is initialised empty. Replacing it with null is accepted and raises "Refund".
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> refund;
        /// <summary>
        /// 营业退款绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }
        #endregion

        #region    非营业收入绑定
        /// <summary>
        /// NonoperatingIncome and NonoperatingExpend are kept as two lists, whereas the request
        /// classes use one Nonoperating field.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> nonoperatingincome;
        /// <summary>
        /// 非营业收入绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel>  NonoperatingIncome
        {
            get { return nonoperatingincome; }
            set
            {
                nonoperatingincome = value;
                RaisePropertyChangedEvent("NonoperatingIncome");
            }
        }
        #endregion

        #region     非营业支出绑定
        /// <summary>
        /// The last of the eight lists the constructor creates.
        /// </summary>
        private List<RespondHandOverElementDTOViewModel> nonoperatingexpend;
        /// <summary>
        /// 非营业支出绑定
        /// </summary>
        public List<RespondHandOverElementDTOViewModel> NonoperatingExpend
        {
            get { return nonoperatingexpend; }
            set
            {
                nonoperatingexpend = value;
                RaisePropertyChangedEvent("NonoperatingExpend");
            }
        }
        #endregion

        #region    汇总详细绑定
        /// <summary>
        /// Pre-created in the constructor, so Confluence.Items and its slots exist immediately.
        /// </summary>
        private RespondHandOverLogsInformationConfluenceDTOViewModel confluence;
        /// <summary>
        /// 汇总详细绑定
        /// </summary>
        public RespondHandOverLogsInformationConfluenceDTOViewModel Confluence
        {
            get { return confluence; }
            set
            {
                // Replacing Confluence replaces the whole summary tree at once, and only
                // "Confluence" is raised.
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        #endregion

    }
    #endregion

    #region ==RequestHandOverLogsInformationPrintDTOViewModel==
    /// <summary>
    /// RequestHandOverLogsInformationPrintDTOViewModel
    /// </summary>
    public class RequestHandOverLogsInformationPrintDTOViewModel : NotifyObject
    {
        /// <summary>
        /// The field is declared as object while the property uses Object; both name the same type.
        /// </summary>
        private object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// Apart from ViewTag, this request has seven bools and one string, all left at their
        /// defaults.
        /// </summary>
        public RequestHandOverLogsInformationPrintDTOViewModel()
        {
            // Only ViewTag is set, so every bool starts false and ID starts null.
            ViewTag = new DynamicViewModel();
        }

        #region  汇总
        /// <summary>
        /// Each of the seven bools defaults to false, so a request on which none is set carries
        /// every flag off.
        /// </summary>
        private bool confluence;
        /// <summary>
        /// 汇总
        /// </summary>
        public bool Confluence
        {
            get { return confluence; }
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        #endregion

        #region  营业欠账
        private bool debt;
        /// <summary>
        /// 营业欠账
        /// </summary>
        public bool Debt
        {
            get { return debt; }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }
        #endregion

        #region  预订定金
        private bool deposit;
        /// <summary>
        /// 预订定金
        /// </summary>
        public bool Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }
        #endregion

        #region   前台营业
        private bool frontbusiness;
        /// <summary>
        /// 前台营业
        /// </summary>
        public bool FrontBusiness
        {
            get { return frontbusiness; }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }
        #endregion

        #region  记录编号
        /// <summary>
        /// The one string field in this request. It is null until assigned and has no format check.
        /// </summary>
        private string id;
        /// <summary>
        /// 记录编号
        /// </summary>
        public string ID
        {
            get { return id; }
            set
            {
                // ID is stored as given. An empty string and null stay distinct values.
                id = value;
                RaisePropertyChangedEvent("ID");
            }
        }
        #endregion

        #region  会员充值
        private bool memberrecharge;
        /// <summary>
        /// 会员充值
        /// </summary>
        public bool MemberRecharge
        {
            get { return memberrecharge; }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }
        #endregion

        #region   非营业
        private bool nonoperating;
        /// <summary>
        /// 非营业
        /// </summary>
        public bool Nonoperating
        {
            get { return nonoperating; }
            set
            {
                nonoperating = value;
                RaisePropertyChangedEvent("Nonoperating");
            }
        }
        #endregion

        #region  营业退款
        private bool refund;
        /// <summary>
        /// 营业退款
        /// </summary>
        public bool Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }
        #endregion

    }
    #endregion

    #region ==RespondHandOverPrintDTOViewModel==
    /// <summary>
    /// RespondHandOverPrintDTOViewModel
    /// </summary>
    public class RespondHandOverPrintDTOViewModel:NotifyObject
    {
        /// <summary>
        /// Backing field for the print response's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// Only ViewTag is created. ResultDatas stays null until a caller assigns a list.
        /// </summary>
        public RespondHandOverPrintDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        #region 交班打印键值集合
        /// <summary>
        /// The summary calls it a key-value collection, but it is a flat List&lt;string&gt;. Any
        /// pairing of keys with values depends on the order or text of the strings, not on a
        /// structure.
        /// </summary>
        private List<string> resultdatas;
        /// <summary>
        /// 交班打印键值集合
        /// </summary>
        public List<string> ResultDatas
        {
            get { return resultdatas; }
            set
            {
                // Replacing the list raises "ResultDatas"; adding to the existing List<string>
                // raises nothing.
                resultdatas = value;
                RaisePropertyChangedEvent("ResultDatas");
            }
        }
        #endregion

    }
    #endregion


    /// <summary>
    /// RespondHandOverInfoForUIDTOViewModel
    /// </summary>
    public class RespondHandOverInfoForUIDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Backing field for the UI-facing handover info's tag.
        /// </summary>
        private Object viewtag;

        ///<summary>
        ///视图交互对象,它是一个动态类型，它的成员不能作为视图绑定的源。在需要构建上下文交互时使用
        ///</summary>
        public Object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// Collections created here are ObservableCollection, so items added after binding are
        /// announced, unlike the plain lists in the Temp class.
        /// </summary>
        public RespondHandOverInfoForUIDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Eight collections are created here. Debt is not among them, so it stays null until
            // assigned.
            confluence = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            frontbusiness = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            memberrecharge = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            deposit = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            depositunsubscribe = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            refund = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            nonoperatingincome = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            nonoperatingexpend = new ObservableCollection<RespondHandOverElementDTOViewModel>();

        }

        /// <summary>
        /// Confluence here is a flat collection of elements, not the nested summary object used by
        /// the log classes.
        /// </summary>
        private ObservableCollection<RespondHandOverElementDTOViewModel> confluence;
        /// <summary>
        /// 汇总明细（绑定）
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel>  Confluence
        {
            get { return confluence; }
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }

        /// <summary>
        /// FrontBusiness starts empty. Adding an element raises the collection's CollectionChanged
        /// but not a "FrontBusiness" property notification.
        /// </summary>
        private ObservableCollection<RespondHandOverElementDTOViewModel>  frontbusiness;
        /// <summary>
        /// 前台营业绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel>   FrontBusiness
        {
            get { return frontbusiness; }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }

        private ObservableCollection<RespondHandOverElementDTOViewModel> memberrecharge;
        /// <summary>
        /// 会员充值绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel>   MemberRecharge
        {
            get { return memberrecharge; }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }

        private ObservableCollection<RespondHandOverElementDTOViewModel> deposit;
        /// <summary>
        ///  预订定金绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel>  Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }

        private ObservableCollection<RespondHandOverElementDTOViewModel> depositunsubscribe;
        /// <summary>
        /// 预订定金退款绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> DepositUnsubscribe
        {
            get { return depositunsubscribe; }
            set
            {
                depositunsubscribe = value;
                RaisePropertyChangedEvent("DepositUnsubscribe");
            }
        }

        /// <summary>
        /// The only collection of strings in this class and the only one the constructor leaves
        /// null. Its items are plain strings with no Name or ElementValue.
        /// </summary>
        private ObservableCollection<string> debt;
        /// <summary>
        /// 营业欠账绑定
        /// </summary>
        public ObservableCollection<string>  Debt
        {
            get { return debt; }
            set
            {
                // Assigning a collection here is the only way Debt becomes non-null, and the
                // assignment raises "Debt".
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }

        /// <summary>
        /// Refund starts as an empty ObservableCollection of elements, unlike Debt beside it.
        /// </summary>
        private ObservableCollection<RespondHandOverElementDTOViewModel> refund;
        /// <summary>
        /// 营业退款绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }

        /// <summary>
        /// NonoperatingIncome pairs with NonoperatingExpend below as two separate collections.
        /// </summary>
        private ObservableCollection<RespondHandOverElementDTOViewModel>nonoperatingincome;
        /// <summary>
        /// 非营业收入绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> NonoperatingIncome
        {
            get { return nonoperatingincome; }
            set
            {
                nonoperatingincome = value;
                RaisePropertyChangedEvent("NonoperatingIncome");
            }
        }

        /// <summary>
        /// The last collection the constructor creates. Replacing it raises "NonoperatingExpend".
        /// </summary>
        private ObservableCollection<RespondHandOverElementDTOViewModel> nonoperatingexpend;
        /// <summary>
        /// 非营业支出绑定
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> NonoperatingExpend
        {
            get { return nonoperatingexpend; }
            set
            {
                // As with every setter here, a null collection is stored without checks, and
                // bindings to it then see no items source.
                nonoperatingexpend = value;
                RaisePropertyChangedEvent("NonoperatingExpend");
            }
        }

    }
}
