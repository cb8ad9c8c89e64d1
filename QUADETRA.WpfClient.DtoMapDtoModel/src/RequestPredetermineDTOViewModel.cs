/*
 * Collects the input for creating a reservation: name, mobile, meal time, deposit, party size,
 * seat ID and number, staff ID, remark, use state and detailed time. Every field is a string that
 * starts null and is stored as given. Mobile, Earnest, Number and SeatNo carry DataAnnotations
 * Required attributes; these are only metadata, so the setters accept null and a check happens
 * only where something runs validation against the attributes.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 预订信息视图模型:RequestPredetermineDTOViewModel...
	/// </summary>
	public class RequestPredetermineDTOViewModel : NotifyObject
	{
		private object viewtag = null;
		public object ViewTag
		{
			get { return viewtag; }
			set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
		}

		/// <summary>
		///构造函数
		/// </summary>
		public RequestPredetermineDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///姓名(DTO)
		///姓名(DTO)
		///</summary>
		private string name = null;
		public string Name
		{
			get { return name; }
			set { name = value;RaisePropertyChangedEvent("Name"); }
		}

		///<summary>
		///手机号(DTO)
		///手机号(DTO)
		///</summary>
		private string mobile = null;
		/// <summary>
		/// Under RequiredAttribute's default rules, null, "" and whitespace such as "   " all fail,
		/// while any other text passes, because the format is not checked here.
		/// </summary>
		[Required(ErrorMessage = "请输入手机号")]
		public string Mobile
		{
			get { return mobile; }
			set { mobile = value;RaisePropertyChangedEvent("Mobile"); }
		}

		///<summary>
		///就餐时间(DTO)
		///就餐时间(DTO)
		///</summary>
		private string ontime = null;
		public string OnTime
		{
			get { return ontime; }
			set { ontime = value;RaisePropertyChangedEvent("OnTime"); }
		}

		///<summary>
		///定金(DTO)
		///定金(DTO)
		///</summary>
		private string earnest = null;
		/// <summary>
		/// Stored as text, unlike the decimal Earnest in
		/// CReservationByRespondPredetermineDTOViewModel, so "abc" satisfies Required and fails
		/// only when a caller converts it.
		/// </summary>
		[Required(ErrorMessage = "请输入订金")]
		public string Earnest
		{
			get { return earnest; }
			set { earnest = value;RaisePropertyChangedEvent("Earnest"); }
		}

		///<summary>
		///就餐人数(DTO)
		///就餐人数(DTO)
		///</summary>
		private string number = null;
		/// <summary>
		/// The party size is also text; "0" or "-3" pass Required because that attribute checks
		/// presence only.
		/// </summary>
		[Required(ErrorMessage = "请输入就餐人数")]
		public string Number
		{
			get { return number; }
			set { number = value;RaisePropertyChangedEvent("Number"); }
		}

		///<summary>
		///桌台ID(DTO)
		///桌台ID(DTO)
		///</summary>
		private string seatid = null;
		/// <summary>
		/// SeatID has no Required attribute although SeatNo does, so validation accepts an empty
		/// SeatID.
		/// </summary>
		public string SeatID
		{
			get { return seatid; }
			set { seatid = value;RaisePropertyChangedEvent("SeatID"); }
		}

		///<summary>
		///顾客操作ID(Dto)
		///顾客操作ID(Dto)
		///</summary>
		private string staffid = null;
		public string StaffId
		{
			get { return staffid; }
			set { staffid = value;RaisePropertyChangedEvent("StaffId"); }
		}

		///<summary>
		///座位号(DTO)
		///座位号(DTO)
		///</summary>
		private string seatno = null;
		/// <summary>
		/// Required here, while SeatID beside it is optional.
		/// </summary>
		[Required(ErrorMessage = "请输入座位号")]
		public string SeatNo
		{
			get { return seatno; }
			set { seatno = value;RaisePropertyChangedEvent("SeatNo"); }
		}

		///<summary>
		///备注
		///备注
		///</summary>
		private string mark = null;
		public string Mark
		{
			get { return mark; }
			set { mark = value;RaisePropertyChangedEvent("Mark"); }
		}

		///<summary>
		///使用状态(DTO)
		///使用状态(DTO)
		///</summary>
		private string use = null;
		public string Use
		{
			get { return use; }
			set { use = value;RaisePropertyChangedEvent("Use"); }
		}

		///<summary>
		///详细时间(DTO)
		///详细时间(DTO)
		///</summary>
		private string detailedtime = null;
		/// <summary>
		/// Kept separate from OnTime; nothing here combines or compares the two.
		/// </summary>
		public string DetailedTime
		{
			get { return detailedtime; }
			set { detailedtime = value;RaisePropertyChangedEvent("DetailedTime"); }
		}

	}

}
