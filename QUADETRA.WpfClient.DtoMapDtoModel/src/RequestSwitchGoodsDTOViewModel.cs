/*
 * Holds source and target seat ids, an order goods id and a staff id for a switch request. Each
 * setter raises a change notification after assignment.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestSwitchGoodsDTOViewModel : NotifyObject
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
        public RequestSwitchGoodsDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Nothing here compares FromSeatId with ToSeatId, so both may hold the same value or be
        /// null.
        /// </summary>
        private  string fromseatid;
        public string FromSeatId
        {
            get { return fromseatid; }
            set 
            { 
                fromseatid = value; 
                RaisePropertyChangedEvent("FromSeatId"); 
            }
        }
        
        private  string toseatid;
        public string ToSeatId
        {
            get { return toseatid; }
            set 
            { 
                toseatid = value; 
                RaisePropertyChangedEvent("ToSeatId"); 
            }
        }
        
        private  string ordergoodsid;
        public string OrderGoodsId
        {
            get { return ordergoodsid; }
            set 
            { 
                ordergoodsid = value; 
                RaisePropertyChangedEvent("OrderGoodsId"); 
            }
        }
        
        /// <summary>
        /// StaffId defaults to 0 when unset and is an int, like the StaffId of the other request
        /// types, while the seat and goods ids are strings.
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
