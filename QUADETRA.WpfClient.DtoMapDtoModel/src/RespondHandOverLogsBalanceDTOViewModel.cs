/*
 * Pairs a Name string with a BalanceValue string for one balance line, each setter storing the
 * value and calling RaisePropertyChangedEvent; BalanceValue stays text, so any sum or comparison
 * needs parsing by the caller.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 余额部分
    /// </summary>
    public class RespondHandOverLogsBalanceDTOViewModel:NotifyObject
    {
        private object viewtag;
        private string name;
        private string balancevalue;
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

        public RespondHandOverLogsBalanceDTOViewModel()
        {
            // Going through the ViewTag property makes one RaisePropertyChangedEvent call at
            // construction, while Name and BalanceValue start as null.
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
                RaisePropertyChangedEvent("Name");
            }
        }
        public string BalanceValue
        {
            get
            {
                return balancevalue;
            }
            set
            {
                balancevalue = value;
                RaisePropertyChangedEvent("BalanceValue");
            }
        }
    }
}
