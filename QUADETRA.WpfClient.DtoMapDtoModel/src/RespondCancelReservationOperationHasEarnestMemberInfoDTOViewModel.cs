/*
 * Holds the customer name, customer ID and mobile number of a member, for use when a deposit has
 * been collected. All three are strings that start null, and each setter announces its property by
 * name.
 */
using LorveZo.DataTransportObject;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 20150509_Members表，收了订金，要计算订金金额视图模型:RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel...
	/// </summary>
	public class RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel : NotifyObject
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
		public RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///客户姓名
		///</summary>
		private string name = null;
		public string Name
		{
			get { return name; }
			set { name = value;RaisePropertyChangedEvent("Name"); }
		}

		///<summary>
		///客户ID号
		///</summary>
		private string sid = null;
		/// <summary>
		/// The event name "SID" is in capitals to match the property, not the lower-case field.
		/// </summary>
		public string SID
		{
			get { return sid; }
			set { sid = value;RaisePropertyChangedEvent("SID"); }
		}

		///<summary>
		///移动电话
		///</summary>
		private string mobile = null;
		/// <summary>
		/// Text, so nothing here checks its length or format.
		/// </summary>
		public string Mobile
		{
			get { return mobile; }
			set { mobile = value;RaisePropertyChangedEvent("Mobile"); }
		}
	}
}
