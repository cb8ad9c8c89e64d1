/*
 * Pairs a Combine_id with a Seat_id as two plain get/set properties with no checks.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CombineSeatEntity {
		private int _id;
		private int _combine_id;
		/// <summary>
		/// Seat_id is a string while Combine_id is an int, so seat keys are compared as text, not
		/// as numbers.
		/// </summary>
		private string _seat_id;

		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 餐单ID
		/// </summary>
		public int Combine_id
		{
			get { return _combine_id; }
			set { _combine_id = value; }
		}

		/// <summary>
		/// 桌台ID
		/// </summary>
		public string Seat_id
		{
			get { return _seat_id; }
			set { _seat_id = value; }
		}

	}
}
