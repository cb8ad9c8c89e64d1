/*
 * Represents a selectable print-settings category row with an integer Id and Sort, a Name, a
 * DisplayFlg and an IsSelect flag. Each setter raises a change event named after its property.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintSettingsCataDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsCataDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        /// <summary>
        /// Id and Sort are ints, so an unset instance reads 0 for both rather than null.
        /// </summary>
        private int id;
        public int Id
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
        /// Sort is only stored; no ordering is applied to collections of these objects here.
        /// </summary>
        private int sort;
        public int Sort
        {
            get { return this.sort; }
            set { this.sort = value; RaisePropertyChangedEvent("Sort"); }
        }
        private bool displayflg;
        public bool DisplayFlg
        {
            get { return this.displayflg; }
            set { this.displayflg = value; RaisePropertyChangedEvent("DisplayFlg"); }
        }
        private bool isselect;
        public bool IsSelect
        {
            get { return this.isselect; }
            set { this.isselect = value; RaisePropertyChangedEvent("IsSelect"); }
        }
    }
}
