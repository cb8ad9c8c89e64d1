/*
 * Carries the order item lines to send for an order change, held as an ObservableCollection of
 * OrderGoodDTOViewModel. The constructor creates the collection empty, so items can be added to
 * Goods on a new instance. The collection reports its own adds and removes; the Goods setter only
 * announces replacement of the whole collection.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System.Collections.ObjectModel;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 变更订单商品数据-请求客户端-ViewModel
	/// </summary>
	public class RequestChangeOrderGoodsDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.Collections.ObjectModel.ObservableCollection<OrderGoodDTOViewModel> goods;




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

		public RequestChangeOrderGoodsDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			goods = new System.Collections.ObjectModel.ObservableCollection<OrderGoodDTOViewModel>();
		}
		/// <summary>
		/// 所有商品数据
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<OrderGoodDTOViewModel> Goods
		{
			get { return goods; }
			set
			{
				goods = value;
				RaisePropertyChangedEvent("Goods");
			}
		}

	}
}
