/*
 * Describes a response that holds an ObservableCollection of SpceialGoodDTOViewModel rows. Each
 * row has an update time, name, attribute name, goods count and remark, all as strings. The
 * container's constructor creates the collection through its backing field, so it starts empty but
 * non-null, and each row gets a fresh DynamicViewModel in ViewTag.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
	public class SpceialGoodDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public SpceialGoodDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string updatetime; public string UpdateTime { get { return updatetime; } set { updatetime = value; RaisePropertyChangedEvent("UpdateTime"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		private string attrname; public string AttrName { get { return attrname; } set { attrname = value; RaisePropertyChangedEvent("AttrName"); } }
		/// <summary>
		/// GoodsNum is a string, so it cannot be summed or compared numerically without parsing.
		/// </summary>
		private string goodsnum; public string GoodsNum { get { return goodsnum; } set { goodsnum = value; RaisePropertyChangedEvent("GoodsNum"); } }
		private string remark; public string Remark { get { return remark; } set { remark = value; RaisePropertyChangedEvent("Remark"); } }
		#endregion
	}
	public class RespondScreenOrderGetSpecialOrderGoodsDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Rows added to or removed from this collection raise CollectionChanged on the collection.
		/// Only replacing the collection calls RaisePropertyChangedEvent for Goods.
		/// </summary>
		private ObservableCollection<SpceialGoodDTOViewModel> goods; public ObservableCollection<SpceialGoodDTOViewModel> Goods { get { return goods; } set { goods = value; RaisePropertyChangedEvent("Goods"); } }
		#endregion
		public RespondScreenOrderGetSpecialOrderGoodsDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			goods = new ObservableCollection<SpceialGoodDTOViewModel>();
		}
	}
}
