/*
 * Holds one message record addressed to the recipient in To, with a Message_id linking it to
 * another message, its body and a time, all as plain properties.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	public class XmppMessagesReturnEntity
	{
		private int _id;
		private int _message_id;
		private string _body;
		private string _to;
		/// <summary>
		/// Time stays DateTime.MinValue if it is never set.
		/// </summary>
		private System.DateTime _time;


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


		public int Message_id
		{
			get
			{
				return _message_id;
			}
			set
			{
				_message_id = value;
			}
		}


		public string Body
		{
			get
			{
				return _body;
			}
			set
			{
				_body = value;
			}
		}


		public string To
		{
			get
			{
				return _to;
			}
			set
			{
				_to = value;
			}
		}


		public System.DateTime Time
		{
			get
			{
				return _time;
			}
			set
			{
				_time = value;
			}
		}

	}
}
