/*
 * Groups a collection of ArrayDataDTOViewModel entries with a seat description and paging data.
 * Each is exposed through a property that raises a change notification when replaced.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondHurryDishesGoodDTOViewModel : NotifyObject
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
        /// <summary>
        /// The constructor writes arraydata, seat and paging straight to their fields, so unlike
        /// ViewTag no change event is raised for them; all three are still non-null once
        /// construction ends.
        /// </summary>
        public RespondHurryDishesGoodDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
            arraydata=new ObservableCollection<ArrayDataDTOViewModel>();
            seat=new DishesSeatDTOViewModel();
            paging=new PagingDTOViewModel();
		}
        
        /// <summary>
        /// ObservableCollection reports item adds and removals on its own, while the ArrayData
        /// setter raises only when the whole collection is swapped; assigning null leaves readers
        /// with no collection.
        /// </summary>
        private  ObservableCollection<ArrayDataDTOViewModel> arraydata;
        public ObservableCollection<ArrayDataDTOViewModel> ArrayData
        {
            get { return arraydata; }
            set 
            { 
                arraydata = value; 
                RaisePropertyChangedEvent("ArrayData"); 
            }
        }
        
        private  DishesSeatDTOViewModel seat;
        public DishesSeatDTOViewModel Seat
        {
            get { return seat; }
            set 
            { 
                seat = value; 
                RaisePropertyChangedEvent("Seat"); 
            }
        }
        
        private  PagingDTOViewModel paging;
        public PagingDTOViewModel Paging
        {
            get { return paging; }
            set 
            { 
                paging = value; 
                RaisePropertyChangedEvent("Paging"); 
            }
        }
    }
}
