/*
 * Holds one checkout record kept on the offline side, with invoice name, phone, note and member
 * data, plus fields that track syncing to the server. Every property returns or stores its own
 * private field with no checks.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 结账订单（保存于线下服务端）
	/// </summary>
	public class TheBillEntity
	{
		private int _id;
		/// <summary>
		/// Order_id is the local order, and Server_order_id is the matching id on the server side;
		/// the class does not link them.
		/// </summary>
		private int _order_id;
		private string _bill_name;
		private string _bill_mobile;
		private string _bill_remark;
		/// <summary>
		/// Member_id and Member_level default to 0 when unset.
		/// </summary>
		private int _member_id;
		private int _member_level;
		private int _server_id;
		/// <summary>
		/// Is_syn is an int flag and is not tied to Server_order_id here, so updating both in step
		/// is up to the caller.
		/// </summary>
		private int _is_syn;
		private int _server_order_id;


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
		/// 订单ID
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
		/// 发票抬头
		/// </summary>
		public string Bill_name
		{
			get
			{
				return _bill_name;
			}
			set
			{
				_bill_name = value;
			}
		}


		/// <summary>
		/// 手机
		/// </summary>
		public string Bill_mobile
		{
			get
			{
				return _bill_mobile;
			}
			set
			{
				_bill_mobile = value;
			}
		}


		/// <summary>
		/// 备注
		/// </summary>
		public string Bill_remark
		{
			get
			{
				return _bill_remark;
			}
			set
			{
				_bill_remark = value;
			}
		}


		/// <summary>
		/// 会员ID
		/// </summary>
		public int Member_id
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
		/// 会员等级
		/// </summary>
		public int Member_level
		{
			get
			{
				return _member_level;
			}
			set
			{
				_member_level = value;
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
		/// 是否已同步到服务端
		/// </summary>
		public int Is_syn
		{
			get
			{
				return _is_syn;
			}
			set
			{
				_is_syn = value;
			}
		}


		/// <summary>
		/// --- 服务端Order_id
		/// </summary>
		public int Server_order_id
		{
			get
			{
				return _server_order_id;
			}
			set
			{
				_server_order_id = value;
			}
		}

	}
}
