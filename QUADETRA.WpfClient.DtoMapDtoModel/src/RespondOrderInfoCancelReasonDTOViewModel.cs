/*
 * Holds the state of a cancel-reason view: a tab index, a VIP flag and the cancel text. Each
 * setter stores the value and calls RaisePropertyChangedEvent with the property name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondOrderInfoCancelReasonDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Starts at 0 and has no range check, so a negative or out-of-range index is stored as
        /// given.
        /// </summary>
        private int tabindex;
        /// <summary>
        /// Defaults to false; nothing in this class reads or sets it apart from the property.
        /// </summary>
        private bool hasvip;
        private string cancelordertext;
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

        public RespondOrderInfoCancelReasonDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public int TabIndex
        {
            get
            {
                return tabindex;
            }
            set
            {
                tabindex = value;
                RaisePropertyChangedEvent("TabIndex");
            }
        }

        public bool HasVip
        {
            get
            {
                return hasvip;
            }
            set
            {
                hasvip = value;
                RaisePropertyChangedEvent("HasVip");
            }
        }

        public string CancelOrderText
        {
            get
            {
                return cancelordertext;
            }
            set
            {
                // The text is stored as given; both empty and null are accepted.
                cancelordertext = value;
                RaisePropertyChangedEvent("CancelOrderText");
            }
        }
    }
}
