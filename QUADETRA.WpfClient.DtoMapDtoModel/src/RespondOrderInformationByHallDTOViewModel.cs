/*
 * Holds a hall order response: one HallCOrderInfoDTOViewModel, two ObservableCollections of
 * HallCOrderGoodsDTOViewModel and five bool switches. The constructor creates the order info and
 * both collections, so they are non-null on a new instance, while Model1 to Model4 and ShowPopup
 * start false. Each setter stores its value and then raises the inherited change event with the
 * property name, without comparing old and new values.
 */
namespace DtoMapDtoModel
{
    public class RespondOrderInformationByHallDTOViewModel : NotifyObject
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

        public RespondOrderInformationByHallDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            corderinfo = new HallCOrderInfoDTOViewModel();
            cordergoods = new System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel>();
            // COrderGoods and COrderGoodsAudit are two separate collections; an item added to one
            // is not copied into the other.
            cordergoodsaudit = new System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel>();
        }

        private HallCOrderInfoDTOViewModel corderinfo;

        private System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel> cordergoods;

        private System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel> cordergoodsaudit;

        /// <summary>
        /// The four Model flags are independent. Setting one true does not clear the others, so
        /// several can be true at once.
        /// </summary>
        private bool model1;

        private bool model2;

        private bool model3;

        private bool model4;

        /// <summary>
        /// ShowPopup is a plain flag that nothing in this class sets, so it changes only when a
        /// caller assigns it.
        /// </summary>
        private bool showpopup;

        public HallCOrderInfoDTOViewModel COrderInfo
        {
            get { return corderinfo; }
            set
            {
                corderinfo = value;
                RaisePropertyChangedEvent("COrderInfo"); 
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel> COrderGoods
        {
            get { return cordergoods; }
            set
            {
                cordergoods = value; 
                RaisePropertyChangedEvent("COrderGoods");
            }
        }

        /// <summary>
        /// Replacing COrderGoodsAudit raises this event, while changes inside the collection raise
        /// only the collection's or the items' own events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HallCOrderGoodsDTOViewModel> COrderGoodsAudit
        { 
            get { return cordergoodsaudit; }
            set
            {
                cordergoodsaudit = value;
                RaisePropertyChangedEvent("COrderGoodsAudit"); 
            }
        }

        public bool Model1
        {
            get { return model1; }
            set
            {
                model1 = value; 
                RaisePropertyChangedEvent("Model1");
            }
        }

        public bool Model2
        {
            get { return model2; }
            set
            {
                model2 = value;
                RaisePropertyChangedEvent("Model2"); 
            }
        }

        public bool Model3
        {
            get { return model3; }
            set
            {
                model3 = value;
                RaisePropertyChangedEvent("Model3"); 
            }
        }

        public bool Model4
        {
            get { return model4; }
            set
            {
                model4 = value;
                RaisePropertyChangedEvent("Model4"); 
            }
        }

        public bool ShowPopup
        {
            get { return showpopup; }
            set
            {
                showpopup = value; 
                RaisePropertyChangedEvent("ShowPopup");
            }
        }
    }
}
