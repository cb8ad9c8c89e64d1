/*
 * Gathers the parameters of a print call: seat, action, order, an IsPrintPreQR value, a staff id
 * and a batch time. Each setter stores the value and raises a change notification under the
 * property name. The constructor sets only ViewTag, so the strings start as null and both integers
 * start at 0.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestCPrintersManagerCallPrintDTOViewModel : NotifyObject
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
        public RequestCPrintersManagerCallPrintDTOViewModel()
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
        
        private  string action;
        public string Action
        {
            get { return action; }
            set 
            { 
                action = value; 
                RaisePropertyChangedEvent("Action"); 
            }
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
        
        /// <summary>
        /// IsPrintPreQR is an int, not a bool, so any integer can be stored; this class attaches no
        /// meaning to particular values and leaves 0 as the default.
        /// </summary>
        private  int isprintpreqr;
        public int IsPrintPreQR
        {
            get { return isprintpreqr; }
            set 
            { 
                isprintpreqr = value; 
                RaisePropertyChangedEvent("IsPrintPreQR"); 
            }
        }
        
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
        
        /// <summary>
        /// BatchTime is kept as a string with no date parsing, so its format is whatever the caller
        /// supplies.
        /// </summary>
        private  string batchtime;
        public string BatchTime
        {
            get { return batchtime; }
            set 
            { 
                batchtime = value; 
                RaisePropertyChangedEvent("BatchTime"); 
            }
        }
    }
}
