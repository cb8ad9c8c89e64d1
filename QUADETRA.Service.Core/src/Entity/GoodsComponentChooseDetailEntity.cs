/*
 * Links one choose group, by Choose_id, to a goods item and its kind, using plain int properties.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsComponentChooseDetailEntity {
		private int _id;
		/// <summary>
		/// Choose_id shares its name with the key property of GoodsComponentChooseEntity, but no
		/// link between them is enforced in this class.
		/// </summary>
		private int _choose_id;
		private int _good_id;
		private int _kind_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Choose_id
		{
			get { return _choose_id; }
			set { _choose_id = value; }
		}

		/// <summary>
		/// 组菜ID
		/// </summary>
		public int Good_id
		{
			get { return _good_id; }
			set { _good_id = value; }
		}

		/// <summary>
		/// 组菜属性ID
		/// </summary>
		public int Kind_id
		{
			get { return _kind_id; }
			set { _kind_id = value; }
		}

	}
}
