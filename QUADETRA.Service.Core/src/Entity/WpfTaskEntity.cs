/*
 * Holds one task record with an action string, a done flag, an int update time and a device
 * identifier, as plain get/set properties.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	public class WpfTaskEntity
	{
		private int _id;
		private string _action;
		/// <summary>
		/// Is_done is an int flag, so values other than 0 and 1 are accepted.
		/// </summary>
		private int _is_done;
		private int _updated;
		private string _device_sid;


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


		public string Action
		{
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}


		public int Is_done
		{
			get
			{
				return _is_done;
			}
			set
			{
				_is_done = value;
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


		public string Device_sid
		{
			get
			{
				return _device_sid;
			}
			set
			{
				_device_sid = value;
			}
		}

	}
}
