/*
 * Holds a goods category's string Id and Name for binding. Each setter stores its value and raises
 * a change event named after the property, and both values stay null until assigned.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintSettingsCGoodsCategoryDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsCGoodsCategoryDTOViewModel()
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
        /// Id is a string here, unlike the int Id of the Cata view model.
        /// </summary>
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
    }
}
