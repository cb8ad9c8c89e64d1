/*
 * Holds one page of refund orders: a PagingDTOViewModel and an observable list of
 * RespondRefundOrderItemDTOViewModel rows. Both are created in the constructor, so neither starts
 * null.
 */
using System.Collections.ObjectModel;
namespace DtoMapDtoModel
{
    /// <summary>
    /// 退款数据
    /// </summary>
    public class RespondRefundOrderDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RespondRefundOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            paging = new PagingDTOViewModel();
            // Items added to the existing collection raise CollectionChanged only. Assigning a new
            // collection through OrderItems calls RaisePropertyChangedEvent with "OrderItems"
            // instead.
            orderitems = new ObservableCollection<RespondRefundOrderItemDTOViewModel>();
        }

        /// <summary>
        /// 分页信息
        /// </summary>
        private PagingDTOViewModel paging;
        public PagingDTOViewModel Paging
        {
            // Replacing Paging notifies under "Paging"; changes inside the paging object notify
            // only on that object.
            set { paging = value; RaisePropertyChangedEvent("Paging"); }
            get { return paging; }
        }
        /// <summary>
        /// 订单退款列表
        /// </summary>
        private ObservableCollection<RespondRefundOrderItemDTOViewModel> orderitems;
        public ObservableCollection<RespondRefundOrderItemDTOViewModel> OrderItems
        {
            set { orderitems = value; RaisePropertyChangedEvent("OrderItems"); }
            get { return orderitems; }
        }
       
    }
}
