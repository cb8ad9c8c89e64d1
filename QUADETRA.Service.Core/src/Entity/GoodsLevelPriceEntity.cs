/*
 * Gives a price for one combination of goods item, kind and level, as plain get/set properties.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsLevelPriceEntity {
		private int _id;
		private int _goods_id;
		private int _kind_id;
		private int _level_id;
		/// <summary>
		/// Price is a decimal; nothing here prevents two rows for the same Goods_id, Kind_id and
		/// Level_id.
		/// </summary>
		private decimal _price;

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

		public int Kind_id
		{
			get { return _kind_id; }
			set { _kind_id = value; }
		}

		public int Level_id
		{
			get { return _level_id; }
			set { _level_id = value; }
		}

		public decimal Price
		{
			get { return _price; }
			set { _price = value; }
		}

	}
}
