/*
 * Carries two text values, RoomName and No, each setter storing the value and raising a change
 * notification named after the property; ViewTag is filled with a new DynamicViewModel at
 * construction.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class DishesSeatDTOViewModel : NotifyObject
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
        public DishesSeatDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string roomname;
        public string RoomName
        {
            get { return roomname; }
            set 
            { 
                roomname = value; 
                RaisePropertyChangedEvent("RoomName"); 
            }
        }
        
        /// <summary>
        /// No is a plain string with no format check, so it stays null until assigned.
        /// </summary>
        private  string no;
        public string No
        {
            get { return no; }
            set 
            { 
                no = value; 
                RaisePropertyChangedEvent("No"); 
            }
        }
    }
}
