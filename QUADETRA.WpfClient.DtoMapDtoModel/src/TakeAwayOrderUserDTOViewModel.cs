/*
 * Holds a single Name string for binding: the setter stores it and then calls
 * RaisePropertyChangedEvent, the constructor sets ViewTag to a new DynamicViewModel, and Name
 * starts null.
 */
namespace DtoMapDtoModel
{
    public class TakeAwayOrderUserDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public TakeAwayOrderUserDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.RaisePropertyChangedEvent("Name"); }
        }
    }
}
