/*
 * Holds SeatId, Persons, WorkerNum and Mark strings, each setter raising a change notification
 * after storing its field. OrderSeatInfoDTOViewModel shares Persons, WorkerNum and Mark but has
 * EmployeeName where this type has SeatId. The two are separate types, so values must be copied
 * member by member.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestSeatInfoDTOViewModel : NotifyObject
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
        public RequestSeatInfoDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string seatid;
        public string SeatId
        {
            get { return seatid; }
            set 
            { 
                seatid = value; 
                RaisePropertyChangedEvent("SeatId"); 
            }
        }
        
        /// <summary>
        /// Persons is text, so a count is stored as written with no range check or conversion.
        /// </summary>
        private  string persons;
        public string Persons
        {
            get { return persons; }
            set 
            { 
                persons = value; 
                RaisePropertyChangedEvent("Persons"); 
            }
        }
        
        private  string workernum;
        public string WorkerNum
        {
            get { return workernum; }
            set 
            { 
                workernum = value; 
                RaisePropertyChangedEvent("WorkerNum"); 
            }
        }
        
        private  string mark;
        public string Mark
        {
            get { return mark; }
            set 
            { 
                mark = value; 
                RaisePropertyChangedEvent("Mark"); 
            }
        }
    }
}
