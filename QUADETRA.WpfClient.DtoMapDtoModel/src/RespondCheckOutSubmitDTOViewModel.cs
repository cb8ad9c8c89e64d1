/*
 * Holds the result of submitting a checkout: order id, serial number, payment type, balance text,
 * preview figures, refund data, an anti-checkout flag and a payment code string. The constructor
 * creates an empty PreviewDataDTOViewModel, so PreviewData is non-null on a new instance. Refund
 * uses the transport type Refund rather than a view model and starts null. Each setter stores the
 * value and calls RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 结账提交-返回客户端-ViewModel
	/// </summary>
	public class RespondCheckOutSubmitDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String orderid;
		private System.String sn;
		private System.String paymenttype;
		private System.String bagtxt;
		private PreviewDataDTOViewModel previewdata;
		/// <summary>
		/// Kept as the transport object itself, not wrapped, so changes inside it are not announced
		/// by this class; only replacing it through Refund is.
		/// </summary>
		private LorveZo.DataTransportObject.Hall.Refund refund;
		/// <summary>
		/// Defaults to false, so a submission reads as a normal checkout unless IsAnti is set.
		/// </summary>
		private System.Boolean isanti;
		private System.String payvcode;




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

		public RespondCheckOutSubmitDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			previewdata = new PreviewDataDTOViewModel();
		}
		/// <summary>
		/// 订单ID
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

		/// <summary>
		/// 订单序列
		/// </summary>
		public System.String Sn
		{
			get { return sn; }
			set
			{
				sn = value;
				RaisePropertyChangedEvent("Sn");
			}
		}

		/// <summary>
		/// 支付方式
		/// </summary>
		public System.String PaymentType
		{
			get { return paymenttype; }
			set
			{
				paymenttype = value;
				RaisePropertyChangedEvent("PaymentType");
			}
		}

		/// <summary>
		/// 余额不足时，订单余额为负数
		/// </summary>
		public System.String BagTxt
		{
			get { return bagtxt; }
			set
			{
				bagtxt = value;
				RaisePropertyChangedEvent("BagTxt");
			}
		}

		/// <summary>
		/// 结账信息
		/// </summary>
		public PreviewDataDTOViewModel PreviewData
		{
			get { return previewdata; }
			set
			{
				previewdata = value;
				RaisePropertyChangedEvent("PreviewData");
			}
		}

		/// <summary>
		/// 退款信息
		/// </summary>
		public LorveZo.DataTransportObject.Hall.Refund Refund
		{
			get { return refund; }
			set
			{
				refund = value;
				RaisePropertyChangedEvent("Refund");
			}
		}

		/// <summary>
		/// 是否反结账
		/// </summary>
		public System.Boolean IsAnti
		{
			get { return isanti; }
			set
			{
				isanti = value;
				RaisePropertyChangedEvent("IsAnti");
			}
		}

		/// <summary>
		/// 微信支付二维码
		/// </summary>
		public System.String PayVcode
		{
			get { return payvcode; }
			set
			{
				payvcode = value;
				RaisePropertyChangedEvent("PayVcode");
			}
		}

	}
}
