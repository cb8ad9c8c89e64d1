/*
 * Pairs one KcCOrderInfoDTOViewModel with an ObservableCollection of KcCGoodDTOViewModel lines.
 * The constructor creates both, so COrderInfo and COrderGoods are non-null on a new instance, and
 * each setter raises the inherited change event with its property name after storing the value.
 */
namespace DtoMapDtoModel
{
    public class RespondOrderInfomationByKcDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        public RespondOrderInfomationByKcDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            corderinfo = new KcCOrderInfoDTOViewModel();
            cordergoods = new System.Collections.ObjectModel.ObservableCollection<KcCGoodDTOViewModel>();
        }

        private KcCOrderInfoDTOViewModel corderinfo;

        private System.Collections.ObjectModel.ObservableCollection<KcCGoodDTOViewModel> cordergoods;

        public KcCOrderInfoDTOViewModel COrderInfo
        {
            get { return corderinfo; }
            set
            {
                corderinfo = value;
                RaisePropertyChangedEvent("COrderInfo"); 
            }
        }

        /// <summary>
        /// The ObservableCollection itself announces goods being added or removed; this setter's
        /// event fires only when the whole collection is replaced.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<KcCGoodDTOViewModel> COrderGoods
        {
            get { return cordergoods; }
            set
            {
                cordergoods = value; RaisePropertyChangedEvent("COrderGoods"); 
            }
        }
    }
}
