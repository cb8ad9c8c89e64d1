/*
 * Holds one status entry as an element value and a name, both strings. Each setter stores the
 * value and calls RaisePropertyChangedEvent with the property name. Each list row creates one as
 * its StatusDesc, and the order list keeps a List of them as StatusList.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderStatusArrayDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// ElementValue and Name are not linked; setting one leaves the other as it was.
        /// </summary>
        private string elementvalue;
        private string name;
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

        public RespondRunUpAnAccountOrderStatusArrayDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string ElementValue
        {
            get
            {
                return elementvalue;
            }
            set
            {
                elementvalue = value;
                RaisePropertyChangedEvent("ElementValue");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
    }
}
