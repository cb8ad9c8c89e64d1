/*
 * Pairs a name with a user id. Both fields are private by default and can be reached only through
 * the properties.
 */
namespace LorveZo.Service.Core.Entity
{
	public class UserExEntity
	{
		string _name;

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

		int _user_id;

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


	}
}
