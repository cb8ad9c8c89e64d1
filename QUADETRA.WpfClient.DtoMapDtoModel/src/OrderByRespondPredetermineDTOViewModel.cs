/*
 * Bundles one reservation row, its seat, and the operating user into a single order entry, with an
 * IsChecked flag and an Operation string. The constructor builds a fresh child view model for each
 * of the three parts, so a new order never exposes null children unless a setter later assigns
 * null. Each setter stores its value, then raises an event named after the property.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// VM处理定金订单视图模型:OrderByRespondPredetermineDTOViewModel...
	/// </summary>
	public class OrderByRespondPredetermineDTOViewModel : NotifyObject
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
		public OrderByRespondPredetermineDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// The three children are written straight to their fields, not through the properties,
			// so no CReservation, CSeat or User change event fires during construction.
			creservation = new CReservationByRespondPredetermineDTOViewModel();
			cseat = new CSeatByRespondPredetermineDTOViewModel();
			user = new CSeatUserDTOViewModel();
		}
		/// <summary>
		/// Starts false; it is independent of the children and changes only when assigned.
		/// </summary>
		private bool ischecked = false;
		public bool IsChecked
		{
			get { return ischecked; }
			set { ischecked = value;RaisePropertyChangedEvent("IsChecked"); }
		}

		/// <summary>
		/// Each order owns its own child instance; replacing it through the setter raises
		/// "CReservation" but leaves any handlers on the old child attached to that old object.
		/// </summary>
		private CReservationByRespondPredetermineDTOViewModel creservation = null;
		public CReservationByRespondPredetermineDTOViewModel CReservation
		{
			get { return creservation; }
			set { creservation = value;RaisePropertyChangedEvent("CReservation"); }
		}

		private CSeatByRespondPredetermineDTOViewModel cseat = null;
		public CSeatByRespondPredetermineDTOViewModel CSeat
		{
			get { return cseat; }
			set { cseat = value;RaisePropertyChangedEvent("CSeat"); }
		}

		private CSeatUserDTOViewModel user = null;
		public CSeatUserDTOViewModel User
		{
			get { return user; }
			set { user = value;RaisePropertyChangedEvent("User"); }
		}

		/// <summary>
		/// Free text with no default; it stays null until assigned.
		/// </summary>
		private string operation = null;
		public string Operation
		{
			get { return operation; }
			set { operation = value;RaisePropertyChangedEvent("Operation"); }
		}
	}
}
