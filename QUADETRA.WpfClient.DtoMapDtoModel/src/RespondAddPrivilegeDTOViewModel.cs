/*
 * Wraps a single Check flag together with the ViewTag set at construction. Check starts false and
 * raises a change notification named after the property whenever it is assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondAddPrivilegeDTOViewModel : NotifyObject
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
        public RespondAddPrivilegeDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Assigning false again still raises the event, since the setter does not compare values.
        /// </summary>
        private  bool check;
        public bool Check
        {
            get { return check; }
            set 
            { 
                check = value; 
                RaisePropertyChangedEvent("Check"); 
            }
        }
    }
}
