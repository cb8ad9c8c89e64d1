/*
 * Bindable holders for a food catalogue response. RespondGetFoodListDTOViewModel holds an
 * ObservableCollection of FoodDTOViewModel plus a PagingDTOViewModel, and each FoodDTOViewModel
 * pairs one FoodCGoodDTOViewModel with a List of FoodCGoodsKindDTOViewModel entries;
 * KindDTOViewModel stands alone. Every setter stores the value and then calls
 * RaisePropertyChangedEvent with the property's name, whether or not the value changed.
 * Constructors set ViewTag through its property but create nested objects and collections through
 * backing fields, so a new object has no null child, and only the ViewTag call runs while it is
 * built.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    public class FoodCGoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public FoodCGoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
	
        /// <summary>
        /// Total, Cost, SellPrice and the retail amounts are strings, so text such as "12.50" or ""
        /// is kept exactly as given and any arithmetic needs parsing first.
        /// </summary>
        private string total;
        public string Total{ get{ return total;}set{ total = value; RaisePropertyChangedEvent("Total") ; } }
	
        private string cost;
        public string Cost{ get{ return cost;}set{ cost = value; RaisePropertyChangedEvent("Cost") ; } }
	
        private string sellprice;
        public string SellPrice{ get{ return sellprice;}set{ sellprice = value; RaisePropertyChangedEvent("SellPrice") ; } }
	
        private string unit;
        public string Unit{ get{ return unit;}set{ unit = value; RaisePropertyChangedEvent("Unit") ; } }
	
        private string goodsn;
        public string GoodSn{ get{ return goodsn;}set{ goodsn = value; RaisePropertyChangedEvent("GoodSn") ; } }
	
        private bool allowtakeout;
        public bool AllowTakeOut{ get{ return allowtakeout;}set{ allowtakeout = value; RaisePropertyChangedEvent("AllowTakeOut") ; } }
	
        private bool joinstore;
        public bool JoinStore{ get{ return joinstore;}set{ joinstore = value; RaisePropertyChangedEvent("JoinStore") ; } }
	
        private string pynumber;
        public string Pynumber{ get{ return pynumber;}set{ pynumber = value; RaisePropertyChangedEvent("Pynumber") ; } }
	
        private string goodsort;
        public string GoodSort{ get{ return goodsort;}set{ goodsort = value; RaisePropertyChangedEvent("GoodSort") ; } }
	
        private string detail;
        public string Detail{ get{ return detail;}set{ detail = value; RaisePropertyChangedEvent("Detail") ; } }
	
        private bool isretail;
        public bool IsRetail{ get{ return isretail;}set{ isretail = value; RaisePropertyChangedEvent("IsRetail") ; } }
	
        private string retailtotal;
        public string RetailTotal{ get{ return retailtotal;}set{ retailtotal = value; RaisePropertyChangedEvent("RetailTotal") ; } }
	
        private string retailnumber;
        public string RetailNumber{ get{ return retailnumber;}set{ retailnumber = value; RaisePropertyChangedEvent("RetailNumber") ; } }
	
        private string retailunit;
        public string RetailUnit{ get{ return retailunit;}set{ retailunit = value; RaisePropertyChangedEvent("RetailUnit") ; } }
	
        private string retailprice;
        public string RetailPrice{ get{ return retailprice;}set{ retailprice = value; RaisePropertyChangedEvent("RetailPrice") ; } }
	
        private string status;
        public string Status{ get{ return status;}set{ status = value; RaisePropertyChangedEvent("Status") ; } }
	
        private string goods_type;
        public string Goods_type{ get{ return goods_type;}set{ goods_type = value; RaisePropertyChangedEvent("Goods_type") ; } }

       private bool hasdisabled;
       /// <summary>
       /// HasDisabled, HasComponent and IsComponentChoose are plain bools that start false, and no
       /// setter ties them together, so setting one leaves the others unchanged.
       /// </summary>
       public bool HasDisabled { get { return hasdisabled; } set { hasdisabled = value; RaisePropertyChangedEvent("HasDisabled"); } }

       private bool hascomponent;
       public bool HasComponent { get { return hascomponent; } set { hascomponent = value; RaisePropertyChangedEvent("HasComponent"); } }

       private bool iscomponentchoose;
       public bool IsComponentChoose { get { return iscomponentchoose; } set { iscomponentchoose = value; RaisePropertyChangedEvent("IsComponentChoose"); } }

       private int iconheight;
       /// <summary>
       /// IconHeight, IconWidth and IconFontSize start at 0, and the setters store any int,
       /// negatives included, without clamping.
       /// </summary>
       public int IconHeight { get { return iconheight; } set { iconheight = value; RaisePropertyChangedEvent("IconHeight"); } }

       private int iconwidth;
       public int IconWidth { get { return iconwidth; } set { iconwidth = value; RaisePropertyChangedEvent("IconWidth"); } }

       private int iconfontsize;
       public int IconFontSize { get { return iconfontsize; } set { iconfontsize = value; RaisePropertyChangedEvent("IconFontSize"); } }

       private int goodsnum;
       /// <summary>
       /// GoodsNum is an int here but a string in COrderGoodDTOViewModel, so values moved between
       /// the two need a conversion.
       /// </summary>
       public int GoodsNum { get { return goodsnum; } set { goodsnum = value; RaisePropertyChangedEvent("GoodsNum"); } }
    }

    public class FoodCGoodsKindDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public FoodCGoodsKindDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string subcode;
        public string SubCode{ get{ return subcode;}set{ subcode = value; RaisePropertyChangedEvent("SubCode") ; } }
	
        private string price;
        public string Price{ get{ return price;}set{ price = value; RaisePropertyChangedEvent("Price") ; } }
	
        /// <summary>
        /// Number and CurrentNumber are separate strings, and setting one does not update the
        /// other.
        /// </summary>
        private string number;
        public string Number{ get{ return number;}set{ number = value; RaisePropertyChangedEvent("Number") ; } }
	
        private string attrname;
        public string AttrName{ get{ return attrname;}set{ attrname = value; RaisePropertyChangedEvent("AttrName") ; } }
	
        private string goodsid;
        public string GoodsId{ get{ return goodsid;}set{ goodsid = value; RaisePropertyChangedEvent("GoodsId") ; } }
	
        private string currentnumber;
        public string CurrentNumber{ get{ return currentnumber;}set{ currentnumber = value; RaisePropertyChangedEvent("CurrentNumber") ; } }
       private bool isselected;
       public bool IsSelected { get { return isselected; } set { isselected = value; RaisePropertyChangedEvent("IsSelected"); } }
    }

    public class FoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public FoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // The nested good and kind list are assigned through their fields, not their
            // properties, so no RaisePropertyChangedEvent call is made for CGood or CGoodsKindList
            // during construction, yet both are non-null on a new object.
            this.cgood = new FoodCGoodDTOViewModel();
            this.cgoodskindlist = new List<FoodCGoodsKindDTOViewModel>();
        }
		
        /// <summary>
        /// Both the property and the string passed to RaisePropertyChangedEvent are spelled
        /// CategroyId, so anything that binds to or maps this value must use that exact name.
        /// </summary>
        private string categroyid;
        public string CategroyId{ get{ return categroyid;}set{ categroyid = value; RaisePropertyChangedEvent("CategroyId") ; } }
		
        private FoodCGoodDTOViewModel cgood;
        public FoodCGoodDTOViewModel CGood{ get{ return cgood;}set{ cgood = value; RaisePropertyChangedEvent("CGood") ; } }
		
        private List<FoodCGoodsKindDTOViewModel> cgoodskindlist;
        /// <summary>
        /// CGoodsKindList is a plain List, which raises no collection-change events when kinds are
        /// added or removed; only assigning a whole new list through the setter calls
        /// RaisePropertyChangedEvent.
        /// </summary>
        public List<FoodCGoodsKindDTOViewModel> CGoodsKindList{ get{ return cgoodskindlist;}set{ cgoodskindlist = value; RaisePropertyChangedEvent("CGoodsKindList") ; } }
    }

    public class RespondGetFoodListDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public RespondGetFoodListDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // FoodList is an ObservableCollection, so adding or removing foods raises
            // CollectionChanged without going through the setter; assigning a new collection
            // replaces the instance and calls RaisePropertyChangedEvent("FoodList") instead.
            this.foodlist = new System.Collections.ObjectModel.ObservableCollection<FoodDTOViewModel>();
            // Pages starts as a new PagingDTOViewModel, so a freshly built response never holds a
            // null paging object.
            this.pages = new PagingDTOViewModel();
        }

        private System.Collections.ObjectModel.ObservableCollection<FoodDTOViewModel> foodlist;
        public System.Collections.ObjectModel.ObservableCollection<FoodDTOViewModel> FoodList { get { return foodlist; } set { foodlist = value; RaisePropertyChangedEvent("FoodList"); } }
        private PagingDTOViewModel pages;
        public PagingDTOViewModel Pages { get { return pages; } set { pages = value; RaisePropertyChangedEvent("Pages"); } }
    }

    public class KindDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public KindDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
		
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
		
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
		
        private string sort;
        public string Sort{ get{ return sort;}set{ sort = value; RaisePropertyChangedEvent("Sort") ; } }
		
        private bool displayflg;
        /// <summary>
        /// DisplayFlg starts false, and Sort is kept as text, so if values are compared as strings,
        /// "10" comes before "9" under ordinal comparison.
        /// </summary>
        public bool DisplayFlg{ get{ return displayflg;}set{ displayflg = value; RaisePropertyChangedEvent("DisplayFlg") ; } }
    }
}
