/*
 * Holds the link between one local restaurant and its account on an external takeout platform,
 * together with the key pair used for that platform, as plain properties.
 */
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 外卖第三方接入设置表
	/// </summary>
	public class TakeoutThirdPartSettingsEntity
	{
		private int _id;
		private int _restaurant_id;
		/// <summary>
		/// The external restaurant id is text while Restaurant_id is an int, so the two cannot be
		/// compared directly.
		/// </summary>
		private string _tp_restaurant_id;
		private string _consumer_key;
		private string _consumer_secret;
		/// <summary>
		/// UpdateTime is held as a string, so its format is whatever the writer supplies.
		/// </summary>
		private string _updatetime;


		/// <summary>
		/// id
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
		/// 自己平台的餐厅id
		/// </summary>
		public int Restaurant_id
		{
			get
			{
				return _restaurant_id;
			}
			set
			{
				_restaurant_id = value;
			}
		}


		/// <summary>
		/// 第三方的餐厅id
		/// </summary>
		public string Tp_restaurant_id
		{
			get
			{
				return _tp_restaurant_id;
			}
			set
			{
				_tp_restaurant_id = value;
			}
		}


		/// <summary>
		/// 提供方key
		/// </summary>
		public string Consumer_key
		{
			get
			{
				return _consumer_key;
			}
			set
			{
				_consumer_key = value;
			}
		}


		/// <summary>
		/// 提供方secret
		/// </summary>
		public string Consumer_secret
		{
			get
			{
				return _consumer_secret;
			}
			set
			{
				_consumer_secret = value;
			}
		}


		/// <summary>
		/// 更新时间
		/// </summary>
		public string UpdateTime
		{
			get
			{
				return _updatetime;
			}
			set
			{
				_updatetime = value;
			}
		}

	}
}
