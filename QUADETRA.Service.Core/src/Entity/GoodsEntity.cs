/*
 * Describes one menu goods item: category, sale and deletion flags, name, stock, cost and prices,
 * codes, retail options, set-item and pricing types, and a picture string. Every member is a plain
 * get/set property over a private field with no validation and no computed values, so rules such
 * as price consistency or stock limits belong to callers. Defaults differ by type: 0 for ints,
 * null for nullable fields and strings, and DateTime.MinValue for Created.
 */
using System;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsEntity {
		private int _id;
		private int _category_id;
		/// <summary>
		/// Is_on_sell and Is_del are independent int flags, so an item can be on sale and marked
		/// deleted at the same time unless callers prevent it.
		/// </summary>
		private int _is_on_sell;
		private string _name;
		/// <summary>
		/// Total is a signed int stock count with no floor, so it goes below zero if callers
		/// subtract past it.
		/// </summary>
		private int _total;
		/// <summary>
		/// Cost and Sell_price are separate decimals, so callers must compute any margin themselves
		/// (for example 20.00 - 12.50 = 7.50).
		/// </summary>
		private decimal _cost;
		private decimal _sell_price;
		private DateTime _created;
		private string _unit;
		private string _good_sn;
		private int _allow_take_out;
		private int _join_store;
		private string _pynumber;
		/// <summary>
		/// Modified is an int while Created is a DateTime, so the two times use different
		/// encodings.
		/// </summary>
		private int _modified;
		private int _good_sort;
		private string _detail;
		private int _is_del;
		/// <summary>
		/// Is_retail is a bool?, so null (not set) is distinct from false, and callers must handle
		/// all three states.
		/// </summary>
		private bool? _is_retail;
		/// <summary>
		/// Retail_total and Retail_number are int? and can be null even when Is_retail is true;
		/// nothing here ties them together.
		/// </summary>
		private int? _retail_total;
		private int? _retail_number;
		private string _retail_unit;
		/// <summary>
		/// Unlike the other retail fields, Retail_price is a non-nullable decimal, so it reads 0
		/// rather than null when unset.
		/// </summary>
		private decimal _retail_price;
		private int _has_component;
		private int _unit_id;
		/// <summary>
		/// Goods_type is a string, so values other than those listed in its summary are not
		/// rejected.
		/// </summary>
		private string _goods_type;
		private string _member_price_type;
		private int _is_recommend;
		/// <summary>
		/// Pic_url is kept as raw text; no JSON parsing or validation happens in this class.
		/// </summary>
		private string _pic_url;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Category_id
		{
			get { return _category_id; }
			set { _category_id = value; }
		}

		/// <summary>
		/// 是否上架销售
		/// </summary>
		public int Is_on_sell
		{
			get { return _is_on_sell; }
			set { _is_on_sell = value; }
		}

		/// <summary>
		/// 菜品名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 库存数量
		/// </summary>
		public int Total
		{
			get { return _total; }
			set { _total = value; }
		}

		/// <summary>
		/// 成本价
		/// </summary>
		public decimal Cost
		{
			get { return _cost; }
			set { _cost = value; }
		}

		/// <summary>
		/// 售价
		/// </summary>
		public decimal Sell_price
		{
			get { return _sell_price; }
			set { _sell_price = value; }
		}

		/// <summary>
		/// 创建
		/// </summary>
		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}

		/// <summary>
		/// 基本单位
		/// </summary>
		public string Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}

		/// <summary>
		/// 编码SN
		/// </summary>
		public string Good_sn
		{
			get { return _good_sn; }
			set { _good_sn = value; }
		}

		/// <summary>
		/// 是否可以外卖
		/// </summary>
		public int Allow_take_out
		{
			get { return _allow_take_out; }
			set { _allow_take_out = value; }
		}

		/// <summary>
		/// 是否计入库存
		/// </summary>
		public int Join_store
		{
			get { return _join_store; }
			set { _join_store = value; }
		}

		/// <summary>
		/// 拼音简码
		/// </summary>
		public string Pynumber
		{
			get { return _pynumber; }
			set { _pynumber = value; }
		}

		/// <summary>
		/// 编辑时间
		/// </summary>
		public int Modified
		{
			get { return _modified; }
			set { _modified = value; }
		}

		/// <summary>
		/// 商品的排序号
		/// </summary>
		public int Good_sort
		{
			get { return _good_sort; }
			set { _good_sort = value; }
		}

		/// <summary>
		/// 详情
		/// </summary>
		public string Detail
		{
			get { return _detail; }
			set { _detail = value; }
		}

		/// <summary>
		/// 标识菜品是否已经被删除
		/// </summary>
		public int Is_del
		{
			get { return _is_del; }
			set { _is_del = value; }
		}

		/// <summary>
		/// 是否为零售商品
		/// </summary>
		public bool? Is_retail
		{
			get { return _is_retail; }
			set { _is_retail = value; }
		}

		/// <summary>
		/// 零售商品总数量
		/// </summary>
		public int? Retail_total
		{
			get { return _retail_total; }
			set { _retail_total = value; }
		}

		/// <summary>
		/// 零售商品份量
		/// </summary>
		public int? Retail_number
		{
			get { return _retail_number; }
			set { _retail_number = value; }
		}

		/// <summary>
		/// 零售商品份量单位
		/// </summary>
		public string Retail_unit
		{
			get { return _retail_unit; }
			set { _retail_unit = value; }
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
		/// 是否有组成套餐(1.0去掉字段含义为1.0套餐2.0为工作方式1.0)
		/// </summary>
		public int Has_component
		{
			get { return _has_component; }
			set { _has_component = value; }
		}

		/// <summary>
		/// 商品基本单位ID
		/// </summary>
		public int Unit_id
		{
			get { return _unit_id; }
			set { _unit_id = value; }
		}

		/// <summary>
		/// 商品类型(normal.普通，change.时价，weight.称重)
		/// </summary>
		public string Goods_type
		{
			get { return _goods_type; }
			set { _goods_type = value; }
		}

		/// <summary>
		/// 会员价格类型(与订单类型一致)
		/// </summary>
		public string Member_price_type
		{
			get { return _member_price_type; }
			set { _member_price_type = value; }
		}

		/// <summary>
		/// 是否是当日推荐
		/// </summary>
		public int Is_recommend
		{
			get { return _is_recommend; }
			set { _is_recommend = value; }
		}

		/// <summary>
		/// 商品图片，JSON格式字符串
		/// </summary>
		public string Pic_url
		{
			get { return _pic_url; }
			set { _pic_url = value; }
		}

	}
}
