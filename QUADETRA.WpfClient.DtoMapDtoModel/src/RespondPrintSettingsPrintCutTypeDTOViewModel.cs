/*
 * Holds seven cut-type labels as strings: full order, category, goods, number and three full-order
 * combinations. Each setter stores the value and calls RaisePropertyChangedEvent with the
 * property's name. RespondPrintSettingsDTOViewModel does not hold this type; its PrintCutType
 * collection uses SettingsCommDTOViewModel.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondPrintSettingsPrintCutTypeDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Every label field is null until assigned; the constructor sets only ViewTag.
        /// </summary>
        private string fullorder;
        private string cate;
        private string goods;
        private string number;
        /// <summary>
        /// The combined fields are stored separately. None is built from FullOrder and the matching
        /// single field, so each must be set on its own.
        /// </summary>
        private string fullorderandnumber;
        private string fullorderandgoods;
        private string fullorderandcate;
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

        public RespondPrintSettingsPrintCutTypeDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string FullOrder
        {
            get
            {
                return fullorder;
            }
            set
            {
                fullorder = value;
                RaisePropertyChangedEvent("FullOrder");
            }
        }

        public string Cate
        {
            get
            {
                return cate;
            }
            set
            {
                cate = value;
                RaisePropertyChangedEvent("Cate");
            }
        }

        public string Goods
        {
            get
            {
                return goods;
            }
            set
            {
                goods = value;
                // Shares the property name "Goods" with RespondPrintSettingsDTOViewModel.Goods,
                // but here it is a string, not a list.
                RaisePropertyChangedEvent("Goods");
            }
        }

        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
                RaisePropertyChangedEvent("Number");
            }
        }

        public string FullOrderAndNumber
        {
            get
            {
                return fullorderandnumber;
            }
            set
            {
                fullorderandnumber = value;
                RaisePropertyChangedEvent("FullOrderAndNumber");
            }
        }

        public string FullOrderAndGoods
        {
            get
            {
                return fullorderandgoods;
            }
            set
            {
                fullorderandgoods = value;
                RaisePropertyChangedEvent("FullOrderAndGoods");
            }
        }

        public string FullOrderAndCate
        {
            get
            {
                return fullorderandcate;
            }
            set
            {
                fullorderandcate = value;
                // The last combination label; like the others it is announced even when the new
                // value equals the old one.
                RaisePropertyChangedEvent("FullOrderAndCate");
            }
        }
    }
}
