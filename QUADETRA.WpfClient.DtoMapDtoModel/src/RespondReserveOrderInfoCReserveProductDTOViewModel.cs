/*
 * Describes one product line in a reservation: detail, product and kind IDs, a gift flag, a
 * numeric price, quantity and total, and text retail price and quantity. Each property is stored
 * as given with a change event under its name, and none is derived from another.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 具体商品视图模型:RespondReserveOrderInfoCReserveProductDTOViewModel...
	/// </summary>
	public class RespondReserveOrderInfoCReserveProductDTOViewModel : NotifyObject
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
		public RespondReserveOrderInfoCReserveProductDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///预约详细ID
		///</summary>
		private string id = null;
		public string ID
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("ID"); }
		}

		///<summary>
		///商品ID
		///</summary>
		private string goodsid = null;
		public string GoodsID
		{
			get { return goodsid; }
			set { goodsid = value;RaisePropertyChangedEvent("GoodsID"); }
		}

		///<summary>
		///商品类型ID
		///</summary>
		private string kindsid = null;
		public string KindsID
		{
			get { return kindsid; }
			set { kindsid = value;RaisePropertyChangedEvent("KindsID"); }
		}

		///<summary>
		///是否赠送
		///</summary>
		private bool isgive = false;
		/// <summary>
		/// Defaults to false; it does not zero Price or Total when set.
		/// </summary>
		public bool IsGive
		{
			get { return isgive; }
			set { isgive = value;RaisePropertyChangedEvent("IsGive"); }
		}

		///<summary>
		///价格
		///</summary>
		private double price = 0d;
		/// <summary>
		/// A double, so decimal amounts such as 0.1 are held as binary approximations.
		/// </summary>
		public double Price
		{
			get { return price; }
			set { price = value;RaisePropertyChangedEvent("Price"); }
		}

		///<summary>
		///零售价
		///</summary>
		private string retailprice = null;
		public string RetailPrice
		{
			get { return retailprice; }
			set { retailprice = value;RaisePropertyChangedEvent("RetailPrice"); }
		}

		///<summary>
		///菜品数量
		///</summary>
		private double number = 0d;
		/// <summary>
		/// Also a double, which allows fractional quantities such as 0.5.
		/// </summary>
		public double Number
		{
			get { return number; }
			set { number = value;RaisePropertyChangedEvent("Number"); }
		}

		///<summary>
		///菜实际零售数量
		///</summary>
		private string retailnumber = null;
		/// <summary>
		/// Text kept separate from the numeric Number, so the two can disagree.
		/// </summary>
		public string RetailNumber
		{
			get { return retailnumber; }
			set { retailnumber = value;RaisePropertyChangedEvent("RetailNumber"); }
		}

		private double total = 0d;
		/// <summary>
		/// Not computed: with Price 12.5 and Number 2, Total stays 0 until something assigns 25.
		/// </summary>
		public double Total
		{
			get { return total; }
			set { total = value;RaisePropertyChangedEvent("Total"); }
		}
	}
}
