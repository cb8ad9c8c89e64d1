/*
 * Holds price and discount figures and a voucher text, all as strings. Each setter writes its
 * field and then raises a change notification with a matching name literal, and assigning the same
 * value again still raises. Its members match MemberDiscountDTOViewModel name for name, yet the
 * two are distinct types, so converting between them means copying each member.
 * RespondSearchVoucherDTOViewModel creates one in its constructor for its Discount member.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class VoucherDiscountDTOViewModel : NotifyObject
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
        public VoucherDiscountDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// All prices are strings; nothing here parses, rounds or checks them, so an unset price is
        /// null rather than zero and arithmetic needs a conversion first.
        /// </summary>
        private  string finalprice;
        public string FinalPrice
        {
            get { return finalprice; }
            set 
            { 
                finalprice = value; 
                RaisePropertyChangedEvent("FinalPrice"); 
            }
        }
        
        private  string changeprice;
        public string ChangePrice
        {
            get { return changeprice; }
            set 
            { 
                changeprice = value; 
                RaisePropertyChangedEvent("ChangePrice"); 
            }
        }
        
        private  string roundprice;
        public string RoundPrice
        {
            get { return roundprice; }
            set 
            { 
                roundprice = value; 
                RaisePropertyChangedEvent("RoundPrice"); 
            }
        }
        
        private  string memberdiscount;
        public string MemberDiscount
        {
            get { return memberdiscount; }
            set 
            { 
                memberdiscount = value; 
                RaisePropertyChangedEvent("MemberDiscount"); 
            }
        }
        
        private  string voucherdiscount;
        public string VoucherDiscount
        {
            get { return voucherdiscount; }
            set 
            { 
                voucherdiscount = value; 
                RaisePropertyChangedEvent("VoucherDiscount"); 
            }
        }
        
        /// <summary>
        /// PrivilegePrice, TotalPrice and RealPrice are stored independently; the class never
        /// derives one from the others, so they can disagree if assigned inconsistently.
        /// </summary>
        private  string privilegeprice;
        public string PrivilegePrice
        {
            get { return privilegeprice; }
            set 
            { 
                privilegeprice = value; 
                RaisePropertyChangedEvent("PrivilegePrice"); 
            }
        }
        
        private  string totalprice;
        public string TotalPrice
        {
            get { return totalprice; }
            set 
            { 
                totalprice = value; 
                RaisePropertyChangedEvent("TotalPrice"); 
            }
        }
        
        private  string realprice;
        public string RealPrice
        {
            get { return realprice; }
            set 
            { 
                realprice = value; 
                RaisePropertyChangedEvent("RealPrice"); 
            }
        }
        
        /// <summary>
        /// VoucherText is kept as given with no formatting, and it is raised under the literal
        /// VoucherText, which must stay equal to the property name.
        /// </summary>
        private  string vouchertext;
        public string VoucherText
        {
            get { return vouchertext; }
            set 
            { 
                vouchertext = value; 
                RaisePropertyChangedEvent("VoucherText"); 
            }
        }
    }
}
