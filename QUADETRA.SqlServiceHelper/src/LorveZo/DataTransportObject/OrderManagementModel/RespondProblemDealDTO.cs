/*
 * A bindable page of problem payment records. DataField maps the "paging" and "list" keys onto
 * Paging and DealItems. Replacing DealItems raises a change notification, but setting Paging, an
 * auto-property, raises none.
 */
using DtoMapDtoModel;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.Tool.Common;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RespondProblemDealDTO : NotifyObject
    {
        [DataField("paging")]
        public PagingDTO Paging { get; set; }

        private ObservableCollection<RespondProblemDealItem> _dealItems;
        [DataField("list")]
        public ObservableCollection<RespondProblemDealItem> DealItems
        {
            get { return _dealItems; }
            set 
            { 
                _dealItems = value;
                RaisePropertyChangedEvent("DealItems");
            }
        }
    }
}
