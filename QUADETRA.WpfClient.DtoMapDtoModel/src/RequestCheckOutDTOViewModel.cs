/*
 * Holds the seat and order identifiers used to request checkout data, both as strings that stay
 * null until assigned. Each setter stores the value and calls RaisePropertyChangedEvent with the
 * property's name; the constructor only attaches a DynamicViewModel as ViewTag.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 所有优惠支付方式-请求客户端-ViewModel
	/// </summary>
	public class RequestCheckOutDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String seatid;
		private System.String orderid;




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

		public RequestCheckOutDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// 座位号
		/// </summary>
		public System.String SeatId
		{
			get { return seatid; }
			set
			{
				seatid = value;
				RaisePropertyChangedEvent("SeatId");
			}
		}

		/// <summary>
		/// 订单号
		/// </summary>
		public System.String OrderId
		{
			get { return orderid; }
			set
			{
				orderid = value;
				RaisePropertyChangedEvent("OrderId");
			}
		}

	}
}
