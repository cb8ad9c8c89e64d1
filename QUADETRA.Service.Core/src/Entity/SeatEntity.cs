/*
 * Holds one row of the seat table as a mutable property bag, with each public property reading and
 * writing its own private field and no validation. The data-annotation attributes mark Id as the
 * primary key and tell the mapper that the database does not generate it, so the caller must
 * assign Id before inserting. Flags such as Active, Pre_check_flg and Is_del are plain ints, so
 * the code that reads them decides which values mean on or off.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 餐位表
	/// </summary>
	public class SeatEntity
	{
		/// <summary>
		/// Backing field for the key. With DatabaseGeneratedOption.None it stays 0 unless the
		/// caller sets it, so two new rows both left at 0 would collide on the primary key.
		/// </summary>
		private int _id;
		private int _user_id;
		/// <summary>
		/// The seat number is held as text here, while VirtualSeatEntity.No is an int.
		/// </summary>
		private string _no;
		private string _qrcode_random;
		private int _maximum;
		private int _c_room_type_id;
		private int _active;
		private int _reservation_id;
		private string _seat_url;
		private int _combine_id;
		private int _code;
		private int _pre_check_flg;
		private int _is_del;
		/// <summary>
		/// Update time is an int rather than a DateTime, so its unit is set by whatever code writes
		/// it.
		/// </summary>
		private int _updated;


		/// <summary>
		/// 主键
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Key]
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
		public string No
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
		/// 二维码
		/// </summary>
		public string Qrcode_random
		{
			get
			{
				return _qrcode_random;
			}
			set
			{
				_qrcode_random = value;
			}
		}


		/// <summary>
		/// 最大人数
		/// </summary>
		public int Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				_maximum = value;
			}
		}


		/// <summary>
		/// 餐位类型
		/// </summary>
		public int C_room_type_id
		{
			get
			{
				return _c_room_type_id;
			}
			set
			{
				_c_room_type_id = value;
			}
		}


		/// <summary>
		/// 激活状态
		/// </summary>
		public int Active
		{
			get
			{
				return _active;
			}
			set
			{
				_active = value;
			}
		}


		/// <summary>
		/// 预约id
		/// </summary>
		public int Reservation_id
		{
			get
			{
				return _reservation_id;
			}
			set
			{
				_reservation_id = value;
			}
		}


		/// <summary>
		/// url
		/// </summary>
		public string Seat_url
		{
			get
			{
				return _seat_url;
			}
			set
			{
				_seat_url = value;
			}
		}


		/// <summary>
		/// 合并餐位编号
		/// </summary>
		public int Combine_id
		{
			get
			{
				return _combine_id;
			}
			set
			{
				_combine_id = value;
			}
		}


		/// <summary>
		/// code
		/// </summary>
		public int Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}


		/// <summary>
		/// 是否预操作
		/// </summary>
		public int Pre_check_flg
		{
			get
			{
				return _pre_check_flg;
			}
			set
			{
				_pre_check_flg = value;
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
