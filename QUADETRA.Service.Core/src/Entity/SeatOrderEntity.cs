/*
 * Holds one seat-booking row whose primary key is Client_id, which the database generates on
 * insert. Id is a separate column that the caller must supply because it is marked as not
 * generated. Every property is a plain pass-through to its private field.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorveZo.Service.Core.Entity
{
	/// <summary>
	/// 订座的信息
	/// </summary>
	public class SeatOrderEntity
	{
		private int _client_id;
		/// <summary>
		/// Order_id, Id, Seat_id and Persons are ints here but strings in SeatOrderBackEntity, so
		/// copying between the two needs conversion in both directions.
		/// </summary>
		private int _order_id;
		private int _id;
		private int _seat_id;
		private int _persons;
		/// <summary>
		/// The deposit uses decimal, which keeps an amount such as 12.30 exact.
		/// </summary>
		private decimal _earnest;
		private string _cancel_reason;


		/// <summary>
		/// Id 主键
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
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
		/// 订单编号
		/// </summary>
		public int Order_id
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
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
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
		/// 座位Id
		/// </summary>
		public int Seat_id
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
		/// 人数
		/// </summary>
		public int Persons
		{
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
		/// 预留定金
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
