/*
 * Pairs an Id with a Dcbid as two plain int properties, both 0 until assigned.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbGoodsCategoryEntity {
		private int _id;
		private int _dcbid;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Dcbid
		{
			get { return _dcbid; }
			set { _dcbid = value; }
		}

	}
}
