/*
 * Holds one backup row of an ordered-dishes record. It has the same fields and types as
 * SnacksEntity except Seat_id, so copying a record into it drops the seat link. Each property
 * passes straight through to its private field.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 配菜过后的订单备份
	/// </summary>
	public class SnacksBackEntity
	{
		private int _id;
		private int _server_id;
		private int _order_id;
		/// <summary>
		/// Created is a DateTime; if it is never set it keeps default(DateTime), which is
		/// DateTime.MinValue.
		/// </summary>
		private System.DateTime _created;
		private string _mark;
		/// <summary>
		/// Is_pay is an int flag, so the paid state is whatever value the writing code chose.
		/// </summary>
		private int _is_pay;
		private int _serial;
		/// <summary>
		/// Serial_code is text while Serial is an int, and nothing here keeps the two in step.
		/// </summary>
		private string _serial_code;
		private string _from;


		/// <summary>
		/// 主键ID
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
		/// 商家ID
		/// </summary>
		public int Server_id
		{
			get
			{
				return _server_id;
			}
			set
			{
				_server_id = value;
			}
		}


		/// <summary>
		/// 订单编号ID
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
		/// 创建时间
		/// </summary>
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
		/// 备注
		/// </summary>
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


		/// <summary>
		/// 是否已支付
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
		/// 点单编号
		/// </summary>
		public int Serial
		{
			get
			{
				return _serial;
			}
			set
			{
				_serial = value;
			}
		}


		/// <summary>
		/// 配菜连接
		/// </summary>
		public string Serial_code
		{
			get
			{
				return _serial_code;
			}
			set
			{
				_serial_code = value;
			}
		}


		/// <summary>
		/// 来自哪里
		/// </summary>
		public string From
		{
			get
			{
				return _from;
			}
			set
			{
				_from = value;
			}
		}

	}
}
