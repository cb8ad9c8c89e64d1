/*
 * Holds a product's ID, name, retail total and unit, each as a string that starts null and is
 * announced by name when set.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 商品基本信息视图模型:RespondReserveOrderInfoCGoodDTOViewModel...
	/// </summary>
	public class RespondReserveOrderInfoCGoodDTOViewModel : NotifyObject
	{
		private object viewtag = null;
		public object ViewTag
		{
			get { return viewtag; }
			set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
		}

		/// <summary>
		///构造函数
		/// </summary>
		public RespondReserveOrderInfoCGoodDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///商品ID
		///</summary>
		private string id = null;
		/// <summary>
		/// Text, so "01" and "1" count as different IDs.
		/// </summary>
		public string ID
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("ID"); }
		}

		///<summary>
		///商品名字
		///</summary>
		private string name = null;
		public string Name
		{
			get { return name; }
			set { name = value;RaisePropertyChangedEvent("Name"); }
		}

		///<summary>
		///零售价格
		///</summary>
		private string retailtotal = null;
		/// <summary>
		/// A string rather than a number, so it must be parsed before any arithmetic.
		/// </summary>
		public string RetailTotal
		{
			get { return retailtotal; }
			set { retailtotal = value;RaisePropertyChangedEvent("RetailTotal"); }
		}

		///<summary>
		///单位
		///</summary>
		private string unit = null;
		/// <summary>
		/// Stored as given, with no fixed set of units checked here.
		/// </summary>
		public string Unit
		{
			get { return unit; }
			set { unit = value;RaisePropertyChangedEvent("Unit"); }
		}
	}
}
