/*
 * Holds a seat id with Page and Limit strings for a paged query, each setter raising a change
 * notification under its property name.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RequestHurryDishesGoodDTOViewModel : NotifyObject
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
        public RequestHurryDishesGoodDTOViewModel()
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
        
        /// <summary>
        /// Page and Limit are both strings with no defaults, so both stay null until assigned; the
        /// class does not check that they hold numbers or that Limit is positive.
        /// </summary>
        private  string page;
        public string Page
        {
            get { return page; }
            set 
            { 
                page = value; 
                RaisePropertyChangedEvent("Page"); 
            }
        }
        
        private  string limit;
        public string Limit
        {
            get { return limit; }
            set 
            { 
                limit = value; 
                RaisePropertyChangedEvent("Limit"); 
            }
        }
    }
}
