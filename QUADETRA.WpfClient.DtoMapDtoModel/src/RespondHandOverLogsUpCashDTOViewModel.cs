/*
 * Pairs a Name string with an UpCashValue string for one line of a hand-over log, and ViewTag is
 * set to a new DynamicViewModel in the constructor through its property, which makes one
 * RaisePropertyChangedEvent call.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 会员充值收入
    /// </summary>
    public class RespondHandOverLogsUpCashDTOViewModel:NotifyObject
    {
        private object viewtag;
        private string name;
        private string upcashvalue;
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

        public RespondHandOverLogsUpCashDTOViewModel()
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
        public string UpCashValue
        {
            get
            {
                return upcashvalue;
            }
            set
            {
                // Like the other value strings, UpCashValue is not parsed here, and it stays null
                // until the holder assigns it.
                upcashvalue = value;
                RaisePropertyChangedEvent("UpCashValue");
            }
        }       
    }
}
