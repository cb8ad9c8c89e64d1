namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 链接总表
	/// </summary>
	public class UrlsEntity
	{
		/// <summary>
		/// Each field backs one property with no checks, so values are stored exactly as assigned.
		/// </summary>
		private int _id;
		private int _goods_id;
		private string _pic_url;
		private string _detail_url;
		private int _active;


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
		/// 餐品ID
		/// </summary>
		public int Goods_id
		{
			// Ties a link row to a dish by a bare int, with no relation declared here.
			get
			{
				return _goods_id;
			}
			set
			{
				_goods_id = value;
			}
		}


		/// <summary>
		/// 图片链接
		/// </summary>
		public string Pic_url
		{
			get
			{
				return _pic_url;
			}
			set
			{
				_pic_url = value;
			}
		}


		/// <summary>
		/// 详情链接
		/// </summary>
		public string Detail_url
		{
			get
			{
				return _detail_url;
			}
			set
			{
				_detail_url = value;
			}
		}


		/// <summary>
		/// 是否可用
		/// </summary>
		public int Active
		{
			// int flag, so any whole number is accepted.
			get
			{
				return _active;
			}
			set
			{
				_active = value;
			}
		}

	}
}
