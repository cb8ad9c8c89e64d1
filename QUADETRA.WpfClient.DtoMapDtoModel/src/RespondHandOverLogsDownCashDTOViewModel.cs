/*
 * Pairs a Name string with a DownCashValue string, the same shape as the balance and up-cash
 * classes, and each setter stores the value and then calls RaisePropertyChangedEvent with the
 * property name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 退款支出
    /// </summary>
    public class RespondHandOverLogsDownCashDTOViewModel:NotifyObject
    {
        private object viewtag;
        private string name;
        private string downcashvalue;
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

        public RespondHandOverLogsDownCashDTOViewModel()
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
                RaisePropertyChangedEvent("Name");
            }
        }
        public string DownCashValue
        {
            get
            {
                return downcashvalue;
            }
            set
            {
                // The value is kept as text with no sign or format check, so a negative or
                // non-numeric string is stored unchanged.
                downcashvalue = value;
                RaisePropertyChangedEvent("DownCashValue");
            }
        }
    }
}
