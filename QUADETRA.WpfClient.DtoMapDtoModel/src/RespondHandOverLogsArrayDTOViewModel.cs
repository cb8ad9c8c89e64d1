/*
 * Describes one hand-over log entry: start and end times, cashier name and ID as plain strings,
 * plus three child view models for balance, down-cash and up-cash. The constructor builds all
 * three children, so code reading a nested value such as Balance.Name on a fresh instance finds an
 * object rather than null. The setters swap the whole child and then call
 * RaisePropertyChangedEvent with the property name.
 */
namespace DtoMapDtoModel
{
    public class RespondHandOverLogsArrayDTOViewModel:NotifyObject
    {
        private object viewtag;
        private string starttime;
        private string endtime;
        private string cashiername;
        private string id;
        private RespondHandOverLogsBalanceDTOViewModel balance;
        private RespondHandOverLogsDownCashDTOViewModel downcash;
        private RespondHandOverLogsUpCashDTOViewModel upcash;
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

        public RespondHandOverLogsArrayDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Children are written to the fields directly, so unlike ViewTag above they cause no
            // RaisePropertyChangedEvent call during construction.
            balance = new RespondHandOverLogsBalanceDTOViewModel();
            downcash = new RespondHandOverLogsDownCashDTOViewModel();
            upcash = new RespondHandOverLogsUpCashDTOViewModel();
        }      

        public string StartTime
        {
            get
            {
                return starttime;
            }
            // Times are strings and are not parsed or compared, so EndTime is never checked to
            // follow StartTime.
            set
            {
                starttime = value;
                RaisePropertyChangedEvent("StartTime");
            }
        }
        public string EndTime
        {
            get
            {
                return endtime;
            }
            set
            {
                endtime = value;
                RaisePropertyChangedEvent("EndTime");
            }
        }
        public string CashierName
        {
            get
            {
                return cashiername;
            }
            set
            {
                cashiername = value;
                RaisePropertyChangedEvent("CashierName");
            }
        }
        public string ID
        {
            get
            {
                return id;
            }
            // ID is a string with no uniqueness or format check here.
            set
            {
                id = value;
                RaisePropertyChangedEvent("ID");
            }
        }
        /// <summary>
        /// 余额支付
        /// </summary>
        public RespondHandOverLogsBalanceDTOViewModel Balance
        {
            get
            {
                return balance;
            }
            // Null is accepted here, after which nested reads such as Balance.BalanceValue must
            // guard against it; any other holder of the previous Balance keeps that old object.
            set
            {
                balance = value;
                RaisePropertyChangedEvent("Balance");
            }
        }
        /// <summary>
        /// 退款支出
        /// </summary>
        public RespondHandOverLogsDownCashDTOViewModel DownCash
        {
            get
            {
                return downcash;
            }
            set
            {
                downcash = value;
                RaisePropertyChangedEvent("DownCash");
            }
        }
        /// <summary>
        /// 会员充值收入
        /// </summary>
        public RespondHandOverLogsUpCashDTOViewModel UpCash
        {
            get
            {
                return upcash;
            }
            set
            {
                upcash = value;
                RaisePropertyChangedEvent("UpCash");
            }
        }
    }
}
