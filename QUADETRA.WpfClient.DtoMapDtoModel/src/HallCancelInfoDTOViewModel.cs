/*
 * Stores a cancellation's time, reason and user as strings, with each setter writing its field
 * before raising the inherited change event with the property name; the constructor only gives
 * ViewTag a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class HallCancelInfoDTOViewModel : NotifyObject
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

        public HallCancelInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string canceltime;

        private string cancelreason;

        /// <summary>
        /// The user is kept under User here, unlike the UserName property of
        /// CancelInfoDTOViewModel, so the two types cannot be swapped by property name.
        /// </summary>
        private string user;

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

        public string User
        {
            get { return user; }
            set
            {
                user = value; 
                RaisePropertyChangedEvent("User");
            }
        }
    }
}
