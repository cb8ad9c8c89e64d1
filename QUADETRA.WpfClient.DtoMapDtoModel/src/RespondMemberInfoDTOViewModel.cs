/*
 * Wraps a single MemberInfoDTOViewModel for display and creates one in the constructor, so
 * MemberInfo is not null unless null is assigned.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondMemberInfoDTOViewModel : NotifyObject
    {
        private object viewtag;
        private MemberInfoDTOViewModel memberinfo;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondMemberInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Written to the field, not the property, so no MemberInfo event fires here. Later
            // edits to the inner object's properties raise events only on that inner object.
            memberinfo = new MemberInfoDTOViewModel();
        }

        public MemberInfoDTOViewModel MemberInfo
        {
            get
            {
                return memberinfo;
            }
            set
            {
                memberinfo = value;
                RaisePropertyChangedEvent("MemberInfo");
            }
        }
    }
}
