/*
 * Represents one selectable print area with an integer id, a name and an IsSelect flag. Each
 * setter stores the value and calls RaisePropertyChangedEvent with the property name.
 * RespondPrintSettingsDTOViewModel keeps these in its PrintArea ObservableCollection.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondPrintSettingsPrintAreaDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Unlike most ids in these view models this one is an int, so it is 0 before being set.
        /// </summary>
        private int id;
        private string name;
        /// <summary>
        /// Starts false; toggling it raises an IsSelect event on this item only, not on the
        /// collection that holds it.
        /// </summary>
        private bool isselect;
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

        public RespondPrintSettingsPrintAreaDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                RaisePropertyChangedEvent("Id");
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

        public bool IsSelect
        {
            get
            {
                return isselect;
            }
            set
            {
                isselect = value;
                RaisePropertyChangedEvent("IsSelect");
            }
        }
    }
}
