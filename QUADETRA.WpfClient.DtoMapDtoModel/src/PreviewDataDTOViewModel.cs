/*
 * Holds the figures of a checkout preview in bindable form. It mixes string amounts (prices and
 * earnest) with decimal amounts (discounts, coupons, wipe and service values) and two int fields.
 * Every setter stores the value and then calls RaisePropertyChangedEvent with a name that matches
 * its property exactly, including lower-camel ones such as miniPrice and cardNo. Nothing is
 * computed here: totals and discounts are independent fields, so keeping them consistent is up to
 * whoever fills the object. RespondCheckOutSubmitDTOViewModel creates one of these as its
 * PreviewData.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 结账预览-ViewModel
	/// </summary>
	public class PreviewDataDTOViewModel : NotifyObject
	{
		private object viewtag;
		/// <summary>
		/// The string amounts start null while the decimal ones start at 0, so an unset string
		/// amount and an unset decimal amount read differently: null versus 0.
		/// </summary>
		private System.String finalprice;
		private System.String fuckprice;
		private System.String changeprice;
		private System.String discounttotal;
		private System.String roundprice;
		private System.String memberdiscount;
		private System.String voucherdiscount;
		private System.String privilegeprice;
		private System.String totalprice;
		private System.String realprice;
		private System.String earnest;
		private System.String takeawayprice;
		private System.String deliverprice;
		/// <summary>
		/// From here on the amounts are decimal, which avoids binary floating-point rounding.
		/// DiscountDTOViewModel keeps its point discount as a nullable double, so copying between
		/// the two needs a conversion.
		/// </summary>
		private System.Decimal givediscount;
		private System.Decimal wipeprice;
		private System.Decimal cashcoupondiscount;
		private System.Decimal cashcoupon;
		private System.Decimal refundearnest;
		private System.Decimal rechargediscount;
		private System.Decimal pointdiscount;
		/// <summary>
		/// A plain int, not nullable, so "no points used" and "not reported" both read as 0.
		/// </summary>
		private System.Int32 usepointnum;
		private System.Decimal miniprice;
		private System.Decimal invoiceprice;
		/// <summary>
		/// The card number is held as an Int32, so it cannot keep leading zeros or exceed
		/// 2,147,483,647.
		/// </summary>
		private System.Int32 cardno;
		private System.Decimal cashcouponprice;
		private System.Decimal cashcouponsellprice;
		private System.Decimal actiondiscount;
		private System.Decimal serviceprice;
		private System.Decimal activityrechargeprice;
		private System.String vouchertext;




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

		public PreviewDataDTOViewModel()
		{
			// Assigns ViewTag through its property, so RaisePropertyChangedEvent runs for ViewTag
			// during construction; every other field keeps its default.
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
		/// 折扣
		/// </summary>
		public System.String DiscountTotal
		{
			get { return discounttotal; }
			set
			{
				discounttotal = value;
				RaisePropertyChangedEvent("DiscountTotal");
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
		/// 外带
		/// </summary>
		public System.String TakeawayPrice
		{
			get { return takeawayprice; }
			set
			{
				takeawayprice = value;
				RaisePropertyChangedEvent("TakeawayPrice");
			}
		}

		/// <summary>
		/// 外卖
		/// </summary>
		public System.String DeliverPrice
		{
			get { return deliverprice; }
			set
			{
				deliverprice = value;
				RaisePropertyChangedEvent("DeliverPrice");
			}
		}

		/// <summary>
		/// 赠送折扣
		/// </summary>
		public System.Decimal GiveDiscount
		{
			get { return givediscount; }
			set
			{
				givediscount = value;
				RaisePropertyChangedEvent("GiveDiscount");
			}
		}

		/// <summary>
		/// 抹零金额
		/// </summary>
		public System.Decimal WipePrice
		{
			get { return wipeprice; }
			set
			{
				// WipePrice is a decimal here while RoundPrice above is a string; the two are
				// independent fields, and setting one does not update the other.
				wipeprice = value;
				RaisePropertyChangedEvent("WipePrice");
			}
		}

		/// <summary>
		/// 代金券折扣金额
		/// </summary>
		public System.Decimal CashCouponDiscount
		{
			get { return cashcoupondiscount; }
			set
			{
				cashcoupondiscount = value;
				RaisePropertyChangedEvent("CashCouponDiscount");
			}
		}

		/// <summary>
		/// 代金券兑换金额
		/// </summary>
		public System.Decimal CashCoupon
		{
			get { return cashcoupon; }
			set
			{
				// CashCoupon, CashCouponDiscount, CashCouponPrice and CashCouponSellPrice are four
				// independent decimals; setting one leaves the others unchanged.
				cashcoupon = value;
				RaisePropertyChangedEvent("CashCoupon");
			}
		}

		/// <summary>
		/// 退还定金
		/// </summary>
		public System.Decimal RefundEarnest
		{
			get { return refundearnest; }
			set
			{
				refundearnest = value;
				RaisePropertyChangedEvent("RefundEarnest");
			}
		}

		/// <summary>
		/// 储值折抵现金
		/// </summary>
		public System.Decimal RechargeDiscount
		{
			get { return rechargediscount; }
			set
			{
				rechargediscount = value;
				RaisePropertyChangedEvent("RechargeDiscount");
			}
		}

		/// <summary>
		/// 积分折抵现金
		/// </summary>
		public System.Decimal pointDiscount
		{
			get { return pointdiscount; }
			set
			{
				// Notifies under pointDiscount with a lower-case p, the property's exact name; the
				// literal must stay identical to the property name.
				pointdiscount = value;
				RaisePropertyChangedEvent("pointDiscount");
			}
		}

		/// <summary>
		/// 使用积分数据
		/// </summary>
		public System.Int32 usePointNum
		{
			get { return usepointnum; }
			set
			{
				usepointnum = value;
				RaisePropertyChangedEvent("usePointNum");
			}
		}

		/// <summary>
		/// 代金折扣
		/// </summary>
		public System.Decimal miniPrice
		{
			get { return miniprice; }
			set
			{
				miniprice = value;
				RaisePropertyChangedEvent("miniPrice");
			}
		}

		/// <summary>
		/// 抹零
		/// </summary>
		public System.Decimal invoicePrice
		{
			get { return invoiceprice; }
			set
			{
				invoiceprice = value;
				RaisePropertyChangedEvent("invoicePrice");
			}
		}

		/// <summary>
		/// 会员卡号
		/// </summary>
		public System.Int32 cardNo
		{
			get { return cardno; }
			set
			{
				cardno = value;
				// Raised as cardNo to match the lower-camel property name; renaming the property
				// without this literal would leave it announcing a name that no longer exists.
				RaisePropertyChangedEvent("cardNo");
			}
		}

		/// <summary>
		/// 抵扣现金券
		/// </summary>
		public System.Decimal CashCouponPrice
		{
			get { return cashcouponprice; }
			set
			{
				cashcouponprice = value;
				RaisePropertyChangedEvent("CashCouponPrice");
			}
		}

		/// <summary>
		/// 消费金额现金券
		/// </summary>
		public System.Decimal CashCouponSellPrice
		{
			get { return cashcouponsellprice; }
			set
			{
				cashcouponsellprice = value;
				RaisePropertyChangedEvent("CashCouponSellPrice");
			}
		}

		/// <summary>
		/// 活动折扣
		/// </summary>
		public System.Decimal ActionDiscount
		{
			get { return actiondiscount; }
			set
			{
				// ActionDiscount and ActivityRechargePrice are separate decimals, and neither
				// feeds into DiscountTotal, which is a string set on its own.
				actiondiscount = value;
				RaisePropertyChangedEvent("ActionDiscount");
			}
		}

		/// <summary>
		/// 抹零
		/// </summary>
		public System.Decimal servicePrice
		{
			get { return serviceprice; }
			set
			{
				serviceprice = value;
				RaisePropertyChangedEvent("servicePrice");
			}
		}

		/// <summary>
		/// 停车卷使用金额
		/// </summary>
		public System.Decimal ActivityRechargePrice
		{
			get { return activityrechargeprice; }
			set
			{
				activityrechargeprice = value;
				RaisePropertyChangedEvent("ActivityRechargePrice");
			}
		}

		/// <summary>
		/// 优惠券
		/// </summary>
		public System.String voucherText
		{
			get { return vouchertext; }
			set
			{
				vouchertext = value;
				// DiscountDTOViewModel exposes the same text as VoucherText; because the
				// capitalisation differs, code that copies by property name must map the two
				// explicitly.
				RaisePropertyChangedEvent("voucherText");
			}
		}

	}
}
