/*
 * Carries a single Ids string plus the ViewTag set at construction. The setter raises a change
 * notification named after the property. Ids is stored as one string with no splitting or parsing
 * here.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestAddPrivilegeDTOViewModel : NotifyObject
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
        public RequestAddPrivilegeDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string ids;
        public string Ids
        {
            get { return ids; }
            set 
            { 
                ids = value; 
                RaisePropertyChangedEvent("Ids"); 
            }
        }
    }
}
