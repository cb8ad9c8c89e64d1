/*
 * Holds two goods-type labels, Cate and Goods, as strings. Each setter stores the value and calls
 * RaisePropertyChangedEvent with the property name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondPrintSettingsPrintGoodsTypeDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Both fields start null; nothing here requires either to be set, and the two are not
        /// linked.
        /// </summary>
        private string cate;
        private string goods;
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

        public RespondPrintSettingsPrintGoodsTypeDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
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
                // The name string must match the property exactly, since the compiler does not
                // check it.
                RaisePropertyChangedEvent("Goods");
            }
        }
    }
}
