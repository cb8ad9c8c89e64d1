/*
 * Carries seat order details as strings (Persons, WorkerNum, EmployeeName and Mark), each setter
 * raising a change notification after storing the value. RespondSeatInfoDTOViewModel creates one
 * of these in its constructor, so an instance reached through that parent is non-null until
 * replaced.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class OrderSeatInfoDTOViewModel : NotifyObject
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
        public OrderSeatInfoDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Persons is text, not a number, so a count such as 4 arrives as "4" and the class never
        /// converts or range-checks it.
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
        
        private  string employeename;
        public string EmployeeName
        {
            get { return employeename; }
            set 
            { 
                employeename = value; 
                RaisePropertyChangedEvent("EmployeeName"); 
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
