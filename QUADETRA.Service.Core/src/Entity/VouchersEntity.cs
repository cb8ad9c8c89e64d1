/*
 * Describes one voucher offered by a merchant: its name and type, the claim window, the per-member
 * claim limit, discount or cash rule settings, the total count and a link. Every property is a
 * plain pass-through, so the class enforces no rule between the fields.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 优惠劵
	/// </summary>
	public class VouchersEntity
	{
		private int _id;
		private int _user_id;
		private string _name;
		/// <summary>
		/// Type is free text, and the code that reads it decides which of the coupon fields apply.
		/// </summary>
		private string _type;
		private System.DateTime _start_time;
		private System.DateTime _end_time;
		/// <summary>
		/// Consume_times and Count are ints with no lower bound here, so 0 or negative values are
		/// stored unchanged.
		/// </summary>
		private int _consume_times;
		/// <summary>
		/// The rule and cash type selectors are strings while the summaries speak of 0 and 1, so a
		/// check must compare text such as "0" rather than the number.
		/// </summary>
		private string _coupon_rule_type;
		/// <summary>
		/// Coupon_discount_value and Coupon_cash_value are decimals whose meaning depends on the
		/// matching type string; the class does not validate the pairing.
		/// </summary>
		private decimal _coupon_discount_value;
		private string _coupon_cash_type;
		private decimal _coupon_cash_value;
		private int _count;
		private string _url;


		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}


		/// <summary>
		/// 商户ID
		/// </summary>
		public int User_id
		{
			get
			{
				return _user_id;
			}
			set
			{
				_user_id = value;
			}
		}


		/// <summary>
		/// 优惠劵名字标识
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}


		/// <summary>
		/// 优惠劵类型
		/// </summary>
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}


		/// <summary>
		/// 开始领取时间
		/// </summary>
		public System.DateTime Start_time
		{
			get
			{
				return _start_time;
			}
			set
			{
				_start_time = value;
			}
		}


		/// <summary>
		/// 结束领取时间
		/// </summary>
		public System.DateTime End_time
		{
			get
			{
				return _end_time;
			}
			set
			{
				_end_time = value;
			}
		}


		/// <summary>
		/// 每个会员可领取次数
		/// </summary>
		public int Consume_times
		{
			get
			{
				return _consume_times;
			}
			set
			{
				_consume_times = value;
			}
		}


		/// <summary>
		/// 打折劵重要类型字段
		/// </summary>
		public string Coupon_rule_type
		{
			get
			{
				return _coupon_rule_type;
			}
			set
			{
				_coupon_rule_type = value;
			}
		}


		/// <summary>
		/// coupon_rule_type类型对应的数值，0为全单折扣，1为全单立减
		/// </summary>
		public decimal Coupon_discount_value
		{
			get
			{
				return _coupon_discount_value;
			}
			set
			{
				_coupon_discount_value = value;
			}
		}


		/// <summary>
		/// 代金劵类型，0为全场通用，1为指定餐品
		/// </summary>
		public string Coupon_cash_type
		{
			get
			{
				return _coupon_cash_type;
			}
			set
			{
				_coupon_cash_type = value;
			}
		}


		/// <summary>
		/// coupon_cash_type类型对应的数值
		/// </summary>
		public decimal Coupon_cash_value
		{
			get
			{
				return _coupon_cash_value;
			}
			set
			{
				_coupon_cash_value = value;
			}
		}


		/// <summary>
		/// 可被领取张数
		/// </summary>
		public int Count
		{
			get
			{
				return _count;
			}
			set
			{
				_count = value;
			}
		}


		/// <summary>
		/// 链接
		/// </summary>
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}

	}
}
