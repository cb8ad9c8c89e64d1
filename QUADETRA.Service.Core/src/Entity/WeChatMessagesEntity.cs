/*
 * Holds one chat message with the sender's profile copied into the same row, so nickname, avatar
 * and sex sit beside the message id, type, content and read flag. Each property reads or writes
 * its own private field.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 微信消息表
	/// </summary>
	public class WeChatMessagesEntity
	{
		private int _id;
		private int _server_id;
		/// <summary>
		/// Msg_id is a long, so it holds ids larger than the int fields in the same row can.
		/// </summary>
		private long _msg_id;
		private string _msg_type;
		private string _content;
		/// <summary>
		/// Is_new accepts any int, but only 0 and 1 carry the meanings given in its summary.
		/// </summary>
		private int _is_new;
		private int _user_id;
		/// <summary>
		/// Nickname, avatar and sex are stored per message, so a later profile change does not
		/// alter rows already saved.
		/// </summary>
		private string _user_nickname;
		private string _user_head;
		private int _user_sex;
		/// <summary>
		/// Created is a DateTime and defaults to DateTime.MinValue when unset.
		/// </summary>
		private System.DateTime _created;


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
		/// 微信传回的服务器数据库消息ID
		/// </summary>
		public long Msg_id
		{
			get
			{
				return _msg_id;
			}
			set
			{
				_msg_id = value;
			}
		}


		/// <summary>
		/// 信息类型（会话或信息）
		/// </summary>
		public string Msg_type
		{
			get
			{
				return _msg_type;
			}
			set
			{
				_msg_type = value;
			}
		}


		/// <summary>
		/// 信息内容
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
		/// 信息是否被读取，0：已读 1：新消息未读
		/// </summary>
		public int Is_new
		{
			get
			{
				return _is_new;
			}
			set
			{
				_is_new = value;
			}
		}


		/// <summary>
		/// 微信端用户ID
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
		/// 微信端用户昵称
		/// </summary>
		public string User_nickname
		{
			get
			{
				return _user_nickname;
			}
			set
			{
				_user_nickname = value;
			}
		}


		/// <summary>
		/// 微信端用户头像
		/// </summary>
		public string User_head
		{
			get
			{
				return _user_head;
			}
			set
			{
				_user_head = value;
			}
		}


		/// <summary>
		/// 微信端用户性别
		/// </summary>
		public int User_sex
		{
			get
			{
				return _user_sex;
			}
			set
			{
				_user_sex = value;
			}
		}


		/// <summary>
		/// 记录时间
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

	}
}
