/*
 * Holds one temporary seat row with a merchant id, number, delete flag and update time. Unlike
 * SeatEntity, its Id has no key attribute even though the data-annotation namespaces are imported.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 零时餐位表
	/// </summary>
	public class VirtualSeatEntity
	{
		private int _id;
		private int _user_id;
		/// <summary>
		/// No is an int here but a string in SeatEntity, so values moving between the two need
		/// conversion.
		/// </summary>
		private int _no;
		private int _is_del;
		private int _updated;


		/// <summary>
		/// 主键
		/// </summary>
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}


		/// <summary>
		/// 商户信息id
		/// </summary>
		public int User_id
		{
			get
			{
				return _user_id;
			}
			set
			{
				_user_id = value;
			}
		}


		/// <summary>
		/// 餐位编号
		/// </summary>
		public int No
		{
			get
			{
				return _no;
			}
			set
			{
				_no = value;
			}
		}


		/// <summary>
		/// 是否删除
		/// </summary>
		public int Is_del
		{
			get
			{
				return _is_del;
			}
			set
			{
				_is_del = value;
			}
		}


		/// <summary>
		/// 更新时间
		/// </summary>
		public int Updated
		{
			get
			{
				return _updated;
			}
			set
			{
				_updated = value;
			}
		}

	}
}
