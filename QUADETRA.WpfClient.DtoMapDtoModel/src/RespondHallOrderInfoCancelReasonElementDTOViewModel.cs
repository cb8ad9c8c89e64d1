/*
 * Represents one selectable cancellation reason: the reason text and an IsChecked flag that starts
 * false. Each setter stores its value and then calls RaisePropertyChangedEvent with the property's
 * name, with no equality check, so setting IsChecked to its current value still announces a
 * change. Instances of this class make up the list held by
 * RespondHallOrderInfoCancelReasonDTOViewModel.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 订单取消原因元数据-响应客户端-ViewModel
	/// </summary>
	public class RespondHallOrderInfoCancelReasonElementDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String cancelreason;
		private System.Boolean ischecked;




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

		public RespondHallOrderInfoCancelReasonElementDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// 订单取消原因
		/// </summary>
		public System.String CancelReason
		{
			get { return cancelreason; }
			set
			{
				cancelreason = value;
				RaisePropertyChangedEvent("CancelReason");
			}
		}

		/// <summary>
		/// 是否选中
		/// </summary>
		public System.Boolean IsChecked
		{
			get { return ischecked; }
			set
			{
				ischecked = value;
				RaisePropertyChangedEvent("IsChecked");
			}
		}

	}
}
