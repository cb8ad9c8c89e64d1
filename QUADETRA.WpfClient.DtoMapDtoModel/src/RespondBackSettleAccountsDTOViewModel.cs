/*
 * Carries one reason text for display, plus the usual ViewTag. Setting ReasonText stores it and
 * calls RaisePropertyChangedEvent("ReasonText"), even if the text is unchanged.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondBackSettleAccountsDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Null until assigned; the constructor sets only ViewTag.
        /// </summary>
        private string reasontext;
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

        public RespondBackSettleAccountsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string ReasonText
        {
            get
            {
                return reasontext;
            }
            set
            {
                reasontext = value;
                RaisePropertyChangedEvent("ReasonText");
            }
        }
    }
}
