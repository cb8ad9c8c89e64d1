/*
 * Represents one paper-width option in the stage print settings, with a Name, an Alias and an
 * IsSelect flag for binding.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintSettingsForTheStagePaperWidthDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForTheStagePaperWidthDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
        /// <summary>
        /// IsSelect is independent for each item, and nothing here clears the flag on other
        /// entries. Keeping only one width selected is therefore up to the code that owns the list.
        /// </summary>
        private bool isselect;
        public bool IsSelect
        {
            get { return this.isselect; }
            set { this.isselect = value; RaisePropertyChangedEvent("IsSelect"); }
        }
        private string alias;
        public string Alias
        {
            get { return this.alias; }
            set { this.alias = value; RaisePropertyChangedEvent("Alias"); }
        }
    }
}
