/*
 * Holds one row of the main ordered-dishes table as mutable properties, each backed by its own
 * private field. The data-annotation namespaces are imported, but no property carries an
 * attribute. SnacksBackEntity has every field here except Seat_id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 点餐主表
	/// </summary>
	public class SnacksEntity
	{
		private int _id;
		private int _server_id;
		private int _order_id;
		/// <summary>
		/// If left unset, Created stays DateTime.MinValue rather than taking the current time.
		/// </summary>
		private System.DateTime _created;
		private string _mark;
		private int _is_pay;
		private int _serial;
		/// <summary>
		/// Serial_code and Serial are stored independently, and setting one does not change the
		/// other.
		/// </summary>
		private string _serial_code;
		private string _from;
		/// <summary>
		/// Seat_id is a nullable int, so a record can exist with no seat. Reading .Value while it
		/// is null throws InvalidOperationException, so check HasValue first.
		/// </summary>
		private System.Nullable<int> _seat_id;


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
		/// 点菜连接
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


		/// <summary>
		/// 餐位ID
		/// </summary>
		public System.Nullable<int> Seat_id
		{
			get
			{
				return _seat_id;
			}
			set
			{
				_seat_id = value;
			}
		}

	}
}
