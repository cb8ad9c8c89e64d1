namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 备份订座的信息
	/// </summary>
	public class SeatOrderBackEntity
	{
		/// <summary>
		/// Same fields as SeatOrderEntity, but Order_id, Id, Seat_id and Persons are strings here.
		/// Copying between the two needs a conversion each way.
		/// </summary>
		private int _client_id;
		private string _order_id;
		/// <summary>
		/// No Key attribute anywhere in this class, so any key must come from mapping not shown in
		/// this file.
		/// </summary>
		private string _id;
		private string _seat_id;
		private string _persons;
		private decimal _earnest;
		private string _cancel_reason;


		/// <summary>
		/// Id 主键
		/// </summary>
		public int Client_id
		{
			get
			{
				return _client_id;
			}
			set
			{
				_client_id = value;
			}
		}


		/// <summary>
		/// 备份订单编号
		/// </summary>
		public string Order_id
		{
			get
			{
				return _order_id;
			}
			set
			{
				_order_id = value;
			}
		}


		/// <summary>
		/// Id 主键
		/// </summary>
		public string Id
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
		/// 座位Id
		/// </summary>
		public string Seat_id
		{
			get
			{
				return _seat_id;
			}
			set
			{
				_seat_id = value;
			}
		}


		/// <summary>
		/// 备份人数
		/// </summary>
		public string Persons
		{
			// Text rather than int, so a backup can hold a value that does not parse back to a
			// count.
			get
			{
				return _persons;
			}
			set
			{
				_persons = value;
			}
		}


		/// <summary>
		/// 备份预留定金
		/// </summary>
		public decimal Earnest
		{
			get
			{
				return _earnest;
			}
			set
			{
				_earnest = value;
			}
		}


		/// <summary>
		/// 取消订单原因
		/// </summary>
		public string Cancel_reason
		{
			get
			{
				return _cancel_reason;
			}
			set
			{
				_cancel_reason = value;
			}
		}

	}
}
