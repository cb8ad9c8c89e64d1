/*
 * Holds one page of the order list: the rows in Arrays, the status entries in StatusList and a
 * PagingDTOViewModel. The constructor creates all three so none is null at first. Each setter
 * stores the value and calls RaisePropertyChangedEvent with the property's name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// An ObservableCollection, so rows added or removed in place report themselves. StatusList
        /// is a List and reports a change only when it is replaced through its setter.
        /// </summary>
        private ObservableCollection<RespondRunUpAnAccountOrderArrayItemDTOViewModel> arrays;
        private List<RespondRunUpAnAccountOrderStatusArrayDTOViewModel> statuslist;
        /// <summary>
        /// Paging is not linked to Arrays; nothing here keeps any count in it consistent with the
        /// rows.
        /// </summary>
        private PagingDTOViewModel paging;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondRunUpAnAccountOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            arrays = new ObservableCollection<RespondRunUpAnAccountOrderArrayItemDTOViewModel>();
            statuslist = new List<RespondRunUpAnAccountOrderStatusArrayDTOViewModel>();
            paging = new PagingDTOViewModel();
        }

        public ObservableCollection<RespondRunUpAnAccountOrderArrayItemDTOViewModel> Arrays
        {
            get
            {
                return arrays;
            }
            set
            {
                arrays = value;
                RaisePropertyChangedEvent("Arrays");
            }
        }

        public List<RespondRunUpAnAccountOrderStatusArrayDTOViewModel> StatusList
        {
            get
            {
                return statuslist;
            }
            set
            {
                statuslist = value;
                RaisePropertyChangedEvent("StatusList");
            }
        }

        public PagingDTOViewModel Paging
        {
            get
            {
                return paging;
            }
            set
            {
                paging = value;
                RaisePropertyChangedEvent("Paging");
            }
        }
    }
}
