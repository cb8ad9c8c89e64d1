/*
 * Holds a goods category name for display; setting Name stores it and calls
 * RaisePropertyChangedEvent("Name"). RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel creates
 * one as its CGoodsCategory.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Null until assigned; the constructor sets only ViewTag.
        /// </summary>
        private string name;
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

        public RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                // Raised even when the name is unchanged, since the setter does no comparison.
                RaisePropertyChangedEvent("Name");
            }
        }
    }
}
