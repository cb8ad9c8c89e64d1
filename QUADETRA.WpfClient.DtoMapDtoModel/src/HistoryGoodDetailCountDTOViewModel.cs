/*
 * Wraps a single count, held as a string, in a bindable object: setting Count stores it and calls
 * RaisePropertyChangedEvent with "Count", and the constructor attaches a DynamicViewModel as
 * ViewTag. Count stays null until assigned.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 历史订单明细中的统计数量-ViewModel
	/// </summary>
	public class HistoryGoodDetailCountDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String count;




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

		public HistoryGoodDetailCountDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		public System.String Count
		{
			get { return count; }
			set
			{
				count = value;
				RaisePropertyChangedEvent("Count");
			}
		}

	}
}
