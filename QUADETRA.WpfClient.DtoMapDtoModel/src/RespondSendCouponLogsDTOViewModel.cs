/*
 * Holds one page of coupon-sending log results: a paging object and an observable list of log
 * items. Both are created in the constructor, so a new instance reads as an empty page.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondSendCouponLogsDTOViewModel : NotifyObject
    {
        public RespondSendCouponLogsDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            this.paging = new PagingDTOViewModel();
            this.items = new ObservableCollection<RespondSendCouponLogsItemDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private PagingDTOViewModel paging;
        public PagingDTOViewModel Paging
        {
            get { return this.paging; }
            set { this.paging = value; RaisePropertyChangedEvent("Paging"); }
        }
        /// <summary>
        /// Adds and removes on Items reach bound views through ObservableCollection itself; the
        /// setter fires only when the whole list is swapped.
        /// </summary>
        private ObservableCollection<RespondSendCouponLogsItemDTOViewModel> items;
        public ObservableCollection<RespondSendCouponLogsItemDTOViewModel> Items
        {
            get { return this.items; }
            set { this.items = value; RaisePropertyChangedEvent("Items"); }
        }
    }
}
