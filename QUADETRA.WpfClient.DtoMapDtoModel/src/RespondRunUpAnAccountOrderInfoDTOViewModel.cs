/*
 * Holds the full details of one order: the header in COrderInfo, the goods lines in COrderGoods
 * and the debt record in COrderDebt. The constructor creates each part so none is null at first.
 * Each setter stores the value and calls RaisePropertyChangedEvent with the property name.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderInfoDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondRunUpAnAccountOrderInfoFromHallDTOViewModel corderinfo;
        /// <summary>
        /// An ObservableCollection, so goods lines added or removed in place report themselves
        /// without the setter.
        /// </summary>
        private ObservableCollection<RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel> cordergoods;
        private RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel corderdebt;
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

        public RespondRunUpAnAccountOrderInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // COrderInfo's own constructor in turn creates its PayInfo and DisCountInfo lists and
            // its CancelInfo object. The whole tree therefore exists after one call to this
            // constructor.
            corderinfo = new RespondRunUpAnAccountOrderInfoFromHallDTOViewModel();
            cordergoods = new ObservableCollection<RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel>();
            corderdebt = new RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel();
        }

        public RespondRunUpAnAccountOrderInfoFromHallDTOViewModel COrderInfo
        {
            get
            {
                return corderinfo;
            }
            set
            {
                corderinfo = value;
                RaisePropertyChangedEvent("COrderInfo");
            }
        }

        public ObservableCollection<RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel> COrderGoods
        {
            get
            {
                return cordergoods;
            }
            set
            {
                cordergoods = value;
                RaisePropertyChangedEvent("COrderGoods");
            }
        }

        public RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel COrderDebt
        {
            get
            {
                return corderdebt;
            }
            set
            {
                corderdebt = value;
                // Replacing COrderDebt fires this event; the old debt object is no longer
                // referenced here.
                RaisePropertyChangedEvent("COrderDebt");
            }
        }
    }
}
