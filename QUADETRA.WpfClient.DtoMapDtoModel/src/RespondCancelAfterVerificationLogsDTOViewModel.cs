/*
 * Holds one page of cancel-after-verification log results: paging details plus an observable list
 * of item view models. Both are created in the constructor, so a fresh instance reads as an empty
 * page rather than null.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondCancelAfterVerificationLogsDTOViewModel : NotifyObject
    {
        public RespondCancelAfterVerificationLogsDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            this.paging = new PagingDTOViewModel();
            this.items = new ObservableCollection<RespondCancelAfterVerificationLogsItemDTOViewModel>();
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
        /// ObservableCollection reports adds and removes to bound views by itself; the Items setter
        /// fires only when the whole collection is replaced.
        /// </summary>
        private ObservableCollection<RespondCancelAfterVerificationLogsItemDTOViewModel> items;
        public ObservableCollection<RespondCancelAfterVerificationLogsItemDTOViewModel> Items
        {
            get { return this.items; }
            set { this.items = value; RaisePropertyChangedEvent("Items"); }
        }
    }
}
