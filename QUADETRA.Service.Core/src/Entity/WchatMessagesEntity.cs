/*
 * Holds one chat message sent to a restaurant: the restaurant id, sender user id, message id,
 * type, content, new-message flag, times and the source it came from, each as a plain property
 * over a private field.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 微信消息表（新）
	/// </summary>
	public class WchatMessagesEntity
	{
		private int _id;
		private int _server_id;
		private int _c_wchat_user_id;
		/// <summary>
		/// Msg_id is a string here, while WeChatMessagesEntity keeps its message id as a long.
		/// </summary>
		private string _msg_id;
		private string _msg_type;
		private string _content;
		/// <summary>
		/// Is_new is an int flag rather than a bool, so it accepts any value.
		/// </summary>
		private int _is_new;
		/// <summary>
		/// Created and Updated are ints, not DateTimes, and default to 0 when unset.
		/// </summary>
		private int _created;
		private int _updated;
		/// <summary>
		/// Source_object is free text with no check against the sources its summary lists.
		/// </summary>
		private string _source_object;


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
		/// 餐厅Id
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
		/// 用户ID
		/// </summary>
		public int C_wchat_user_id
		{
			get
			{
				return _c_wchat_user_id;
			}
			set
			{
				_c_wchat_user_id = value;
			}
		}


		/// <summary>
		/// 消息ID序列
		/// </summary>
		public string Msg_id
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
		/// 消息类型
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
		/// 消息内容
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
		/// 是否有新消息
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


		/// <summary>
		/// fromSite 来自前端pc 或 android 或 wechat
		/// </summary>
		public string Source_object
		{
			get
			{
				return _source_object;
			}
			set
			{
				_source_object = value;
			}
		}

	}
}
