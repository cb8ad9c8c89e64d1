/*
 * Wraps one OrderSeatInfoDTOViewModel, created in the constructor, so OrderSeatInfoDTO is non-null
 * unless a caller assigns null. Its setter raises a change notification only when the reference is
 * replaced.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondSeatInfoDTOViewModel : NotifyObject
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
        public RespondSeatInfoDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
            // Assigned to the field directly, so unlike ViewTag no event is raised for it at
            // construction.
            orderseatinfodto=new OrderSeatInfoDTOViewModel();
		}
        
        private  OrderSeatInfoDTOViewModel orderseatinfodto;
        public OrderSeatInfoDTOViewModel OrderSeatInfoDTO
        {
            get { return orderseatinfodto; }
            set 
            { 
                orderseatinfodto = value; 
                RaisePropertyChangedEvent("OrderSeatInfoDTO"); 
            }
        }
    }
}
