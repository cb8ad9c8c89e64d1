/*
 * Pairs a RetDTOViewModel with a MemberDiscountDTOViewModel. Both are created in the constructor,
 * so neither is null until a setter replaces it.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondSearchMemberDTOViewModel : NotifyObject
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
        public RespondSearchMemberDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
            // These two are assigned to fields directly, so no event fires for them during
            // construction.
            ret=new RetDTOViewModel();
            discount=new MemberDiscountDTOViewModel();
		}
        
        private  RetDTOViewModel ret;
        public RetDTOViewModel Ret
        {
            get { return ret; }
            set 
            { 
                ret = value; 
                RaisePropertyChangedEvent("Ret"); 
            }
        }
        
        /// <summary>
        /// Changes made inside the nested objects raise their own notifications; this class raises
        /// Ret or Discount only when the reference itself is replaced.
        /// </summary>
        private  MemberDiscountDTOViewModel discount;
        public MemberDiscountDTOViewModel Discount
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
