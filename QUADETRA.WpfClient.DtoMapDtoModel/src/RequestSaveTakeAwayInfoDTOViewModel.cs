/*
 * Collects takeaway details to be saved: address, contact name and phone, a mark, a time, an order
 * id and two decimal prices. Each setter stores the value and raises a change notification
 * carrying the property name, with no check against the previous value. The constructor only sets
 * ViewTag, leaving the strings null and both prices at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestSaveTakeAwayInfoDTOViewModel : NotifyObject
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
        public RequestSaveTakeAwayInfoDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string address;
        public string Address
        {
            get { return address; }
            set 
            { 
                address = value; 
                RaisePropertyChangedEvent("Address"); 
            }
        }
        
        private  string contactname;
        public string ContactName
        {
            get { return contactname; }
            set 
            { 
                contactname = value; 
                RaisePropertyChangedEvent("ContactName"); 
            }
        }
        
        /// <summary>
        /// ContactPhone is a plain string, so leading zeros and separators are kept exactly as
        /// given.
        /// </summary>
        private  string contactphone;
        public string ContactPhone
        {
            get { return contactphone; }
            set 
            { 
                contactphone = value; 
                RaisePropertyChangedEvent("ContactPhone"); 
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
        
        /// <summary>
        /// OnTime is a string with no date handling, so its format depends entirely on what is
        /// assigned.
        /// </summary>
        private  string ontime;
        public string OnTime
        {
            get { return ontime; }
            set 
            { 
                ontime = value; 
                RaisePropertyChangedEvent("OnTime"); 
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
        /// Unlike the string prices in the discount types, TakeawayPrice and DeliverPrice are
        /// decimals, so they hold exact base-10 amounts; 0.1 plus 0.2 is exactly 0.3 here, which
        /// would not hold for double.
        /// </summary>
        private  decimal takeawayprice;
        public decimal TakeawayPrice
        {
            get { return takeawayprice; }
            set 
            { 
                takeawayprice = value; 
                RaisePropertyChangedEvent("TakeawayPrice"); 
            }
        }
        
        private  decimal deliverprice;
        public decimal DeliverPrice
        {
            get { return deliverprice; }
            set 
            { 
                deliverprice = value; 
                RaisePropertyChangedEvent("DeliverPrice"); 
            }
        }
    }
}
