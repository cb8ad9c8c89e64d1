/*
 * Reports whether a cancelled reservation that took a deposit belongs to a member, plus that
 * member's details. The constructor creates an empty member-info object up front.
 */
using LorveZo.DataTransportObject;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 有收取订金视图模型:RespondCancelReservationOperationHasEarnestDTOViewModel...
	/// </summary>
	public class RespondCancelReservationOperationHasEarnestDTOViewModel : NotifyObject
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
		public RespondCancelReservationOperationHasEarnestDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			// Created regardless of Member, so MemberInfo is non-null with null fields even when
			// Member is false.
			memberinfo = new RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel();
		}
		private bool member = false;
		/// <summary>
		/// Defaults to false; it is not tied to the contents of MemberInfo.
		/// </summary>
		public bool Member
		{
			get { return member; }
			set { member = value;RaisePropertyChangedEvent("Member"); }
		}

		private RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel memberinfo = null;
		public RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel MemberInfo
		{
			get { return memberinfo; }
			set { memberinfo = value;RaisePropertyChangedEvent("MemberInfo"); }
		}
	}
}
