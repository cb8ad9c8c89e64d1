/*
 * Holds the items returned for an order's history as an ObservableCollection of
 * HistoryGoodDTOViewModel. The constructor creates it empty, so Goods is non-null on a new
 * instance. Adds and removes raise the collection's own notifications; the Goods setter calls
 * RaisePropertyChangedEvent only when the whole collection is replaced.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System.Collections.ObjectModel;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 历史订单明细数据-响应客户端-ViewModel
	/// </summary>
	public class RespondGetHistoryGoodDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.Collections.ObjectModel.ObservableCollection<HistoryGoodDTOViewModel> goods;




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

		public RespondGetHistoryGoodDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			goods = new System.Collections.ObjectModel.ObservableCollection<HistoryGoodDTOViewModel>();
		}
		/// <summary>
		/// 单个商品数据
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<HistoryGoodDTOViewModel> Goods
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
