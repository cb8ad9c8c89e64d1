/*
 * Pairs an Id with a Goods_remark_seting_id as two plain int properties, both defaulting to 0.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbGoodsRemarkSetingEntity {
		private int _id;
		private int _goods_remark_seting_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Goods_remark_seting_id
		{
			get { return _goods_remark_seting_id; }
			set { _goods_remark_seting_id = value; }
		}

	}
}
