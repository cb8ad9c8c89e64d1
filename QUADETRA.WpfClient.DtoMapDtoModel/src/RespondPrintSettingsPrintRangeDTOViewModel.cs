/*
 * Holds two print-range labels, CSeatOrder and CTakeaway, as strings. Each setter stores the value
 * and calls RaisePropertyChangedEvent with the property name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondPrintSettingsPrintRangeDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// Both start null. RespondPrintSettingsDTOViewModel.PrintRange holds
        /// SettingsCommDTOViewModel items, not this type.
        /// </summary>
        private string cseatorder;
        private string ctakeaway;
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

        public RespondPrintSettingsPrintRangeDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string CSeatOrder
        {
            get
            {
                return cseatorder;
            }
            set
            {
                cseatorder = value;
                RaisePropertyChangedEvent("CSeatOrder");
            }
        }

        public string CTakeaway
        {
            get
            {
                return ctakeaway;
            }
            set
            {
                ctakeaway = value;
                // The raised name is "CTakeaway" with a lower-case a, unlike SelectTakeAway in the
                // print-settings view model.
                RaisePropertyChangedEvent("CTakeaway");
            }
        }
    }
}
