/*
 * Stores one Factory_no string together with the time it was last updated, as plain get/set
 * properties.
 */
using System;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbFactoryNoEntity {
		private int _id;
		private string _factory_no;
		/// <summary>
		/// Update_time is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
		/// </summary>
		private DateTime _update_time;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 厂通讯编号
		/// </summary>
		public string Factory_no
		{
			get { return _factory_no; }
			set { _factory_no = value; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public DateTime Update_time
		{
			get { return _update_time; }
			set { _update_time = value; }
		}

	}
}
