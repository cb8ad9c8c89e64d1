/*
 * Holds one change to a component of an ordered set item: the order and order line it belongs to,
 * the original goods, the choose option, the quantity change and status flags, all as plain int
 * properties. Its shape is the same as GoodsComponentTransactionAuditLogEntity, but here the
 * summaries of Is_chuancai and Is_choose list extra codes such as 8.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsComponentTransactionLogEntity {
		private int _id;
		private int _c_order_goods_id;
		private int _order_id;
		private int _dish_kitchen_status;
		/// <summary>
		/// Is_chuancai is an int, so all the codes listed above fit; values outside them are not
		/// rejected.
		/// </summary>
		private int _is_chuancai;
		private int _goods_id;
		/// <summary>
		/// Is_choose shares the code 8 with Is_chuancai, but the two are set independently, so
		/// nothing keeps them in step.
		/// </summary>
		private int _is_choose;
		private int _choose_id;
		/// <summary>
		/// Goods_num is signed: both +2 and -1 fit, and the sign is not checked here.
		/// </summary>
		private int _goods_num;
		/// <summary>
		/// Update_time is stored as an int, not a DateTime.
		/// </summary>
		private int _update_time;
		private int _kinds_id;

		/// <summary>
		/// id
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 订单商品表id
		/// </summary>
		public int C_order_goods_id
		{
			get { return _c_order_goods_id; }
			set { _c_order_goods_id = value; }
		}

		/// <summary>
		/// 订单id
		/// </summary>
		public int Order_id
		{
			get { return _order_id; }
			set { _order_id = value; }
		}

		/// <summary>
		/// 是否在档口单
		/// </summary>
		public int Dish_kitchen_status
		{
			get { return _dish_kitchen_status; }
			set { _dish_kitchen_status = value; }
		}

		/// <summary>
		/// 1-需穿菜的子菜1-不需要穿菜的子菜0-增缩菜的子菜3-需要导出重新创建的子菜8-已经是历史
		/// </summary>
		public int Is_chuancai
		{
			get { return _is_chuancai; }
			set { _is_chuancai = value; }
		}

		/// <summary>
		/// 原始商品
		/// </summary>
		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		/// <summary>
		/// 0:普通 1：选项商品 8已经是历史
		/// </summary>
		public int Is_choose
		{
			get { return _is_choose; }
			set { _is_choose = value; }
		}

		/// <summary>
		/// 原套餐选项id
		/// </summary>
		public int Choose_id
		{
			get { return _choose_id; }
			set { _choose_id = value; }
		}

		/// <summary>
		/// 该商品需要增加或修改的数量（区分加菜减菜）
		/// </summary>
		public int Goods_num
		{
			get { return _goods_num; }
			set { _goods_num = value; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public int Update_time
		{
			get { return _update_time; }
			set { _update_time = value; }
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
