/*
 * Represents one ordered item line in bindable form: identifiers, quantities and prices, mostly as
 * strings, plus nested set-meal choices. Every setter stores its field, then calls
 * RaisePropertyChangedEvent with the property's name, with no equality check. The constructor
 * gives ChooseGoodsDetail and ChooseDetail empty collections but leaves Chooses null, so code that
 * adds to Chooses must first assign a collection. RequestChangeOrderGoodsDTOViewModel gathers
 * instances of this class in its Goods collection.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 订单商品明细数据-ViewModel
	/// </summary>
	public class OrderGoodDTOViewModel : NotifyObject
	{
		/// <summary>
		/// ViewTag is exposed as dynamic although this field is object, so members used on ViewTag
		/// through the property are resolved only at run time, and a misspelled member fails then
		/// rather than at compile time.
		/// </summary>
		private object viewtag;
		private System.String id;
		private System.String seatid;
		private System.String action;
		private System.String goodsid;
		private System.String kindsid;
		private System.String number;
		private System.String retailnumber;
		/// <summary>
		/// RetailPrice is the only price kept as decimal here; Price and AlertPrice remain strings,
		/// so mixing them in arithmetic needs a parse first.
		/// </summary>
		private System.Decimal retailprice;
		private System.String price;
		private System.String isgive;
		private System.String alertprice;
		private System.String mark;
		private System.String orderid;
		private System.String weight;
		private System.String reminder_status;
		private System.String goodsname;
		/// <summary>
		/// Not created by the constructor; this stays null until the Chooses setter is called.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<SetFoodChooseDto> chooses;
		/// <summary>
		/// Two child lists hold the same element type. This one is an ObservableCollection, whose
		/// adds and removes raise collection-change notifications. The choosedetail field below is
		/// a plain List, whose edits raise nothing; only replacing it through ChooseDetail
		/// announces anything.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel> choosegoodsdetail;
		private System.String staff;
		private System.String unit;
		private System.Int32 unitid;
		private System.String operatefrom;
		private System.String operatestaffid;
		private System.String operateuserid;
		private System.String operateremark;
		/// <summary>
		/// Booleans and ints default to false and 0, so an instance whose JoinStore, IsNotHistory,
		/// KitchenSort or CategoryId was never assigned reads as false or 0 rather than unknown.
		/// </summary>
		private System.Boolean joinstore;
		private System.String categoryname;
		private System.Int32 kitchensort;
		private System.Int32 categoryid;
		private System.Collections.Generic.List<OrderGoodDetailInfoDTOViewModel> choosedetail;
		private System.String goodstype;
		private System.Boolean isnothistory;
		private System.String goodsn;
		private System.Int32 isprintkitchen;




		/// <summary>
		/// WPF控件可绑定属性。由DTOViewModelClassCreater自动生成代码。
		/// </summary>
		public dynamic ViewTag
		{
			get { return viewtag; }
			set
			{
				viewtag = value;
				RaisePropertyChangedEvent("ViewTag");
			}
		}

		public OrderGoodDTOViewModel()
		{
			// Assigned through the property, so RaisePropertyChangedEvent runs once for ViewTag
			// during construction; the two collections below are written to their fields directly
			// and raise nothing.
			ViewTag = new DynamicViewModel();
			choosegoodsdetail = new System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
			choosedetail = new System.Collections.Generic.List<OrderGoodDetailInfoDTOViewModel>();
		}
		/// <summary>
		/// 订单明细记录id
		/// </summary>
		public System.String Id
		{
			get { return id; }
			set
			{
				id = value;
				RaisePropertyChangedEvent("Id");
			}
		}

		/// <summary>
		/// 餐桌标识（座位号）
		/// </summary>
		public System.String SeatId
		{
			get { return seatid; }
			set
			{
				seatid = value;
				RaisePropertyChangedEvent("SeatId");
			}
		}

		/// <summary>
		/// 操作标识
		/// </summary>
		public System.String Action
		{
			get { return action; }
			set
			{
				action = value;
				RaisePropertyChangedEvent("Action");
			}
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		public System.String GoodsId
		{
			get { return goodsid; }
			set
			{
				goodsid = value;
				RaisePropertyChangedEvent("GoodsId");
			}
		}

		/// <summary>
		/// 商品所选属性值
		/// </summary>
		public System.String KindsId
		{
			get { return kindsid; }
			set
			{
				kindsid = value;
				RaisePropertyChangedEvent("KindsId");
			}
		}

		/// <summary>
		/// 数量
		/// </summary>
		public System.String Number
		{
			get { return number; }
			set
			{
				number = value;
				RaisePropertyChangedEvent("Number");
			}
		}

		/// <summary>
		/// 追加单数量
		/// </summary>
		public System.String RetailNumber
		{
			get { return retailnumber; }
			set
			{
				retailnumber = value;
				RaisePropertyChangedEvent("RetailNumber");
			}
		}

		/// <summary>
		/// 追加单价格
		/// </summary>
		public System.Decimal RetailPrice
		{
			get { return retailprice; }
			set
			{
				retailprice = value;
				RaisePropertyChangedEvent("RetailPrice");
			}
		}

		/// <summary>
		/// 价格
		/// </summary>
		public System.String Price
		{
			get { return price; }
			set
			{
				price = value;
				RaisePropertyChangedEvent("Price");
			}
		}

		/// <summary>
		/// 是否赠菜（1:赠菜 0:退赠）
		/// </summary>
		public System.String IsGive
		{
			get { return isgive; }
			set
			{
				// Stored as given; nothing limits it to the two codes in the summary, so any
				// string, including null, is accepted.
				isgive = value;
				RaisePropertyChangedEvent("IsGive");
			}
		}

		/// <summary>
		/// 提醒价格
		/// </summary>
		public System.String AlertPrice
		{
			get { return alertprice; }
			set
			{
				alertprice = value;
				RaisePropertyChangedEvent("AlertPrice");
			}
		}

		/// <summary>
		/// 备注
		/// </summary>
		public System.String Mark
		{
			get { return mark; }
			set
			{
				mark = value;
				RaisePropertyChangedEvent("Mark");
			}
		}

		/// <summary>
		/// 订单ID
		/// </summary>
		public System.String OrderId
		{
			get { return orderid; }
			set
			{
				orderid = value;
				RaisePropertyChangedEvent("OrderId");
			}
		}

		/// <summary>
		/// 商品称重重量（克）
		/// </summary>
		public System.String Weight
		{
			get { return weight; }
			set
			{
				weight = value;
				RaisePropertyChangedEvent("Weight");
			}
		}

		/// <summary>
		/// 催菜标志
		/// </summary>
		public System.String Reminder_Status
		{
			get { return reminder_status; }
			set
			{
				reminder_status = value;
				RaisePropertyChangedEvent("Reminder_Status");
			}
		}

		/// <summary>
		/// 商品名称
		/// </summary>
		public System.String GoodsName
		{
			get { return goodsname; }
			set
			{
				goodsname = value;
				RaisePropertyChangedEvent("GoodsName");
			}
		}

		/// <summary>
		/// 选菜的套菜或者调料选择选项
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<SetFoodChooseDto> Chooses
		{
			get { return chooses; }
			set
			{
				// Replacing the collection announces Chooses once; later adds and removes inside
				// the new collection are reported by the ObservableCollection itself, not by this
				// setter.
				chooses = value;
				RaisePropertyChangedEvent("Chooses");
			}
		}

		/// <summary>
		/// 商品选择子菜详细数据
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel> ChooseGoodsDetail
		{
			get { return choosegoodsdetail; }
			set
			{
				// Null is accepted here and leaves ChooseGoodsDetail null, discarding the empty
				// collection the constructor created.
				choosegoodsdetail = value;
				RaisePropertyChangedEvent("ChooseGoodsDetail");
			}
		}

		/// <summary>
		/// 操作员工
		/// </summary>
		public System.String Staff
		{
			get { return staff; }
			set
			{
				staff = value;
				RaisePropertyChangedEvent("Staff");
			}
		}

		/// <summary>
		/// 单位
		/// </summary>
		public System.String Unit
		{
			get { return unit; }
			set
			{
				unit = value;
				RaisePropertyChangedEvent("Unit");
			}
		}

		/// <summary>
		/// 单位ID
		/// </summary>
		public System.Int32 UnitId
		{
			get { return unitid; }
			set
			{
				unitid = value;
				RaisePropertyChangedEvent("UnitId");
			}
		}

		/// <summary>
		/// 前端操作终端
		/// </summary>
		public System.String OperateFrom
		{
			get { return operatefrom; }
			set
			{
				operatefrom = value;
				RaisePropertyChangedEvent("OperateFrom");
			}
		}

		/// <summary>
		/// 员工标识
		/// </summary>
		public System.String OperateStaffId
		{
			get { return operatestaffid; }
			set
			{
				operatestaffid = value;
				RaisePropertyChangedEvent("OperateStaffId");
			}
		}

		/// <summary>
		/// 操作账户id
		/// </summary>
		public System.String OperateUserId
		{
			get { return operateuserid; }
			set
			{
				operateuserid = value;
				RaisePropertyChangedEvent("OperateUserId");
			}
		}

		/// <summary>
		/// 操作备注
		/// </summary>
		public System.String OperateRemark
		{
			get { return operateremark; }
			set
			{
				operateremark = value;
				RaisePropertyChangedEvent("OperateRemark");
			}
		}

		/// <summary>
		/// 是否参与折扣，0不参加
		/// </summary>
		public System.Boolean JoinStore
		{
			// Kept as a bool even though the summary describes a 0 value, so a caller mapping from
			// a numeric field must convert it.
			get { return joinstore; }
			set
			{
				joinstore = value;
				RaisePropertyChangedEvent("JoinStore");
			}
		}

		/// <summary>
		/// 分类名称
		/// </summary>
		public System.String CategoryName
		{
			get { return categoryname; }
			set
			{
				categoryname = value;
				RaisePropertyChangedEvent("CategoryName");
			}
		}

		/// <summary>
		/// 所属厨房大类
		/// </summary>
		public System.Int32 KitchenSort
		{
			get { return kitchensort; }
			set
			{
				kitchensort = value;
				RaisePropertyChangedEvent("KitchenSort");
			}
		}

		/// <summary>
		/// 商品分类ID
		/// </summary>
		public System.Int32 CategoryId
		{
			get { return categoryid; }
			set
			{
				categoryid = value;
				RaisePropertyChangedEvent("CategoryId");
			}
		}

		/// <summary>
		/// 商品选择子菜详细数据
		/// </summary>
		public System.Collections.Generic.List<OrderGoodDetailInfoDTOViewModel> ChooseDetail
		{
			get { return choosedetail; }
			set
			{
				// A List has no change notification, so code that changes ChooseDetail and needs
				// bound views to refresh must assign a list through this setter instead of editing
				// the current one in place.
				choosedetail = value;
				RaisePropertyChangedEvent("ChooseDetail");
			}
		}

		/// <summary>
		/// 商品所属组合
		/// </summary>
		public System.String GoodsType
		{
			get { return goodstype; }
			set
			{
				goodstype = value;
				RaisePropertyChangedEvent("GoodsType");
			}
		}

		/// <summary>
		/// 本单商品
		/// </summary>
		public System.Boolean IsNotHistory
		{
			get { return isnothistory; }
			set
			{
				isnothistory = value;
				RaisePropertyChangedEvent("IsNotHistory");
			}
		}

		/// <summary>
		/// 菜品编码
		/// </summary>
		public System.String GoodSn
		{
			get { return goodsn; }
			set
			{
				goodsn = value;
				RaisePropertyChangedEvent("GoodSn");
			}
		}

		/// <summary>
		/// 已打印数量
		/// </summary>
		public System.Int32 IsPrintKitchen
		{
			// Holds an integer that the summary describes as a printed quantity, so values above 1
			// are expected.
			get { return isprintkitchen; }
			set
			{
				isprintkitchen = value;
				RaisePropertyChangedEvent("IsPrintKitchen");
			}
		}

	}
}
