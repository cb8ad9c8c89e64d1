/*
 * Represents one line in a cart or order: a goods item, its price and quantity, status flags and
 * note text. All members are plain get/set properties with no validation and no computed totals.
 * Session_key and Order_id both link the line to its owner, and callers interpret the int flags.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CartsEntity {
		private int _id;
		private string _session_key;
		private int _goods_id;
		/// <summary>
		/// Price and Number are kept separately, and no property here multiplies them, so callers
		/// must compute any line total themselves (for example 12.50 × 3 = 37.50).
		/// </summary>
		private decimal _price;
		private int _number;
		private string _mark;
		private int _kinds_id;
		private int _event_id;
		private int _order_id;
		/// <summary>
		/// Is_huacai is an int rather than a bool because its summary lists three states (0, 1 and
		/// 2); nothing here restricts it to those values.
		/// </summary>
		private int _is_huacai;
		private int _is_give;
		private int _is_delete;
		/// <summary>
		/// Retail_number and Retail_price sit alongside Number and Price with no link between the
		/// two pairs, so setting one pair never updates the other.
		/// </summary>
		private int _retail_number;
		private decimal _retail_price;
		private string _all_mark;
		private string _single_mark;
		/// <summary>
		/// Weight is a decimal, so fractional weights are kept exactly; it defaults to 0 when
		/// unset.
		/// </summary>
		private decimal _weight;
		/// <summary>
		/// Component is free text that is not parsed here; its format is whatever the writer
		/// stores.
		/// </summary>
		private string _component;

		/// <summary>
		/// id
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// sessionkey
		/// </summary>
		public string Session_key
		{
			get { return _session_key; }
			set { _session_key = value; }
		}

		/// <summary>
		/// 商品id
		/// </summary>
		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		/// <summary>
		/// 商品价格
		/// </summary>
		public decimal Price
		{
			get { return _price; }
			set { _price = value; }
		}

		/// <summary>
		/// 数量
		/// </summary>
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// 商品的备注
		/// </summary>
		public string Mark
		{
			get { return _mark; }
			set { _mark = value; }
		}

		/// <summary>
		/// 属性的ID
		/// </summary>
		public int Kinds_id
		{
			get { return _kinds_id; }
			set { _kinds_id = value; }
		}

		/// <summary>
		/// 事件的ID
		/// </summary>
		public int Event_id
		{
			get { return _event_id; }
			set { _event_id = value; }
		}

		/// <summary>
		/// 订单ID
		/// </summary>
		public int Order_id
		{
			get { return _order_id; }
			set { _order_id = value; }
		}

		/// <summary>
		/// 是否划菜(0没划菜,1已经划菜,2,转台时删除的菜品)
		/// </summary>
		public int Is_huacai
		{
			get { return _is_huacai; }
			set { _is_huacai = value; }
		}

		/// <summary>
		/// 是否赠菜
		/// </summary>
		public int Is_give
		{
			get { return _is_give; }
			set { _is_give = value; }
		}

		/// <summary>
		/// 是否已经删除
		/// </summary>
		public int Is_delete
		{
			get { return _is_delete; }
			set { _is_delete = value; }
		}

		/// <summary>
		/// 零售商品数量
		/// </summary>
		public int Retail_number
		{
			get { return _retail_number; }
			set { _retail_number = value; }
		}

		/// <summary>
		/// 零售商品价格
		/// </summary>
		public decimal Retail_price
		{
			get { return _retail_price; }
			set { _retail_price = value; }
		}

		/// <summary>
		/// 商品备注做法标签
		/// </summary>
		public string All_mark
		{
			get { return _all_mark; }
			set { _all_mark = value; }
		}

		/// <summary>
		/// 商品备注口味标签
		/// </summary>
		public string Single_mark
		{
			get { return _single_mark; }
			set { _single_mark = value; }
		}

		/// <summary>
		/// 商品重量
		/// </summary>
		public decimal Weight
		{
			get { return _weight; }
			set { _weight = value; }
		}

		/// <summary>
		/// 套餐子菜值
		/// </summary>
		public string Component
		{
			get { return _component; }
			set { _component = value; }
		}

	}
}
