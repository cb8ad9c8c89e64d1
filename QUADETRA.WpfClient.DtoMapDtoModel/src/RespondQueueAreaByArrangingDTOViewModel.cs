/*
 * Holds every queue-calling area, each as an element view model in an observable collection that
 * starts empty.
 */
using LorveZo.DataTransportObject;
using System.Collections.ObjectModel;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 获取所有叫号分区信息视图模型:RespondQueueAreaByArrangingDTOViewModel...
	/// </summary>
	public class RespondQueueAreaByArrangingDTOViewModel : NotifyObject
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
		public RespondQueueAreaByArrangingDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// Assigned to the field, so "InitDatas" is not raised during construction.
			initdatas = new ObservableCollection<RespondQueueAreaByArrangingElementDTOViewModel>();
		}
		///<summary>
		///所有叫号分区ByArranging
		///</summary>
		private ObservableCollection<RespondQueueAreaByArrangingElementDTOViewModel> initdatas = null;
		/// <summary>
		/// The collection raises its own events on add and remove; the setter raises "InitDatas"
		/// only when the whole collection is swapped.
		/// </summary>
		public ObservableCollection<RespondQueueAreaByArrangingElementDTOViewModel> InitDatas
		{
			get { return initdatas; }
			set { initdatas = value;RaisePropertyChangedEvent("InitDatas"); }
		}
	}

}
