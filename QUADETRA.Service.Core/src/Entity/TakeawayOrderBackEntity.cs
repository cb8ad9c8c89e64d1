/*
 * Holds one backup row of a takeaway order as plain get/set properties. It carries the fields of
 * TakeawayOrderEntity except the third-party and delivery ones, and several types differ:
 * Id_server is a non-nullable int, while User_id and Member_id are strings. Copying an order into
 * it therefore needs conversions, and a null Id_server on the source side has to become some int
 * here.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 备份外卖订单的表
	/// </summary>
	public class TakeawayOrderBackEntity
	{
		private int _id;
		private int _id_server;
		/// <summary>
		/// User_id and Member_id are strings here but ints in TakeawayOrderEntity. Converting them
		/// back fails for any text that does not parse as an int.
		/// </summary>
		private string _user_id;
		private int _order_id;
		private string _member_id;
		private string _contect_name;
		private string _contect_phone;
		/// <summary>
		/// Ontime and Created default to DateTime.MinValue when they are never assigned.
		/// </summary>
		private System.DateTime _ontime;
		private string _address;
		private string _mark;
		private System.DateTime _created;
		/// <summary>
		/// Earnest and Takeaway_price are decimals stored independently; nothing here derives one
		/// from the other or from any total.
		/// </summary>
		private decimal _earnest;
		private int _is_pay;
		private string _cancel_reason;
		private string _come_from;
		private decimal _takeaway_price;
		/// <summary>
		/// Print_times is a plain counter with no increment logic in this class, so callers must
		/// read, add and write it themselves.
		/// </summary>
		private int _print_times;
		private int _active_arr;
		/// <summary>
		/// Pay_type accepts any string, including null or a spelling other than the two values its
		/// summary lists.
		/// </summary>
		private string _pay_type;
		/// <summary>
		/// At_once and Active_arr are int flags, not bools, so the meaning of each value rests with
		/// the reading code.
		/// </summary>
		private int _at_once;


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
		public int Id_server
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
		public string User_id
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
		public string Member_id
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

	}
}
