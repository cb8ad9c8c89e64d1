/*
 * Mutable data holder for one recharge rule. Each private field is exposed through a plain get/set
 * property with no validation, so any assigned value is returned unchanged.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class ActivityRechargeEntity {
		private int _id;
		private int _activity_id;
		private int _discount_id;
		/// <summary>
		/// Multiple is a decimal rather than an int, so it can hold either a multiplier or a money
		/// amount, as its summary describes; nothing in the type records which meaning applies.
		/// </summary>
		private decimal _multiple;
		/// <summary>
		/// Rate defaults to 0 when never set, and no range such as 0 to 1 is enforced here.
		/// </summary>
		private decimal _rate;
		private string _name;

		/// <summary>
		/// id
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 充值优惠活动id
		/// </summary>
		public int Activity_id
		{
			get { return _activity_id; }
			set { _activity_id = value; }
		}

		/// <summary>
		/// 套餐id
		/// </summary>
		public int Discount_id
		{
			get { return _discount_id; }
			set { _discount_id = value; }
		}

		/// <summary>
		/// 充值/赠送选项倍数，为其他时记录充值/赠送金额
		/// </summary>
		public decimal Multiple
		{
			get { return _multiple; }
			set { _multiple = value; }
		}

		/// <summary>
		/// 提成比例
		/// </summary>
		public decimal Rate
		{
			get { return _rate; }
			set { _rate = value; }
		}

		/// <summary>
		/// 充值规则名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

	}
}
