/*
 * Represents one print-range option, a type also used for printer brand entries in the stage
 * settings. It carries Alias, Name and IsSelect, and each setter raises a change event named after
 * its property.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintSettingsForTheStageRangeDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForTheStageRangeDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string alias;
        public string Alias
        {
            get { return this.alias; }
            set { this.alias = value; RaisePropertyChangedEvent("Alias"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
        /// <summary>
        /// IsSelect starts false and is set per item, with no link to sibling entries.
        /// </summary>
        private bool isselect;
        public bool IsSelect
        {
            get { return this.isselect; }
            set { this.isselect = value; RaisePropertyChangedEvent("IsSelect"); }
        }
    }
}
