/*
 * Holds an Id, an integer IsSucc value and a FailureMsg string, each raising a change notification
 * after assignment, with ViewTag filled at construction.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestCPrintersTaskBackTaskDTOViewModel : NotifyObject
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
        public RequestCPrintersTaskBackTaskDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Id is a string here, while TaskDTOViewModel.Id is an int, so copying between them needs
        /// a conversion.
        /// </summary>
        private  string id;
        public string Id
        {
            get { return id; }
            set 
            { 
                id = value; 
                RaisePropertyChangedEvent("Id"); 
            }
        }
        
        /// <summary>
        /// IsSucc is an int, so any integer fits; it defaults to 0, and nothing here ties
        /// FailureMsg to a particular IsSucc value.
        /// </summary>
        private  int issucc;
        public int IsSucc
        {
            get { return issucc; }
            set 
            { 
                issucc = value; 
                RaisePropertyChangedEvent("IsSucc"); 
            }
        }
        
        private  string failuremsg;
        public string FailureMsg
        {
            get { return failuremsg; }
            set 
            { 
                failuremsg = value; 
                RaisePropertyChangedEvent("FailureMsg"); 
            }
        }
    }
}
