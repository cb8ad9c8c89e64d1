/*
 * Describes one variant of a goods item, linked by Goods_id, with its sub code, price, count,
 * attribute name, modified time and member price type.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsKindsEntity {
		private int _id;
		private int _goods_id;
		private string _sub_code;
		/// <summary>
		/// Price is a string rather than a decimal like the prices elsewhere, so callers must parse
		/// it before any arithmetic, and a malformed value fails only at that point.
		/// </summary>
		private string _price;
		private int _number;
		private string _attr_name;
		/// <summary>
		/// Modified is an int time, the same type as GoodsEntity.Modified.
		/// </summary>
		private int _modified;
		private string _member_price_type;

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

		public string Sub_code
		{
			get { return _sub_code; }
			set { _sub_code = value; }
		}

		public string Price
		{
			get { return _price; }
			set { _price = value; }
		}

		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		public string Attr_name
		{
			get { return _attr_name; }
			set { _attr_name = value; }
		}

		public int Modified
		{
			get { return _modified; }
			set { _modified = value; }
		}

		/// <summary>
		/// 会员价格类型(与订单类型一致)
		/// </summary>
		public string Member_price_type
		{
			get { return _member_price_type; }
			set { _member_price_type = value; }
		}

	}
}
