/*
 * Builds a four-level object tree for a hand-over statistics view. The top object carries the
 * cashier name, start and end times and dates, and a duration as strings, and Body leads through
 * Survey to Items, which holds nineteen figures. Each constructor creates its child, so a single
 * new RespondHandOverTodayStatisticsInitDTOViewModel already yields a complete tree in which a
 * path such as Body.Survey.Items.Cash reaches an object with no null along the way. Every setter
 * stores the value and then calls RaisePropertyChangedEvent with the property name, and replacing
 * a level swaps its whole subtree at once.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// Top of the tree: its six string fields start as null, and only Body is created up front.
    /// </summary>
    public class RespondHandOverTodayStatisticsInitDTOViewModel : NotifyObject
    {
        private object viewtag;
        private string cashiername;
        private string starttime;
        private string endtime;
        private string startdate;
        private string enddate;
        private string duration;
        private RespondHandOverTodayStatisticsInitBodyDTOViewModel body;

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

        public RespondHandOverTodayStatisticsInitDTOViewModel()
        {
            // ViewTag is set through its property, which makes one RaisePropertyChangedEvent call;
            // Body is written to its field directly, so creating it makes none.
            ViewTag = new DynamicViewModel();
            // Creating Body here runs Body's constructor, which creates Survey, which in turn
            // creates Items and its nineteen children, so this single line allocates the whole
            // tree.
            body = new RespondHandOverTodayStatisticsInitBodyDTOViewModel();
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
        /// <summary>
        /// StartTime, EndTime, StartDate and EndDate are independent strings; nothing here combines
        /// a date with a time or checks that the end follows the start.
        /// </summary>
        public string StartTime
        {
            get
            {
                return starttime;
            }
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
        public string StartDate
        {
            get
            {
                return startdate;
            }
            set
            {
                startdate = value;
                RaisePropertyChangedEvent("StartDate");
            }
        }
        public string EndDate
        {
            get
            {
                return enddate;
            }
            set
            {
                enddate = value;
                RaisePropertyChangedEvent("EndDate");
            }
        }
        public string Duration
        {
            get
            {
                return duration;
            }
            // Duration is stored as given and is not derived from the start and end values, so a
            // caller that changes either end must also set Duration to keep them consistent.
            set
            {
                duration = value;
                RaisePropertyChangedEvent("Duration");
            }
        }
        public RespondHandOverTodayStatisticsInitBodyDTOViewModel Body
        {
            get
            {
                return body;
            }
            // Replacing Body swaps in a new subtree; references taken earlier to the old Survey or
            // Items keep pointing at the old objects, and a null here breaks every path below
            // Body.
            set
            {
                body = value;
                RaisePropertyChangedEvent("Body");
            }
        }
    }

    /// <summary>
    /// Middle link of the tree that holds nothing but ViewTag and Survey, so it adds one step to
    /// every path from the top object down to the figures.
    /// </summary>
    public class RespondHandOverTodayStatisticsInitBodyDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondHandOverTodayStatisticsInitSurveyDTOViewModel survey;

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

        /// <summary>
        /// ViewTag goes through the setter here too, so each of the four levels makes one
        /// RaisePropertyChangedEvent call for its own ViewTag while the tree is built.
        /// </summary>
        public RespondHandOverTodayStatisticsInitBodyDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Creating Survey here in turn builds Items, so a new Body has all its lower levels
            // unless a setter later assigns null.
            survey = new RespondHandOverTodayStatisticsInitSurveyDTOViewModel();
        }

        public RespondHandOverTodayStatisticsInitSurveyDTOViewModel Survey
        {
            get
            {
                return survey;
            }
            set
            {
                survey = value;
                RaisePropertyChangedEvent("Survey");
            }
        }
    }

    /// <summary>
    /// Pairs a Name string with the Items object; despite its name, Items holds one
    /// RespondHandOverTodayStatisticsInitBodyItemDTOViewModel, not a collection, so there is
    /// exactly one set of figures per survey.
    /// </summary>
    public class RespondHandOverTodayStatisticsInitSurveyDTOViewModel : NotifyObject
    {
        private object viewtag;
        private string name;
        private RespondHandOverTodayStatisticsInitBodyItemDTOViewModel items;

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

        public RespondHandOverTodayStatisticsInitSurveyDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            // Items is built here so that a path such as Items.Total resolves on a fresh survey,
            // while Name is left null.
            items = new RespondHandOverTodayStatisticsInitBodyItemDTOViewModel();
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
        public RespondHandOverTodayStatisticsInitBodyItemDTOViewModel Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
                RaisePropertyChangedEvent("Items");
            }
        }
    }

    /// <summary>
    /// Holds nineteen figures for one hand-over: eighteen RespondHandOverElementDTOViewModel values
    /// and one RespondCustomElementDTOViewModel in Custom. No figure is computed from another here,
    /// so Total is not the sum of Cash, Bank, Card and Online or of any other fields; whoever fills
    /// the object supplies each one.
    /// </summary>
    public class RespondHandOverTodayStatisticsInitBodyItemDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondHandOverElementDTOViewModel balance;
        private RespondHandOverElementDTOViewModel total;
        private RespondHandOverElementDTOViewModel invoice;
        private RespondHandOverElementDTOViewModel upcash;
        private RespondHandOverElementDTOViewModel downcash;
        private RespondHandOverElementDTOViewModel cash;
        private RespondHandOverElementDTOViewModel bank;
        private RespondHandOverElementDTOViewModel card;
        private RespondHandOverElementDTOViewModel online;
        private RespondCustomElementDTOViewModel custom;
        private RespondHandOverElementDTOViewModel frontbusinessrealprice;
        private RespondHandOverElementDTOViewModel memberrechargereal;
        private RespondHandOverElementDTOViewModel deposittotal;
        private RespondHandOverElementDTOViewModel depositunsubscribetotal;
        private RespondHandOverElementDTOViewModel debttotal;
        private RespondHandOverElementDTOViewModel refundtotal;
        private RespondHandOverElementDTOViewModel nonoperatingincometotal;
        private RespondHandOverElementDTOViewModel nonoperatingexpend;
        private RespondHandOverElementDTOViewModel nodonetotalprice;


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

        public RespondHandOverTodayStatisticsInitBodyItemDTOViewModel()
        {
            // Every child is created in the constructor as a distinct instance, so editing one
            // figure never changes another through a shared reference.
            ViewTag = new DynamicViewModel();
            balance = new RespondHandOverElementDTOViewModel();
            total = new RespondHandOverElementDTOViewModel();
            invoice = new RespondHandOverElementDTOViewModel();
            upcash = new RespondHandOverElementDTOViewModel();
            downcash = new RespondHandOverElementDTOViewModel();
            cash = new RespondHandOverElementDTOViewModel();
            bank = new RespondHandOverElementDTOViewModel();
            card = new RespondHandOverElementDTOViewModel();
            online = new RespondHandOverElementDTOViewModel();
            // Custom is the one child of a different type, so code that loops over these figures
            // as RespondHandOverElementDTOViewModel must handle it separately.
            custom = new RespondCustomElementDTOViewModel();
            frontbusinessrealprice = new RespondHandOverElementDTOViewModel();
            memberrechargereal = new RespondHandOverElementDTOViewModel();
            deposittotal = new RespondHandOverElementDTOViewModel();
            depositunsubscribetotal = new RespondHandOverElementDTOViewModel();
            debttotal = new RespondHandOverElementDTOViewModel();
            refundtotal = new RespondHandOverElementDTOViewModel();
            nonoperatingincometotal = new RespondHandOverElementDTOViewModel();
            nonoperatingexpend = new RespondHandOverElementDTOViewModel();
            nodonetotalprice = new RespondHandOverElementDTOViewModel();
        }
        public RespondHandOverElementDTOViewModel Balance
        {
            get
            {
                return balance;
            }
            // Each setter in this class accepts null and then calls RaisePropertyChangedEvent with
            // the property name; a null child breaks any nested read made through that property.
            set
            {
                balance = value;
                RaisePropertyChangedEvent("Balance");
            }
        }
        public RespondHandOverElementDTOViewModel Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
                RaisePropertyChangedEvent("Total");
            }
        }
        public RespondHandOverElementDTOViewModel Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                invoice = value;
                RaisePropertyChangedEvent("Invoice");
            }
        }
        /// <summary>
        /// UpCash and DownCash here are element view models, not the string-valued up-cash and
        /// down-cash classes used for hand-over logs; the two sets share no types.
        /// </summary>
        public RespondHandOverElementDTOViewModel UpCash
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
        public RespondHandOverElementDTOViewModel DownCash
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
        public RespondHandOverElementDTOViewModel Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                RaisePropertyChangedEvent("Cash");
            }
        }
        public RespondHandOverElementDTOViewModel Bank
        {
            get
            {
                return bank;
            }
            set
            {
                bank = value;
                RaisePropertyChangedEvent("Bank");
            }
        }
        public RespondHandOverElementDTOViewModel Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                RaisePropertyChangedEvent("Card");
            }
        }
        public RespondHandOverElementDTOViewModel Online
        {
            get
            {
                return online;
            }
            set
            {
                online = value;
                RaisePropertyChangedEvent("Online");
            }
        }
        public RespondCustomElementDTOViewModel Custom
        {
            get
            {
                return custom;
            }
            set
            {
                custom = value;
                RaisePropertyChangedEvent("Custom");
            }
        }
        /// <summary>
        /// FrontBusinessRealPrice, MemberRechargeReal and the Total-suffixed properties below are
        /// kept separate from Cash, Bank, Card and Online above, and nothing here checks that the
        /// two groups agree.
        /// </summary>
        public RespondHandOverElementDTOViewModel FrontBusinessRealPrice
        {
            get
            {
                return frontbusinessrealprice;
            }
            set
            {
                frontbusinessrealprice = value;
                RaisePropertyChangedEvent("FrontBusinessRealPrice");
            }
        }
        public RespondHandOverElementDTOViewModel MemberRechargeReal
        {
            get
            {
                return memberrechargereal;
            }
            set
            {
                memberrechargereal = value;
                RaisePropertyChangedEvent("MemberRechargeReal");
            }
        }
        public RespondHandOverElementDTOViewModel DepositTotal
        {
            get
            {
                return deposittotal;
            }
            set
            {
                deposittotal = value;
                RaisePropertyChangedEvent("DepositTotal");
            }
        }
        /// <summary>
        /// DepositUnsubscribeTotal sits beside DepositTotal as its own figure, and neither is
        /// subtracted from the other in this class.
        /// </summary>
        public RespondHandOverElementDTOViewModel DepositUnsubscribeTotal
        {
            get
            {
                return depositunsubscribetotal;
            }
            set
            {
                depositunsubscribetotal = value;
                RaisePropertyChangedEvent("DepositUnsubscribeTotal");
            }
        }
        public RespondHandOverElementDTOViewModel DebtTotal
        {
            get
            {
                return debttotal;
            }
            set
            {
                debttotal = value;
                RaisePropertyChangedEvent("DebtTotal");
            }
        }
        public RespondHandOverElementDTOViewModel RefundTotal
        {
            get
            {
                return refundtotal;
            }
            set
            {
                refundtotal = value;
                RaisePropertyChangedEvent("RefundTotal");
            }
        }
        public RespondHandOverElementDTOViewModel NonoperatingIncomeTotal
        {
            get
            {
                return nonoperatingincometotal;
            }
            set
            {
                nonoperatingincometotal = value;
                RaisePropertyChangedEvent("NonoperatingIncomeTotal");
            }
        }
        /// <summary>
        /// NonoperatingExpend has no Total suffix, unlike its neighbours, and its field and string
        /// keep that exact spelling, so a rename has to change the property, the field and the
        /// literal together.
        /// </summary>
        public RespondHandOverElementDTOViewModel NonoperatingExpend
        {
            get
            {
                return nonoperatingexpend;
            }
            set
            {
                nonoperatingexpend = value;
                RaisePropertyChangedEvent("NonoperatingExpend");
            }
        }
        public RespondHandOverElementDTOViewModel NodonetotalPrice
        {
            get
            {
                return nodonetotalprice;
            }
            set
            {
                // The literal "NodonetotalPrice" must keep this casing to match the property name,
                // since the compiler does not check the string.
                nodonetotalprice = value;
                RaisePropertyChangedEvent("NodonetotalPrice");
            }
        }
    }
}
