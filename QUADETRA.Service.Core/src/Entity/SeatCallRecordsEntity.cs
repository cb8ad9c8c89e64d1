namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 呼叫呼叫服务员记录表
	/// </summary>
	public class SeatCallRecordsEntity
	{
		/// <summary>
		/// Each field backs exactly one public property below, with no checks or conversion on get
		/// or set.
		/// </summary>
		private int _id;
		private string _role;
		private int _staff_id;
		private string _staff_name;
		private string _action;
		private string _content;
		private int _seat_id;
		private int _is_done;
		private string _from;
		private int _created;
		private int _updated;


		/// <summary>
		/// 主键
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
		/// 谁呼叫的
		/// </summary>
		public string Role
		{
			get
			{
				return _role;
			}
			set
			{
				_role = value;
			}
		}


		/// <summary>
		/// 服务员id
		/// </summary>
		public int Staff_id
		{
			get
			{
				return _staff_id;
			}
			set
			{
				_staff_id = value;
			}
		}


		/// <summary>
		/// 服务员名字
		/// </summary>
		public string Staff_name
		{
			get
			{
				return _staff_name;
			}
			set
			{
				_staff_name = value;
			}
		}


		/// <summary>
		/// 动作 call 呼叫 ， bill 结账
		/// </summary>
		public string Action
		{
			// Kept as free text, so nothing in this class limits it to "call" or "bill". Any other
			// string is stored as given.
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}


		/// <summary>
		/// 内容
		/// </summary>
		public string Content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}


		/// <summary>
		/// 餐位id
		/// </summary>
		public int Seat_id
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


		/// <summary>
		/// 是否已完成
		/// </summary>
		public int Is_done
		{
			// Stored as an int, not a bool, so any whole number is accepted.
			get
			{
				return _is_done;
			}
			set
			{
				_is_done = value;
			}
		}


		/// <summary>
		/// 来自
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
		/// 创建时间
		/// </summary>
		public int Created
		{
			// Held as an int, not a DateTime, unlike the DateTime Created fields on the order
			// records.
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
		/// 更新时间
		/// </summary>
		public int Updated
		{
			get
			{
				return _updated;
			}
			set
			{
				_updated = value;
			}
		}

	}
}
