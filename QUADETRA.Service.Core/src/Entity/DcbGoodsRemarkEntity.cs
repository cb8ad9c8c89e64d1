/*
 * Pairs an Id with a Goods_remark_id as two plain int properties with no validation.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbGoodsRemarkEntity {
		private int _id;
		private int _goods_remark_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Goods_remark_id
		{
			get { return _goods_remark_id; }
			set { _goods_remark_id = value; }
		}

	}
}
