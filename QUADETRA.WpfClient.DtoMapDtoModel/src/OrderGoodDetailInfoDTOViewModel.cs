/*
 * Holds one selectable sub-item of an ordered set meal for binding, with an integer Count and
 * InitCount and string identifiers. Each setter stores the value and calls
 * RaisePropertyChangedEvent with the property's name. OrderGoodDTOViewModel keeps lists of these
 * in ChooseGoodsDetail and ChooseDetail.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 订单商品套菜子菜DTO-UI
	/// </summary>
	public class OrderGoodDetailInfoDTOViewModel : NotifyObject
	{
		private object viewtag;
		/// <summary>
		/// Count and InitCount are separate fields, so a caller can compare the current Count with
		/// the starting quantity kept in InitCount; nothing here ties the two together or resets
		/// one from the other.
		/// </summary>
		private System.Int32 count;
		private System.Int32 initcount;
		private System.String id;
		private System.String name;
		private System.String unit;
		/// <summary>
		/// Category and unit identifiers are strings here, whereas OrderGoodDTOViewModel stores
		/// CategoryId and UnitId as int, so copying between the two needs a conversion.
		/// </summary>
		private System.String categoryid;
		private System.String categoryname;
		private System.String kindsid;
		private System.String retailtotal;
		private System.String unitid;
		private System.Boolean isselect;




		/// <summary>
		/// WPF控件可绑定属性。由DTOViewModelClassCreater自动生成代码。
		/// </summary>
		public object ViewTag
		{
			get { return viewtag; }
			set
			{
				viewtag = value;
				RaisePropertyChangedEvent("ViewTag");
			}
		}

		public OrderGoodDetailInfoDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// 数量
		/// </summary>
		public System.Int32 Count
		{
			get { return count; }
			set
			{
				count = value;
				RaisePropertyChangedEvent("Count");
			}
		}

		/// <summary>
		/// 初始数量
		/// </summary>
		public System.Int32 InitCount
		{
			get { return initcount; }
			set
			{
				initcount = value;
				RaisePropertyChangedEvent("InitCount");
			}
		}

		/// <summary>
		/// 主菜商品ID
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
		/// 商品名称
		/// </summary>
		public System.String Name
		{
			get { return name; }
			set
			{
				name = value;
				RaisePropertyChangedEvent("Name");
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
		/// 分类id
		/// </summary>
		public System.String CategoryID
		{
			get { return categoryid; }
			set
			{
				categoryid = value;
				// The notification uses this property's upper-case ID spelling, CategoryID, and
				// must match it exactly.
				RaisePropertyChangedEvent("CategoryID");
			}
		}

		/// <summary>
		/// 该菜品的分类名称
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
		/// 该菜所有可选属性值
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
		/// 总价
		/// </summary>
		public System.String RetailTotal
		{
			get { return retailtotal; }
			set
			{
				retailtotal = value;
				RaisePropertyChangedEvent("RetailTotal");
			}
		}

		/// <summary>
		/// 单位ID
		/// </summary>
		public System.String UnitID
		{
			get { return unitid; }
			set
			{
				unitid = value;
				RaisePropertyChangedEvent("UnitID");
			}
		}

		/// <summary>
		/// 是否选中
		/// </summary>
		public System.Boolean IsSelect
		{
			get { return isselect; }
			set
			{
				// IsSelect starts false, so a new sub-item is unselected until code sets it.
				isselect = value;
				RaisePropertyChangedEvent("IsSelect");
			}
		}

	}
}
