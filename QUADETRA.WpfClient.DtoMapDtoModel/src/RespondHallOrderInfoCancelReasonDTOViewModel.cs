/*
 * Holds order cancellation reasons in two forms: a single text in CancelReasonText and a list of
 * reason elements in LogCancelReasonText. The constructor creates the list empty, so it is
 * non-null on a new instance, while the text starts null. Each setter stores the value and calls
 * RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using System.Collections.Generic;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 订单取消原因数据-响应客户端-ViewModel
	/// </summary>
	public class RespondHallOrderInfoCancelReasonDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String cancelreasontext;
		private System.Collections.Generic.List<RespondHallOrderInfoCancelReasonElementDTOViewModel> logcancelreasontext;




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

		public RespondHallOrderInfoCancelReasonDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// A plain List, so adding reasons after binding raises no change notification;
			// assigning a new list through LogCancelReasonText does.
			logcancelreasontext = new System.Collections.Generic.List<RespondHallOrderInfoCancelReasonElementDTOViewModel>();
		}
		/// <summary>
		/// 订单取消原因（立即执行返回字符串）
		/// </summary>
		public System.String CancelReasonText
		{
			get { return cancelreasontext; }
			set
			{
				cancelreasontext = value;
				RaisePropertyChangedEvent("CancelReasonText");
			}
		}

		/// <summary>
		/// 订单取消日志原因备注（后台异常日志返回集合）
		/// </summary>
		public System.Collections.Generic.List<RespondHallOrderInfoCancelReasonElementDTOViewModel> LogCancelReasonText
		{
			get { return logcancelreasontext; }
			set
			{
				logcancelreasontext = value;
				RaisePropertyChangedEvent("LogCancelReasonText");
			}
		}

	}
}
