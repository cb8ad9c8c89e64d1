/*
 * Records one goods item marked unavailable by a user, with a done flag and created and updated
 * times, as plain get/set properties.
 */
using System;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsDisabledEntity {
		private int _id;
		private int _user_id;
		private int _goods_id;
		/// <summary>
		/// Is_done is an int flag defaulting to 0; no value is rejected.
		/// </summary>
		private int _is_done;
		/// <summary>
		/// Created and Updated are non-nullable DateTime values, unlike the int timestamps in
		/// several other entities here, so an unset time reads as DateTime.MinValue.
		/// </summary>
		private DateTime _created;
		private DateTime _updated;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 估清人
		/// </summary>
		public int User_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}

		/// <summary>
		/// 估清菜品id
		/// </summary>
		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		/// <summary>
		/// 是否已经售空
		/// </summary>
		public int Is_done
		{
			get { return _is_done; }
			set { _is_done = value; }
		}

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public DateTime Updated
		{
			get { return _updated; }
			set { _updated = value; }
		}

	}
}
