/*
 * Represents one selectable goods entry in print settings, with string Id, Name and CategoryId
 * plus an IsSelect flag for binding.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintSettingsCGoodDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsCGoodDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string id;
        public string Id
        {
            get { return this.id; }
            set { this.id = value; RaisePropertyChangedEvent("Id"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
        /// <summary>
        /// CategoryId is a plain string link to a category Id; nothing here checks that such a
        /// category exists.
        /// </summary>
        private string categoryid;
        public string CategoryId
        {
            get { return this.categoryid; }
            set { this.categoryid = value; RaisePropertyChangedEvent("CategoryId"); }
        }
        /// <summary>
        /// Setters don't compare the old and new values, so assigning the same IsSelect value again
        /// still raises a change event.
        /// </summary>
        private bool isselect;
        public bool IsSelect
        {
            get { return this.isselect; }
            set { this.isselect = value; RaisePropertyChangedEvent("IsSelect"); }
        }
    }
}
