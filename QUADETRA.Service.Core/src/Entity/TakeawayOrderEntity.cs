/*
 * Holds one takeaway order as mutable properties: customer contact and address, scheduled time,
 * amounts, payment flags, and the identifiers used for orders that arrive from a third-party
 * platform. Most properties read and write a private field. Deliver_Price and Deliver_Type are
 * auto-implemented without an explicit field but behave the same way. Id_server and Member_id are
 * nullable, so an order may have no merchant or member set, while User_id is a plain int that
 * defaults to 0.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 处理外卖的订单
	/// </summary>
	public class TakeawayOrderEntity
	{
		private int _id;
		/// <summary>
		/// Nullable, so the merchant id can be missing. TakeawayOrderBackEntity holds it as a
		/// non-nullable int, so a backup copy must choose a value when this is null.
		/// </summary>
		private System.Nullable<int> _id_server;
		private int _user_id;
		private int _order_id;
		/// <summary>
		/// Nullable member id, where null marks an order without a member. The backup entity can
		/// keep that only as a null string.
		/// </summary>
		private System.Nullable<int> _member_id;
		private string _contect_name;
		private string _contect_phone;
		private System.DateTime _ontime;
		private string _address;
		private string _mark;
		private System.DateTime _created;
		/// <summary>
		/// Earnest, Takeaway_price, Thirdpart_price and Deliver_Price are separate decimals, and
		/// this class computes no total from them.
		/// </summary>
		private decimal _earnest;
		private int _is_pay;
		private string _cancel_reason;
		private string _come_from;
		private decimal _takeaway_price;
		/// <summary>
		/// Print_times has no built-in increment, so a caller that prints must update it
		/// explicitly.
		/// </summary>
		private int _print_times;
		private int _active_arr;
		/// <summary>
		/// Any string is accepted for Pay_type, so values outside the two its summary lists are not
		/// rejected.
		/// </summary>
		private string _pay_type;
		private int _at_once;
		/// <summary>
		/// Thirdpart_id and Thirdpart_serial are plain strings with no uniqueness check here.
		/// Finding a single order by serial depends on the store keeping the values unique.
		/// </summary>
		private string _thirdpart_id;
		private string _thirdpart_serial;
		private decimal _thirdpart_price;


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
		/// 商家用户ID
		/// </summary>
		public System.Nullable<int> Id_server
		{
			get
			{
				return _id_server;
			}
			set
			{
				_id_server = value;
			}
		}


		/// <summary>
		/// 用户ID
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
		/// 订单号ID
		/// </summary>
		public int Order_id
		{
			get
			{
				return _order_id;
			}
			set
			{
				_order_id = value;
			}
		}


		/// <summary>
		/// 会员ID
		/// </summary>
		public System.Nullable<int> Member_id
		{
			get
			{
				return _member_id;
			}
			set
			{
				_member_id = value;
			}
		}


		/// <summary>
		/// 联系人称呼
		/// </summary>
		public string Contect_name
		{
			get
			{
				return _contect_name;
			}
			set
			{
				_contect_name = value;
			}
		}


		/// <summary>
		/// 联系人电话
		/// </summary>
		public string Contect_phone
		{
			get
			{
				return _contect_phone;
			}
			set
			{
				_contect_phone = value;
			}
		}


		/// <summary>
		/// 自动生成的贝配送时间
		/// </summary>
		public System.DateTime Ontime
		{
			get
			{
				return _ontime;
			}
			set
			{
				_ontime = value;
			}
		}


		/// <summary>
		/// 配送地址
		/// </summary>
		public string Address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}


		public string Mark
		{
			get
			{
				return _mark;
			}
			set
			{
				_mark = value;
			}
		}


		public System.DateTime Created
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
		/// 支付订单定金
		/// </summary>
		public decimal Earnest
		{
			get
			{
				return _earnest;
			}
			set
			{
				_earnest = value;
			}
		}


		/// <summary>
		/// 是否支付
		/// </summary>
		public int Is_pay
		{
			get
			{
				return _is_pay;
			}
			set
			{
				_is_pay = value;
			}
		}


		/// <summary>
		/// 取消订单原因
		/// </summary>
		public string Cancel_reason
		{
			get
			{
				return _cancel_reason;
			}
			set
			{
				_cancel_reason = value;
			}
		}


		/// <summary>
		/// api接口来源
		/// </summary>
		public string Come_from
		{
			get
			{
				return _come_from;
			}
			set
			{
				_come_from = value;
			}
		}


		/// <summary>
		/// 外卖金额
		/// </summary>
		public decimal Takeaway_price
		{
			get
			{
				return _takeaway_price;
			}
			set
			{
				_takeaway_price = value;
			}
		}


		public int Print_times
		{
			get
			{
				return _print_times;
			}
			set
			{
				_print_times = value;
			}
		}


		/// <summary>
		/// 查看新订单是否弹出通知
		/// </summary>
		public int Active_arr
		{
			get
			{
				return _active_arr;
			}
			set
			{
				_active_arr = value;
			}
		}


		/// <summary>
		/// 货到付款类型.在线支付online.餐厅收银货到付款off_line.
		/// </summary>
		public string Pay_type
		{
			get
			{
				return _pay_type;
			}
			set
			{
				_pay_type = value;
			}
		}


		/// <summary>
		/// 是否立即配送
		/// </summary>
		public int At_once
		{
			get
			{
				return _at_once;
			}
			set
			{
				_at_once = value;
			}
		}


		/// <summary>
		/// 三方订单号
		/// </summary>
		public string Thirdpart_id
		{
			get
			{
				return _thirdpart_id;
			}
			set
			{
				_thirdpart_id = value;
			}
		}


		/// <summary>
		/// 三方平台流水号（唯一id用于定位某一笔订单）
		/// </summary>
		public string Thirdpart_serial
		{
			get
			{
				return _thirdpart_serial;
			}
			set
			{
				_thirdpart_serial = value;
			}
		}


		/// <summary>
		/// 三方付款金额
		/// </summary>
		public decimal Thirdpart_price
		{
			get
			{
				return _thirdpart_price;
			}
			set
			{
				_thirdpart_price = value;
			}
		}

		/// <summary>
		/// Deliver_Price defaults to 0 and Deliver_Type to null until they are set.
		/// </summary>
		public decimal Deliver_Price { get; set; }
		public string Deliver_Type { get; set; }
	}
}
