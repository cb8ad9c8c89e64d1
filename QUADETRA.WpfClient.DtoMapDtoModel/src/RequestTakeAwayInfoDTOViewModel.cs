/*
 * Carries a full takeaway record: goods, contact name and phone, time, address, mark, order id and
 * status, cancel reason, source fields, third-party identifiers and a task id. Every value is a
 * string. Each setter writes its field and then raises a change notification with a literal equal
 * to the property name, without checking whether the value changed. The constructor sets only
 * ViewTag, so all fourteen string members start as null. Compared with
 * RequestSaveTakeAwayInfoDTOViewModel, it has no price members and adds goods, status and source
 * fields.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestTakeAwayInfoDTOViewModel : NotifyObject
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
        public RequestTakeAwayInfoDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// Goods is a single string, so any structured goods data has to be encoded into text by
        /// whoever assigns it; the class does no parsing.
        /// </summary>
        private  string goods;
        public string Goods
        {
            get { return goods; }
            set 
            { 
                goods = value; 
                RaisePropertyChangedEvent("Goods"); 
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
        /// OrderStatus and CancelReason are independent strings; nothing here requires a reason to
        /// be set for any status.
        /// </summary>
        private  string orderstatus;
        public string OrderStatus
        {
            get { return orderstatus; }
            set 
            { 
                orderstatus = value; 
                RaisePropertyChangedEvent("OrderStatus"); 
            }
        }
        
        private  string cancelreason;
        public string CancelReason
        {
            get { return cancelreason; }
            set 
            { 
                cancelreason = value; 
                RaisePropertyChangedEvent("CancelReason"); 
            }
        }
        
        /// <summary>
        /// ComeFrom and From are two separate fields with separate change notifications, and
        /// setting one never updates the other.
        /// </summary>
        private  string comefrom;
        public string ComeFrom
        {
            get { return comefrom; }
            set 
            { 
                comefrom = value; 
                RaisePropertyChangedEvent("ComeFrom"); 
            }
        }
        
        /// <summary>
        /// ThirdpartId and ThirdpartSerial are separate strings; neither is derived from the other.
        /// </summary>
        private  string thirdpartid;
        public string ThirdpartId
        {
            get { return thirdpartid; }
            set 
            { 
                thirdpartid = value; 
                RaisePropertyChangedEvent("ThirdpartId"); 
            }
        }
        
        private  string thirdpartserial;
        public string ThirdpartSerial
        {
            get { return thirdpartserial; }
            set 
            { 
                thirdpartserial = value; 
                RaisePropertyChangedEvent("ThirdpartSerial"); 
            }
        }
        
        /// <summary>
        /// The backing field is named from, which C# accepts because from is only a contextual
        /// keyword inside query expressions.
        /// </summary>
        private  string from;
        public string From
        {
            get { return from; }
            set 
            { 
                from = value; 
                RaisePropertyChangedEvent("From"); 
            }
        }
        
        /// <summary>
        /// Task_id keeps its underscore in both the property name and the raised name, so the
        /// literal "Task_id" must stay in step with the property.
        /// </summary>
        private  string task_id;
        public string Task_id
        {
            get { return task_id; }
            set 
            { 
                task_id = value; 
                RaisePropertyChangedEvent("Task_id"); 
            }
        }
    }
}
