/*
 * Bindable holders for an order's information and its goods. RespondGetOrderInfoDTOViewModel
 * groups a List of CategoryDTOViewModel with one SeatInfoDTOViewModel. GoodDTOViewModel joins an
 * ordered line (COrderGoodDTOViewModel), a catalogue good (CGoodDTOViewModel) and its kind
 * (CGoodsKindDTOViewModel). As elsewhere, setters store the value and then call
 * RaisePropertyChangedEvent with the property's name. Constructors create ViewTag plus every
 * nested object, so a new instance has no null children.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    public class RespondGetOrderInfoDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public RespondGetOrderInfoDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // Category is a plain List, so adding categories raises no collection-change event;
            // only assigning a new list through the setter produces the RaisePropertyChangedEvent
            // call.
            this.category = new List<CategoryDTOViewModel>();
            this.seatinfo = new SeatInfoDTOViewModel();
        }
		
        private List<CategoryDTOViewModel> category;
        public List<CategoryDTOViewModel> Category{ get{ return category;}set{ category = value; RaisePropertyChangedEvent("Category") ; } }
		
        private SeatInfoDTOViewModel seatinfo;
        public SeatInfoDTOViewModel SeatInfo{ get{ return seatinfo;}set{ seatinfo = value; RaisePropertyChangedEvent("SeatInfo") ; } }
    }

    public class SeatInfoDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public SeatInfoDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
	
        private string persons;
        public string Persons{ get{ return persons;}set{ persons = value; RaisePropertyChangedEvent("Persons") ; } }
	
        private double totalprice;
        /// <summary>
        /// TotalPrice is a double while Persons and GoodsTotal are strings, so only the total can
        /// be summed without parsing; as a double it can show binary rounding, for example 0.1 +
        /// 0.2 gives 0.30000000000000004.
        /// </summary>
        public double TotalPrice{ get{ return totalprice;}set{ totalprice = value; RaisePropertyChangedEvent("TotalPrice") ; } }
	
        private string goodstotal;
        public string GoodsTotal{ get{ return goodstotal;}set{ goodstotal = value; RaisePropertyChangedEvent("GoodsTotal") ; } }
    }
}

namespace DtoMapDtoModel
{
    public class GoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public GoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // The three parts are created through their fields, so no RaisePropertyChangedEvent
            // call runs for them during construction, and nothing links their ids:
            // COrderGood.GoodsId and KindsId are never checked against CGood.Id or CGoodsKind.Id.
            this.cordergood = new COrderGoodDTOViewModel();
            this.cgood = new CGoodDTOViewModel();
            this.cgoodskind = new CGoodsKindDTOViewModel();
        }
		
        private COrderGoodDTOViewModel cordergood;
        public COrderGoodDTOViewModel COrderGood{ get{ return cordergood;}set{ cordergood = value; RaisePropertyChangedEvent("COrderGood") ; } }
		
        private CGoodDTOViewModel cgood;
        public CGoodDTOViewModel CGood{ get{ return cgood;}set{ cgood = value; RaisePropertyChangedEvent("CGood") ; } }
		
        private CGoodsKindDTOViewModel cgoodskind;
        public CGoodsKindDTOViewModel CGoodsKind{ get{ return cgoodskind;}set{ cgoodskind = value; RaisePropertyChangedEvent("CGoodsKind") ; } }
    }

    public class COrderGoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public COrderGoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string goodsid;
        public string GoodsId{ get{ return goodsid;}set{ goodsid = value; RaisePropertyChangedEvent("GoodsId") ; } }
	
        private string kindsid;
        public string KindsId{ get{ return kindsid;}set{ kindsid = value; RaisePropertyChangedEvent("KindsId") ; } }
	
        private bool isgive;
        public bool IsGive{ get{ return isgive;}set{ isgive = value; RaisePropertyChangedEvent("IsGive") ; } }
	
        private double price;
        /// <summary>
        /// Price is a double but GoodsNum and RetailPrice are strings, so a line total such as 2 x
        /// 12.5 = 25 needs GoodsNum parsed first.
        /// </summary>
        public double Price{ get{ return price;}set{ price = value; RaisePropertyChangedEvent("Price") ; } }
	
        private string retailprice;
        public string RetailPrice{ get{ return retailprice;}set{ retailprice = value; RaisePropertyChangedEvent("RetailPrice") ; } }
	
        private string goodsnum;
        public string GoodsNum{ get{ return goodsnum;}set{ goodsnum = value; RaisePropertyChangedEvent("GoodsNum") ; } }
	
        private string retailnumber;
        public string RetailNumber{ get{ return retailnumber;}set{ retailnumber = value; RaisePropertyChangedEvent("RetailNumber") ; } }
	
        private bool istempchangeprice;
        /// <summary>
        /// IsTempChangePrice and IsGive are independent flags, and setting either one changes
        /// neither Price nor the other flag.
        /// </summary>
        public bool IsTempChangePrice{ get{ return istempchangeprice;}set{ istempchangeprice = value; RaisePropertyChangedEvent("IsTempChangePrice") ; } }
	
        private string remark;
        public string Remark{ get{ return remark;}set{ remark = value; RaisePropertyChangedEvent("Remark") ; } }
    }
}
