/*
 * Carries the time, reason and user name of a cancellation as three string properties, each
 * raising the inherited change event with its own name after the value is stored; the constructor
 * only sets ViewTag to a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class CancelInfoDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        public CancelInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// These fields start as null, so CancelTime, CancelReason and UserName read null until
        /// they are assigned.
        /// </summary>
        private string canceltime;

        private string cancelreason;

        private string username;

        public string CancelTime
        {
            get { return canceltime; }
            set
            {
                canceltime = value;
                RaisePropertyChangedEvent("CancelTime");
            }
        }

        public string CancelReason
        {
            get { return cancelreason; }
            set
            {
                cancelreason = value;
                RaisePropertyChangedEvent("CancelReason");
            }
        }

        public string UserName
        {
            get { return username; }
            set
            {
                username = value;
                RaisePropertyChangedEvent("UserName");
            }
        }
    }
}
