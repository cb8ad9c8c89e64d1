/*
 * Maps a goods id and a kinds id to an Sn string through plain get/set properties with no checks.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbGoodsEntity {
		private int _id;
		private int _goods_id;
		private int _kinds_id;
		/// <summary>
		/// Sn defaults to null, not an empty string, when never assigned.
		/// </summary>
		private string _sn;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		public int Kinds_id
		{
			get { return _kinds_id; }
			set { _kinds_id = value; }
		}

		public string Sn
		{
			get { return _sn; }
			set { _sn = value; }
		}

	}
}
