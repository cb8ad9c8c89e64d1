/*
 * Holds one top-level admin menu entry with an alias, a display name and a feature id, each a
 * plain property.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 管理员权限一级菜单表
	/// </summary>
	public class UserRootFeatureEntity
	{
		private int _id;
		private string _alias;
		private string _name;
		/// <summary>
		/// Feature_id is an int with no declared link to UserFeaturesEntity, so any join is made by
		/// the querying code.
		/// </summary>
		private int _feature_id;


		/// <summary>
		/// ID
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
		/// 菜单名字标示
		/// </summary>
		public string Alias
		{
			get
			{
				return _alias;
			}
			set
			{
				_alias = value;
			}
		}


		/// <summary>
		/// 菜单名称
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


		public int Feature_id
		{
			get
			{
				return _feature_id;
			}
			set
			{
				_feature_id = value;
			}
		}

	}
}
