/*
 * Holds one message record with its sender, body and timestamp, plus the id of a queue task it is
 * tied to, as plain properties over private fields.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	public class XmppMessagesEntity
	{
		private int _id;
		private string _from;
		private string _body;
		private System.DateTime _time;
		/// <summary>
		/// Queue_task_id defaults to 0 when unset.
		/// </summary>
		private int _queue_task_id;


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


		public int Queue_task_id
		{
			get
			{
				return _queue_task_id;
			}
			set
			{
				_queue_task_id = value;
			}
		}

	}
}
