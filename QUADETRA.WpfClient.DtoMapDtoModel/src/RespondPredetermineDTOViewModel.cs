/*
 * Holds today's reservations as an array together with paging figures; the paging object is built
 * in the constructor, while the array starts null.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 获取今日预订信息视图模型:RespondPredetermineDTOViewModel...
	/// </summary>
	public class RespondPredetermineDTOViewModel : NotifyObject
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
		public RespondPredetermineDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			pagingdata = new PagingDTOViewModel();
		}
		///<summary>
		///订单
		///</summary>
		private CReservationDatas[] order = null;
		/// <summary>
		/// Null until assigned, unlike PagingData. Replacing an element inside the array raises no
		/// event; only assigning a whole array does.
		/// </summary>
		public CReservationDatas[] Order
		{
			get { return order; }
			set { order = value;RaisePropertyChangedEvent("Order"); }
		}

		///<summary>
		///分页
		///</summary>
		private PagingDTOViewModel pagingdata = null;
		/// <summary>
		/// Created up front, so PagingData is non-null after construction.
		/// </summary>
		public PagingDTOViewModel PagingData
		{
			get { return pagingdata; }
			set { pagingdata = value;RaisePropertyChangedEvent("PagingData"); }
		}

	}

}
