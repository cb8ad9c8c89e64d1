/*
 * Holds a user name as a bindable string whose setter stores the value and then raises the
 * inherited change event with "Name"; the constructor sets ViewTag to a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class UserDTOViewModel : NotifyObject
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

        private string name;

        #endregion

        public UserDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name"); 
            }
        }
    }
}
