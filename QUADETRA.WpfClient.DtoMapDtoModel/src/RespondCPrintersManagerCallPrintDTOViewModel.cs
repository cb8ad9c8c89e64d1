/*
 * Has no data of its own beyond ViewTag, which the constructor sets to a new DynamicViewModel,
 * raising its change notification once during construction.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondCPrintersManagerCallPrintDTOViewModel : NotifyObject
    {
        private  object viewtag;
        public object ViewTag
        {
            get { return viewtag; }
            set 
            { 
                viewtag = value; 
                RaisePropertyChangedEvent("ViewTag"); 
            }
        }
        public RespondCPrintersManagerCallPrintDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
    }
}
