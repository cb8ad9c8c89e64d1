/*
 * Bundles a goods payload string with seat id, order id, login type and staff id for a submit
 * request. Every setter stores its value and then raises a change notification, and the
 * constructor sets only ViewTag.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestOnHurryDishesSubmitDTOViewModel : NotifyObject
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
        public RequestOnHurryDishesSubmitDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// COrderGoodsJson holds its payload as one string; nothing here serializes or validates
        /// it, so whatever text is assigned is kept unchanged.
        /// </summary>
        private  string cordergoodsjson;
        public string COrderGoodsJson
        {
            get { return cordergoodsjson; }
            set 
            { 
                cordergoodsjson = value; 
                RaisePropertyChangedEvent("COrderGoodsJson"); 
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
        
        private  string logintype;
        public string LoginType
        {
            get { return logintype; }
            set 
            { 
                logintype = value; 
                RaisePropertyChangedEvent("LoginType"); 
            }
        }
        
        /// <summary>
        /// StaffId is the only non-string value here and is 0 when never set, while the string
        /// members default to null; like every setter here it raises even when the value is
        /// unchanged.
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
