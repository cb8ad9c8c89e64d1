/*
 * Holds a page of reservations filtered by state, for display. It keeps an observable order
 * collection, paging figures, a page text, enabled flags for the previous and next buttons, a date
 * range, and a reservation ID to search for. The constructor creates an empty collection and a
 * paging object. Nothing here derives the button flags or PageViewData from Paging, so callers
 * keep them in step.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 按预约状态获取预约信息视图模型:RespondPredetermineByStateDTOViewModel...
	/// </summary>
	public class RespondPredetermineByStateDTOViewModel : NotifyObject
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
		public RespondPredetermineByStateDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// Both children are written to their fields directly, so no "Order" or "Paging" event
			// fires in the constructor.
			order = new ObservableCollection<OrderByRespondPredetermineDTOViewModel>();
			paging = new PagingDTOViewModel();
		}
		///<summary>
		///预约订单VM视图
		///</summary>
		private ObservableCollection<OrderByRespondPredetermineDTOViewModel> order = null;
		/// <summary>
		/// Adding or removing orders raises the collection's own change events; assigning a new
		/// collection through this setter raises "Order" instead.
		/// </summary>
		public ObservableCollection<OrderByRespondPredetermineDTOViewModel> Order
		{
			get { return order; }
			set { order = value;RaisePropertyChangedEvent("Order"); }
		}

		private PagingDTOViewModel paging = null;
		public PagingDTOViewModel Paging
		{
			get { return paging; }
			set { paging = value;RaisePropertyChangedEvent("Paging"); }
		}

		///<summary>
		///分页数据
		///</summary>
		private string pageviewdata = null;
		/// <summary>
		/// A free string, not computed from Paging.Page or PageCount.
		/// </summary>
		public string PageViewData
		{
			get { return pageviewdata; }
			set { pageviewdata = value;RaisePropertyChangedEvent("PageViewData"); }
		}

		///<summary>
		///向上按钮的状态
		///</summary>
		private bool uppagebtnenabled = false;
		/// <summary>
		/// These flags start false and are separate from Paging.PrevPage and NextPage, so setting
		/// one pair does not update the other.
		/// </summary>
		public bool UpPageBtnEnabled
		{
			get { return uppagebtnenabled; }
			set { uppagebtnenabled = value;RaisePropertyChangedEvent("UpPageBtnEnabled"); }
		}

		///<summary>
		///向下按钮的状态
		///</summary>
		private bool nextpagebtnenabled = false;
		public bool NextPageBtnEnabled
		{
			get { return nextpagebtnenabled; }
			set { nextpagebtnenabled = value;RaisePropertyChangedEvent("NextPageBtnEnabled"); }
		}

		///<summary>
		///查找2,3,4状态时输入的起始时间
		///后台自动拼装09:00:00
		///</summary>
		private string startdate = null;
		/// <summary>
		/// Stored as given; no format or range check against EndDate is made here.
		/// </summary>
		public string StartDate
		{
			get { return startdate; }
			set { startdate = value;RaisePropertyChangedEvent("StartDate"); }
		}

		///<summary>
		///查找2，3，4状态时输入的截至时间
		///后台会自动拼装22:00:00
		///</summary>
		private string enddate = null;
		public string EndDate
		{
			get { return enddate; }
			set { enddate = value;RaisePropertyChangedEvent("EndDate"); }
		}

		///<summary>
		///订单号进行查询
		///</summary>
		private string predetermineid = null;
		public string PredetermineID
		{
			get { return predetermineid; }
			set { predetermineid = value;RaisePropertyChangedEvent("PredetermineID"); }
		}
	}
}
