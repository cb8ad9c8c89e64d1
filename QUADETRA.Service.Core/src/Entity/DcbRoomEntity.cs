/*
 * Pairs an Id with a Dcb_id as two plain int properties, with no checks on either.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbRoomEntity {
		private int _id;
		private int _dcb_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Dcb_id
		{
			get { return _dcb_id; }
			set { _dcb_id = value; }
		}

	}
}
