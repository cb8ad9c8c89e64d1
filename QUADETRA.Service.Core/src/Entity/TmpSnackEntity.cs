/*
 * Holds a temporary record that pairs a device identifier with a raw text payload and a creation
 * time, as plain get/set properties.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
	public class TmpSnackEntity
	{
		private int _id;
		private string _device_sid;
		private string _data;
		/// <summary>
		/// Created stays DateTime.MinValue unless it is assigned.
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


		public string Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}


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
