/*
 * Holds one user who has messaged a restaurant: nickname, avatar link, sex, member id, message
 * counters, remark and times, all as pass-through properties over private fields.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 给餐厅发信息的用户（新）
	/// </summary>
	public class WchatUsersEntity
	{
		private int _id;
		private string _nickname;
		private string _headimgurl;
		/// <summary>
		/// Sex is an int code whose values are fixed by the writing code, not here.
		/// </summary>
		private int _sex;
		private int _member_id;
		/// <summary>
		/// Msg_num and Not_read_msg_num are set independently. Nothing here keeps the unread count
		/// at or below the total, or updates either one when a message arrives.
		/// </summary>
		private int _msg_num;
		private int _not_read_msg_num;
		/// <summary>
		/// Created and Updated are ints, so their unit is chosen by whatever writes them; both
		/// default to 0.
		/// </summary>
		private int _created;
		private string _remark;
		private int _updated;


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
		/// 微信昵称
		/// </summary>
		public string Nickname
		{
			get
			{
				return _nickname;
			}
			set
			{
				_nickname = value;
			}
		}


		/// <summary>
		/// 用户头像
		/// </summary>
		public string Headimgurl
		{
			get
			{
				return _headimgurl;
			}
			set
			{
				_headimgurl = value;
			}
		}


		/// <summary>
		/// 用户性别
		/// </summary>
		public int Sex
		{
			get
			{
				return _sex;
			}
			set
			{
				_sex = value;
			}
		}


		/// <summary>
		/// 用户会员ID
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
		/// 消息数量
		/// </summary>
		public int Msg_num
		{
			get
			{
				return _msg_num;
			}
			set
			{
				_msg_num = value;
			}
		}


		/// <summary>
		/// 未读消息数量
		/// </summary>
		public int Not_read_msg_num
		{
			get
			{
				return _not_read_msg_num;
			}
			set
			{
				_not_read_msg_num = value;
			}
		}


		/// <summary>
		/// 创建时间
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
		/// 备注
		/// </summary>
		public string Remark
		{
			get
			{
				return _remark;
			}
			set
			{
				_remark = value;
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
