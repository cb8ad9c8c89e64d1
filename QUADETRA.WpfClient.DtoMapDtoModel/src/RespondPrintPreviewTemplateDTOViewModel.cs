/*
 * Wraps a single Template string for a print preview response and raises a change event on each
 * assignment. Template stays null until it is set, because the constructor only creates ViewTag.
 */
namespace DtoMapDtoModel
{
    public class RespondPrintPreviewTemplateDTOViewModel : NotifyObject
    {
        public RespondPrintPreviewTemplateDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string template;
        public string Template
        {
            get { return this.template; }
            set { this.template = value; RaisePropertyChangedEvent("Template"); }
        }
    }
}
