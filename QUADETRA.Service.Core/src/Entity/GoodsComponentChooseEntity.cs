/*
 * Describes one selectable group within a goods item, keyed by Choose_id, with a name and an
 * optional total.
 */
using System.ComponentModel.DataAnnotations;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsComponentChooseEntity {
		private int _choose_id;
		private int _good_id;
		private string _choose_name;
		/// <summary>
		/// Total is an int?, so null (not set) is distinct from 0.
		/// </summary>
		private int? _total;

		/// <summary>
		/// The [Key] attribute from System.ComponentModel.DataAnnotations marks Choose_id as the
		/// primary key, since no property in this class is named Id.
		/// </summary>
		[Key]
		public int Choose_id
		{
			get { return _choose_id; }
			set { _choose_id = value; }
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		public int Good_id
		{
			get { return _good_id; }
			set { _good_id = value; }
		}

		public string Choose_name
		{
			get { return _choose_name; }
			set { _choose_name = value; }
		}

		/// <summary>
		/// 可选总数
		/// </summary>
		public int? Total
		{
			get { return _total; }
			set { _total = value; }
		}

	}
}
