/*
 * Holds one row linking a user to a feature, with an alias, a free-text Data payload and a parent
 * id in Features_pid. All are plain get/set properties without validation.
 */
namespace LorveZo.Service.Core.Entity
{
	public class UserFeaturesEntity
	{
		private int _id;
		private int _feature_id;
		private string _alias;
		private int _user_id;
		private string _data;
		/// <summary>
		/// Features_pid defaults to 0 when unset, and nothing here checks that it names an existing
		/// row.
		/// </summary>
		private int _features_pid;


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


		public string Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}


		public int Features_pid
		{
			get
			{
				return _features_pid;
			}
			set
			{
				_features_pid = value;
			}
		}

	}
}
