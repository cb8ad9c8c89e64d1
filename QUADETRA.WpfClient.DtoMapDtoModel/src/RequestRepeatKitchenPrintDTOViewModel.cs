/*
 * Groups an order id, a seat id, an Ids string and a staff id for a repeat print request. Each
 * property raises a change notification named after itself once its field is written.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestRepeatKitchenPrintDTOViewModel : NotifyObject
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
        public RequestRepeatKitchenPrintDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string orderid;
        public string OrderId
        {
            get { return orderid; }
            set 
            { 
                orderid = value; 
                RaisePropertyChangedEvent("OrderId"); 
            }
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
        /// Ids is a single string; this class does not split it into separate values.
        /// </summary>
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
        
        /// <summary>
        /// StaffId is an int defaulting to 0, the same type as the StaffId of the other print and
        /// submit requests here.
        /// </summary>
        private  int staffid;
        public int StaffId
        {
            get { return staffid; }
            set 
            { 
                staffid = value; 
                RaisePropertyChangedEvent("StaffId"); 
            }
        }
    }
}
