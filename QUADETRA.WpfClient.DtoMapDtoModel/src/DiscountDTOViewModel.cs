/*
 * Holds the checkout discount breakdown as bindable properties, nearly all amounts kept as strings
 * exactly as supplied, so any arithmetic or formatting happens outside the class. Every setter
 * stores the value and then calls RaisePropertyChangedEvent with its property's own name. No
 * setter compares the old and new values, so assigning an unchanged value still announces a
 * change. The constructor gives only ViewTag a starting value; each string and both point fields
 * stay null until assigned. RespondCheckOutDTOViewModel creates one of these as its Discount.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 总优惠-UI
	/// </summary>
	public class DiscountDTOViewModel : NotifyObject
	{
		/// <summary>
		/// Backing store for ViewTag, typed object so that the constructor's DynamicViewModel, or
		/// any other object, can be stored here.
		/// </summary>
		private object viewtag;
		/// <summary>
		/// The amounts from here to activityrechargeprice are strings, so an unset one reads as
		/// null rather than "0" and consumers must treat null as not provided.
		/// </summary>
		private System.String finalprice;
		private System.String fuckprice;
		private System.String cashcoupon;
		private System.String changeprice;
		private System.String roundprice;
		private System.String memberdiscount;
		private System.String voucherdiscount;
		private System.String rechargediscount;
		private System.String privilegeprice;
		private System.String totalprice;
		private System.String realprice;
		private System.String vouchertext;
		private System.String invoiceprice;
		private System.String wipeprice;
		private System.String refundearnest;
		private System.String activityrechargeprice;
		/// <summary>
		/// These two are nullable numbers, unlike the string amounts, so null (not supplied) stays
		/// distinct from 0; PreviewDataDTOViewModel holds the same two values as a non-nullable
		/// decimal and int.
		/// </summary>
		private System.Nullable<System.Double> pointdiscount;
		private System.Nullable<System.Int32> usepointnum;




		/// <summary>
		/// WPF控件可绑定属性。由DTOViewModelClassCreater自动生成代码。
		/// </summary>
		public object ViewTag
		{
			get { return viewtag; }
			set
			{
				// The field is written before the notification, so anything that reacts to the
				// change already reads the new value through the getter.
				viewtag = value;
				RaisePropertyChangedEvent("ViewTag");
			}
		}

		public DiscountDTOViewModel()
		{
			// Assigned through the property rather than the field, so RaisePropertyChangedEvent is
			// already called once for ViewTag while the object is being constructed.
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// 应打折后价格
		/// </summary>
		public System.String FinalPrice
		{
			get { return finalprice; }
			set
			{
				finalprice = value;
				RaisePropertyChangedEvent("FinalPrice");
			}
		}

		/// <summary>
		/// 应收不保留小数
		/// </summary>
		public System.String FuckPrice
		{
			get { return fuckprice; }
			set
			{
				fuckprice = value;
				RaisePropertyChangedEvent("FuckPrice");
			}
		}

		/// <summary>
		/// 代金券折扣
		/// </summary>
		public System.String CashCoupon
		{
			get { return cashcoupon; }
			set
			{
				cashcoupon = value;
				RaisePropertyChangedEvent("CashCoupon");
			}
		}

		/// <summary>
		/// 找零
		/// </summary>
		public System.String ChangePrice
		{
			get { return changeprice; }
			set
			{
				changeprice = value;
				RaisePropertyChangedEvent("ChangePrice");
			}
		}

		/// <summary>
		/// 抹零
		/// </summary>
		public System.String RoundPrice
		{
			get { return roundprice; }
			set
			{
				roundprice = value;
				RaisePropertyChangedEvent("RoundPrice");
			}
		}

		/// <summary>
		/// 会员折扣
		/// </summary>
		public System.String MemberDiscount
		{
			get { return memberdiscount; }
			set
			{
				memberdiscount = value;
				RaisePropertyChangedEvent("MemberDiscount");
			}
		}

		/// <summary>
		/// 优惠券折扣
		/// </summary>
		public System.String VoucherDiscount
		{
			get { return voucherdiscount; }
			set
			{
				voucherdiscount = value;
				RaisePropertyChangedEvent("VoucherDiscount");
			}
		}

		/// <summary>
		/// 储值折扣
		/// </summary>
		public System.String RechargeDiscount
		{
			get { return rechargediscount; }
			set
			{
				rechargediscount = value;
				RaisePropertyChangedEvent("RechargeDiscount");
			}
		}

		/// <summary>
		/// 特权折扣
		/// </summary>
		public System.String PrivilegePrice
		{
			get { return privilegeprice; }
			set
			{
				privilegeprice = value;
				RaisePropertyChangedEvent("PrivilegePrice");
			}
		}

		/// <summary>
		/// 账单总价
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
		/// 实收金额
		/// </summary>
		public System.String RealPrice
		{
			get { return realprice; }
			set
			{
				realprice = value;
				RaisePropertyChangedEvent("RealPrice");
			}
		}

		/// <summary>
		/// 优惠券
		/// </summary>
		public System.String VoucherText
		{
			get { return vouchertext; }
			set
			{
				vouchertext = value;
				RaisePropertyChangedEvent("VoucherText");
			}
		}

		/// <summary>
		/// 代金折扣
		/// </summary>
		public System.String InvoicePrice
		{
			get { return invoiceprice; }
			set
			{
				invoiceprice = value;
				RaisePropertyChangedEvent("InvoicePrice");
			}
		}

		/// <summary>
		/// 抹零折扣
		/// </summary>
		public System.String WipePrice
		{
			get { return wipeprice; }
			set
			{
				wipeprice = value;
				RaisePropertyChangedEvent("WipePrice");
			}
		}

		/// <summary>
		/// 退还定金
		/// </summary>
		public System.String RefundEarnest
		{
			get { return refundearnest; }
			set
			{
				refundearnest = value;
				RaisePropertyChangedEvent("RefundEarnest");
			}
		}

		/// <summary>
		/// 活动折扣
		/// </summary>
		public System.String ActivityRechargePrice
		{
			get { return activityrechargeprice; }
			set
			{
				activityrechargeprice = value;
				RaisePropertyChangedEvent("ActivityRechargePrice");
			}
		}

		/// <summary>
		/// 积分折抵的现金
		/// </summary>
		public System.Nullable<System.Double> pointDiscount
		{
			get { return pointdiscount; }
			set
			{
				pointdiscount = value;
				// The name passed here is the lower-camel property name pointDiscount, not
				// PointDiscount. Nothing checks the literal against the property, so keep the two
				// identical if either is renamed.
				RaisePropertyChangedEvent("pointDiscount");
			}
		}

		/// <summary>
		/// 使用的积分数
		/// </summary>
		public System.Nullable<System.Int32> usePointNum
		{
			get { return usepointnum; }
			set
			{
				usepointnum = value;
				RaisePropertyChangedEvent("usePointNum");
			}
		}

	}
}
