/*
 * Returns the seats of one area for combining tables, as a list of seat view models created empty
 * in the constructor.
 */
using LorveZo.DataTransportObject;
using System.Collections.Generic;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 初始化指定区域座位信息视图模型:RespondCombineDeskInitSeatDTOViewModel...
	/// </summary>
	public class RespondCombineDeskInitSeatDTOViewModel : NotifyObject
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
		public RespondCombineDeskInitSeatDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// Assigned to the field, so no "Seat" event fires while the object is built.
			seat = new List<CombineSeatDTOViewModel>();
		}
		private List<CombineSeatDTOViewModel> seat = null;
		/// <summary>
		/// A List&lt;T&gt; does not announce added or removed seats; replacing the whole list
		/// through this setter does.
		/// </summary>
		public List<CombineSeatDTOViewModel> Seat
		{
			get { return seat; }
			set { seat = value;RaisePropertyChangedEvent("Seat"); }
		}

	}

}
