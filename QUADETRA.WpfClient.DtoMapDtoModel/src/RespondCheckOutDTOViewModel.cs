/*
 * Gathers what a checkout screen shows for one order. That covers the order id, print text, total,
 * earnest and two payment strings. It also covers the discount breakdown, member, coupon, cash
 * coupons, privilege beans and payment types. The constructor creates every nested object and both
 * lists, so none of those properties is null on a new instance, while the string properties start
 * null. Setters replace whole objects and call RaisePropertyChangedEvent with the property's name;
 * changes made inside a nested object do not pass through these setters.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using System.Collections.Generic;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 所有优惠支付方式-响应客户端-ViewModel
	/// </summary>
	public class RespondCheckOutDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String orderid;
		private System.String printtxt;
		private System.String totalprice;
		/// <summary>
		/// The total and earnest are strings here, unlike the decimal amounts in
		/// PreviewDataDTOViewModel.
		/// </summary>
		private System.String earnest;
		private System.String yeewx;
		private System.String alipay;
		private DiscountDTOViewModel discount;
		private RetDTOViewModel member;
		private CouponDTOViewModel coupon;
		private System.Collections.Generic.List<CashCouponDTOViewModel> cashcoupons;
		private PrivilegeBeansDTOViewModel privilegebeans;
		private System.Collections.Generic.List<PayTypeDTOViewModel> paytypes;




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

		public RespondCheckOutDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// These fields are filled directly rather than through the setters, so no notification
			// is raised for them during construction; only ViewTag is announced.
			discount = new DiscountDTOViewModel();
			member = new RetDTOViewModel();
			coupon = new CouponDTOViewModel();
			// CashCoupons and PayTypes are plain Lists, so adding to or removing from them raises
			// no notification; only assigning a new list through the setter announces a change.
			cashcoupons = new System.Collections.Generic.List<CashCouponDTOViewModel>();
			privilegebeans = new PrivilegeBeansDTOViewModel();
			paytypes = new System.Collections.Generic.List<PayTypeDTOViewModel>();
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
		/// 打印信息
		/// </summary>
		public System.String PrintTxt
		{
			get { return printtxt; }
			set
			{
				printtxt = value;
				RaisePropertyChangedEvent("PrintTxt");
			}
		}

		/// <summary>
		/// 总额
		/// </summary>
		public System.String TotalPrice
		{
			get { return totalprice; }
			set
			{
				totalprice = value;
				RaisePropertyChangedEvent("TotalPrice");
			}
		}

		/// <summary>
		/// 定金
		/// </summary>
		public System.String Earnest
		{
			get { return earnest; }
			set
			{
				earnest = value;
				RaisePropertyChangedEvent("Earnest");
			}
		}

		/// <summary>
		/// 银联支付
		/// </summary>
		public System.String YeeWx
		{
			get { return yeewx; }
			set
			{
				yeewx = value;
				RaisePropertyChangedEvent("YeeWx");
			}
		}

		/// <summary>
		/// 微信支付
		/// </summary>
		public System.String Alipay
		{
			get { return alipay; }
			set
			{
				alipay = value;
				RaisePropertyChangedEvent("Alipay");
			}
		}

		/// <summary>
		/// 总优惠
		/// </summary>
		public DiscountDTOViewModel Discount
		{
			get { return discount; }
			set
			{
				// Null is accepted here and replaces the DiscountDTOViewModel the constructor
				// created, so readers of Discount cannot count on it being non-null after a set.
				discount = value;
				RaisePropertyChangedEvent("Discount");
			}
		}

		/// <summary>
		/// 会员信息
		/// </summary>
		public RetDTOViewModel Member
		{
			get { return member; }
			set
			{
				member = value;
				RaisePropertyChangedEvent("Member");
			}
		}

		/// <summary>
		/// 优惠券
		/// </summary>
		public CouponDTOViewModel Coupon
		{
			get { return coupon; }
			set
			{
				coupon = value;
				RaisePropertyChangedEvent("Coupon");
			}
		}

		/// <summary>
		/// 代金券
		/// </summary>
		public System.Collections.Generic.List<CashCouponDTOViewModel> CashCoupons
		{
			get { return cashcoupons; }
			set
			{
				cashcoupons = value;
				RaisePropertyChangedEvent("CashCoupons");
			}
		}

		/// <summary>
		/// 特权豆
		/// </summary>
		public PrivilegeBeansDTOViewModel PrivilegeBeans
		{
			get { return privilegebeans; }
			set
			{
				privilegebeans = value;
				RaisePropertyChangedEvent("PrivilegeBeans");
			}
		}

		/// <summary>
		/// 支付完方式
		/// </summary>
		public System.Collections.Generic.List<PayTypeDTOViewModel> PayTypes
		{
			get { return paytypes; }
			set
			{
				paytypes = value;
				RaisePropertyChangedEvent("PayTypes");
			}
		}

	}
}
