/*
 * Holds the money summary of a combined bill as plain get/set properties. All amounts are decimal
 * and none is derived from another here, so callers must keep them consistent.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CombineEntity {
		private int _id;
		/// <summary>
		/// Is_done is an int whose summary lists 0, 1 and 2; no other value is rejected.
		/// </summary>
		private int _is_done;
		private decimal _real_price;
		private decimal _diacount;
		private decimal _change_price;
		/// <summary>
		/// Final_price is stored, not computed from Real_price, Diacount and Change_price, so it
		/// can disagree with them if only one of them is changed.
		/// </summary>
		private decimal _final_price;

		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 状态(0:未完成,1:挂账,2挂单)
		/// </summary>
		public int Is_done
		{
			get { return _is_done; }
			set { _is_done = value; }
		}

		/// <summary>
		/// 应收金额
		/// </summary>
		public decimal Real_price
		{
			get { return _real_price; }
			set { _real_price = value; }
		}

		/// <summary>
		/// 折扣金额
		/// </summary>
		public decimal Diacount
		{
			get { return _diacount; }
			set { _diacount = value; }
		}

		/// <summary>
		/// 抹零金额
		/// </summary>
		public decimal Change_price
		{
			get { return _change_price; }
			set { _change_price = value; }
		}

		/// <summary>
		/// 总金额
		/// </summary>
		public decimal Final_price
		{
			get { return _final_price; }
			set { _final_price = value; }
		}

	}
}
