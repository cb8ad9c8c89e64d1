/*
 * Holds the values entered when opening an order for a table: seat, diner count, staff number,
 * remark, and optional reservation or queue identifiers, all as strings. Each setter stores the
 * value and calls RaisePropertyChangedEvent with the property's name, with no validation, so a
 * non-numeric Number is accepted here.
 */
namespace DtoMapDtoModel
{
	using DtoMapDtoModel;
	using System;
	using LorveZo.DataTransportObject.Hall;	
	

	/// <summary>
	/// 创建订单数据-请求客户端-ViewModel
	/// </summary>
	public class RequestCreateOrderDTOViewModel : NotifyObject
	{
		private object viewtag;
		private System.String seatid;
		private System.String number;
		private System.String workernum;
		private System.String mark;
		private System.String reservation_id;
		private System.String queue_item_id;




		/// <summary>
		/// WPF控件可绑定属性。由DTOViewModelClassCreater自动生成代码。
		/// </summary>
		public dynamic ViewTag
		{
			// ViewTag is dynamic here, unlike the object type used in most sibling classes, so
			// members accessed on it are bound only at run time.
			get { return viewtag; }
			set
			{
				viewtag = value;
				RaisePropertyChangedEvent("ViewTag");
			}
		}

		public RequestCreateOrderDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		/// <summary>
		/// 餐桌标识
		/// </summary>
		public System.String SeatId
		{
			get { return seatid; }
			set
			{
				seatid = value;
				RaisePropertyChangedEvent("SeatId");
			}
		}

		/// <summary>
		/// 用餐人数
		/// </summary>
		public System.String Number
		{
			get { return number; }
			set
			{
				number = value;
				RaisePropertyChangedEvent("Number");
			}
		}

		/// <summary>
		/// 服务员工号
		/// </summary>
		public System.String WorkerNum
		{
			get { return workernum; }
			set
			{
				workernum = value;
				RaisePropertyChangedEvent("WorkerNum");
			}
		}

		/// <summary>
		/// 订单备注
		/// </summary>
		public System.String Mark
		{
			get { return mark; }
			set
			{
				mark = value;
				RaisePropertyChangedEvent("Mark");
			}
		}

		/// <summary>
		/// 预订ID
		/// </summary>
		public System.String Reservation_id
		{
			get { return reservation_id; }
			set
			{
				reservation_id = value;
				// The notification names keep the underscore spellings Reservation_id and
				// Queue_item_id and must stay identical to these property names.
				RaisePropertyChangedEvent("Reservation_id");
			}
		}

		/// <summary>
		/// 排队ID
		/// </summary>
		public System.String Queue_item_id
		{
			get { return queue_item_id; }
			set
			{
				queue_item_id = value;
				RaisePropertyChangedEvent("Queue_item_id");
			}
		}

	}
}
