/*
 * Holds one display-category row as plain get/set properties with no data-annotation attributes.
 * Each property simply returns or stores its matching private field.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 展示分类表
	/// </summary>
	public class ShowCategoryEntity
	{
		private int _id;
		private string _name;
		/// <summary>
		/// Sort is an int. Ordering categories by it is left to the reading code, and equal values
		/// are not prevented here.
		/// </summary>
		private int _sort;
		/// <summary>
		/// Display_flg and Use_system are int flags rather than bools, so any int is accepted.
		/// </summary>
		private int _display_flg;
		private int _staff_id;
		private int _cate_id;
		private int _use_system;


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
		/// 分类名字
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}


		/// <summary>
		/// 排序
		/// </summary>
		public int Sort
		{
			get
			{
				return _sort;
			}
			set
			{
				_sort = value;
			}
		}


		/// <summary>
		/// 是否显示
		/// </summary>
		public int Display_flg
		{
			get
			{
				return _display_flg;
			}
			set
			{
				_display_flg = value;
			}
		}


		/// <summary>
		/// user表中的id
		/// </summary>
		public int Staff_id
		{
			get
			{
				return _staff_id;
			}
			set
			{
				_staff_id = value;
			}
		}


		/// <summary>
		/// c_menu_cate_id
		/// </summary>
		public int Cate_id
		{
			get
			{
				return _cate_id;
			}
			set
			{
				_cate_id = value;
			}
		}


		/// <summary>
		/// 是否启用
		/// </summary>
		public int Use_system
		{
			get
			{
				return _use_system;
			}
			set
			{
				_use_system = value;
			}
		}

	}
}
