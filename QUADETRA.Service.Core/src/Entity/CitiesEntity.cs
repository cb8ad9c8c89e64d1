/*
 * Describes one city record: its name, pinyin, postal code, province link and a hot flag, exposed
 * as plain get/set properties with no checks.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CitiesEntity {
		private int _id;
		private string _name;
		private string _pinyin;
		/// <summary>
		/// Zip_code is a string, so leading zeros are preserved; no format check is applied.
		/// </summary>
		private string _zip_code;
		private int _province_id;
		/// <summary>
		/// Is_hot is an int flag rather than a bool, so any integer can be stored; it defaults to
		/// 0.
		/// </summary>
		private int _is_hot;

		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 城市名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 拼音
		/// </summary>
		public string Pinyin
		{
			get { return _pinyin; }
			set { _pinyin = value; }
		}

		/// <summary>
		/// 邮编
		/// </summary>
		public string Zip_code
		{
			get { return _zip_code; }
			set { _zip_code = value; }
		}

		/// <summary>
		/// 对应省份ID
		/// </summary>
		public int Province_id
		{
			get { return _province_id; }
			set { _province_id = value; }
		}

		/// <summary>
		/// 热卖城市
		/// </summary>
		public int Is_hot
		{
			get { return _is_hot; }
			set { _is_hot = value; }
		}

	}
}
