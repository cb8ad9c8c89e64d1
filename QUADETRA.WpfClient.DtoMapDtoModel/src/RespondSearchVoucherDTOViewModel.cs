/*
 * Holds a voucher's Name, Rule, StartTime and EndTime as strings, plus a
 * VoucherDiscountDTOViewModel created in the constructor. Each setter stores the value and raises
 * a change notification named after the property.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondSearchVoucherDTOViewModel : NotifyObject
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
        public RespondSearchVoucherDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
            // discount is set on the field, not the property, so no Discount event fires during
            // construction, and Discount is non-null until replaced.
            discount=new VoucherDiscountDTOViewModel();
		}
        
        private  string name;
        public string Name
        {
            get { return name; }
            set 
            { 
                name = value; 
                RaisePropertyChangedEvent("Name"); 
            }
        }
        
        private  string rule;
        public string Rule
        {
            get { return rule; }
            set 
            { 
                rule = value; 
                RaisePropertyChangedEvent("Rule"); 
            }
        }
        
        /// <summary>
        /// StartTime and EndTime are plain strings; nothing here parses them or checks that the
        /// start precedes the end.
        /// </summary>
        private  string starttime;
        public string StartTime
        {
            get { return starttime; }
            set 
            { 
                starttime = value; 
                RaisePropertyChangedEvent("StartTime"); 
            }
        }
        
        private  string endtime;
        public string EndTime
        {
            get { return endtime; }
            set 
            { 
                endtime = value; 
                RaisePropertyChangedEvent("EndTime"); 
            }
        }
        
        /// <summary>
        /// Editing members of the nested discount object raises events on that object only; this
        /// class raises Discount just when the reference changes.
        /// </summary>
        private  VoucherDiscountDTOViewModel discount;
        public VoucherDiscountDTOViewModel Discount
        {
            get { return discount; }
            set 
            { 
                discount = value; 
                RaisePropertyChangedEvent("Discount"); 
            }
        }
    }
}
