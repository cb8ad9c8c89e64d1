/*
 * Holds one usage rule for a cash voucher: a lower and an upper amount bound and the amount taken
 * off, all as decimal properties.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 代金劵使用规则
	/// </summary>
	public class VoucherCashRulesEntity
	{
		private int _id;
		private int _voucher_id;
		/// <summary>
		/// Nothing here enforces Min &lt;= Max or a non-negative Value; for example, Min 50 with
		/// Max 20 is stored as given.
		/// </summary>
		private decimal _min;
		private decimal _max;
		private decimal _value;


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
		/// 优惠劵Id
		/// </summary>
		public int Voucher_id
		{
			get
			{
				return _voucher_id;
			}
			set
			{
				_voucher_id = value;
			}
		}


		/// <summary>
		/// 最低金额
		/// </summary>
		public decimal Min
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
			}
		}


		/// <summary>
		/// 最高金额
		/// </summary>
		public decimal Max
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
			}
		}


		/// <summary>
		/// 立减金额
		/// </summary>
		public decimal Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

	}
}
