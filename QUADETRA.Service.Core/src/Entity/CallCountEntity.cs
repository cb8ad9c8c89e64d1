/*
 * Holds one call counter per operator and customer as plain get/set properties with no checks. Id,
 * User_id, Member_id and Num start at 0 and Mobile starts at null until assigned.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CallCountEntity {
		private int _id;
		private int _user_id;
		private string _mobile;
		private int _member_id;
		/// <summary>
		/// Num is a signed int with no guard, so incrementing it past int.MaxValue wraps to a
		/// negative number unless the build enables overflow checking.
		/// </summary>
		private int _num;
		/// <summary>
		/// Created and Updated are stored as int rather than DateTime, so every caller must use the
		/// same numeric time encoding; nothing here converts or validates it.
		/// </summary>
		private int _created;
		private int _updated;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 操作员id
		/// </summary>
		public int User_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}

		/// <summary>
		/// 客户手机号
		/// </summary>
		public string Mobile
		{
			get { return _mobile; }
			set { _mobile = value; }
		}

		/// <summary>
		/// 客户会员id
		/// </summary>
		public int Member_id
		{
			get { return _member_id; }
			set { _member_id = value; }
		}

		/// <summary>
		/// 自动计拨打次数
		/// </summary>
		public int Num
		{
			get { return _num; }
			set { _num = value; }
		}

		/// <summary>
		/// 创建时间
		/// </summary>
		public int Created
		{
			get { return _created; }
			set { _created = value; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public int Updated
		{
			get { return _updated; }
			set { _updated = value; }
		}

	}
}
