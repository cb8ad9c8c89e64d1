/*
 * Holds the seat number for a reservation response: ViewTag is filled at construction, and the No
 * setter stores its value, then calls RaisePropertyChangedEvent with "No".
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;


namespace DtoMapDtoModel
{

	/// <summary>
	/// 预订座位视图模型:CSeatByRespondPredetermineDTOViewModel...
	/// </summary>
	public class CSeatByRespondPredetermineDTOViewModel : NotifyObject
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
		public CSeatByRespondPredetermineDTOViewModel()
		{
			// Assigning through the ViewTag property rather than the field means the ViewTag
			// change event already runs once inside the constructor.
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///座位编号
		///</summary>
		private string no = null;
		public string No
		{
			get { return no; }
			set { no = value;RaisePropertyChangedEvent("No"); }
		}

	}

}
