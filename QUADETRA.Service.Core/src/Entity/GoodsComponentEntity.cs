/*
 * Represents one part of a set item: a parent Goods_id, the included Component_goods_id, its
 * count, group and kind, all as plain int properties.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsComponentEntity {
		private int _id;
		private int _goods_id;
		private int _component_goods_id;
		/// <summary>
		/// Num is an int with no lower bound, so zero or negative counts are accepted here; a set
		/// containing two of an item stores Num = 2.
		/// </summary>
		private int _num;
		private int _group_id;
		private int _kinds_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		/// <summary>
		/// 套餐商品ID
		/// </summary>
		public int Component_goods_id
		{
			get { return _component_goods_id; }
			set { _component_goods_id = value; }
		}

		/// <summary>
		/// 包含商品数量
		/// </summary>
		public int Num
		{
			get { return _num; }
			set { _num = value; }
		}

		/// <summary>
		/// 组ID
		/// </summary>
		public int Group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}

		/// <summary>
		/// 属性ID
		/// </summary>
		public int Kinds_id
		{
			get { return _kinds_id; }
			set { _kinds_id = value; }
		}

	}
}
