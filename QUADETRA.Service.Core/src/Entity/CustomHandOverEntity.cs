/*
 * Records one value attached to a hand-over, linking a Custom_id to a New_hand_over_id with a
 * decimal Value and a string Type tag.
 */
using System;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CustomHandOverEntity {
		private int _id;
		private int _custom_id;
		private int _new_hand_over_id;
		/// <summary>
		/// Value is a decimal, so fractional amounts keep exact precision; no sign or range is
		/// enforced.
		/// </summary>
		private decimal _value;
		/// <summary>
		/// Type is free text that callers compare; nothing here limits it to known tags.
		/// </summary>
		private string _type;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 预点菜id
		/// </summary>
		public int Custom_id
		{
			get { return _custom_id; }
			set { _custom_id = value; }
		}

		/// <summary>
		/// 交班id
		/// </summary>
		public int New_hand_over_id
		{
			get { return _new_hand_over_id; }
			set { _new_hand_over_id = value; }
		}

		/// <summary>
		/// 数量
		/// </summary>
		public decimal Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// 类型标识
		/// </summary>
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

	}
}
