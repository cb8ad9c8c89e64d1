/*
 * Stores one named setting as a pair of strings. Name is the primary key, so each name appears in
 * at most one row.
 */
using System.ComponentModel.DataAnnotations;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 配置
	/// </summary>
	public class SettingsEntity
	{
		private string _name;
		private string _value;


		[Key]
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


		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

	}
}
