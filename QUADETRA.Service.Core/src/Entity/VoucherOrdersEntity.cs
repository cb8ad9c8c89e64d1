/*
 * Holds one record of a voucher being claimed: the voucher id, the claimant's phone, a voucher
 * code, a validity window, the claim time and a used flag. Each property is a direct pass-through
 * to its private field.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 优惠劵领取记录表
	/// </summary>
	public class VoucherOrdersEntity
	{
		private int _id;
		private int _voucher_id;
		private int _active;
		private string _mobile;
		private string _number;
		/// <summary>
		/// Start_time and End_time are DateTime while Created is an int, so the two kinds of time
		/// cannot be compared without a conversion.
		/// </summary>
		private System.DateTime _start_time;
		/// <summary>
		/// No check keeps End_time after Start_time, and an unset value stays DateTime.MinValue.
		/// </summary>
		private System.DateTime _end_time;
		private int _created;
		private int _is_use;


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


		public int Active
		{
			get
			{
				return _active;
			}
			set
			{
				_active = value;
			}
		}


		/// <summary>
		/// 手机
		/// </summary>
		public string Mobile
		{
			get
			{
				return _mobile;
			}
			set
			{
				_mobile = value;
			}
		}


		/// <summary>
		/// 优惠劵标示
		/// </summary>
		public string Number
		{
			get
			{
				return _number;
			}
			set
			{
				_number = value;
			}
		}


		/// <summary>
		/// 开始时间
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
		/// 结束时间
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
		/// 领取时间
		/// </summary>
		public int Created
		{
			get
			{
				return _created;
			}
			set
			{
				_created = value;
			}
		}


		/// <summary>
		/// 是否使用
		/// </summary>
		public int Is_use
		{
			get
			{
				return _is_use;
			}
			set
			{
				_is_use = value;
			}
		}

	}
}
