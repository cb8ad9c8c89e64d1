/*
 * Holds a Limit and a Printer string for a task query, each setter raising a change notification,
 * with ViewTag filled at construction.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestCPrintersTaskGetTaskDTOViewModel : NotifyObject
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
        public RequestCPrintersTaskGetTaskDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Limit is text rather than a number, so a value such as "10" is stored as written and is
        /// never bounded or parsed here.
        /// </summary>
        private  string limit;
        public string Limit
        {
            get { return limit; }
            set 
            { 
                limit = value; 
                RaisePropertyChangedEvent("Limit"); 
            }
        }
        
        private  string printer;
        public string Printer
        {
            get { return printer; }
            set 
            { 
                printer = value; 
                RaisePropertyChangedEvent("Printer"); 
            }
        }
    }
}
