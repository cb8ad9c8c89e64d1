/*
 * Bindable holder for a staff name, used inside RedBagInfoDTOViewModel as CStaff. Its setters
 * store the value and then call RaisePropertyChangedEvent with the property name.
 */
namespace DtoMapDtoModel
{
    public class CStaffDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        /// <summary>
        /// Creates a fresh DynamicViewModel per instance so ViewTag starts non-null; Name starts
        /// null.
        /// </summary>
        public CStaffDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string name;
        public string Name
        {
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
            get { return name; }
        }
       
    }
}
