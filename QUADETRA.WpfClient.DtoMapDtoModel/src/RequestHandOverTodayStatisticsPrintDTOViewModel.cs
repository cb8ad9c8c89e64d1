/*
 * Carries the values for a hand-over statistics print request: six int properties, two bool
 * properties and a ViewTag. Each setter stores the value and then calls RaisePropertyChangedEvent
 * with the property name. Nothing is validated or derived, so negative ints or any mix of flags
 * are kept exactly as given.
 */
namespace DtoMapDtoModel
{
    public class RequestHandOverTodayStatisticsPrintDTOViewModel : NotifyObject
    {
        private object viewtag;
        private int confluence;
        private int frontbusiness;
        private int memberrecharge;
        private int deposit;
        private int debt;
        private bool refund;
        private int nonoperating;
        private bool wrap;
        public RequestHandOverTodayStatisticsPrintDTOViewModel()
        {
            // Set through the property, so the constructor makes one RaisePropertyChangedEvent
            // call; every other field keeps its default, 0 for the ints and false for the bools,
            // until assigned.
            ViewTag = new DynamicViewModel();
        }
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
        public int Confluence
        {
            get
            {
                return confluence;
            }
            // The literal passed to RaisePropertyChangedEvent repeats the property name and the
            // compiler does not check it, so renaming a property means editing the string too; the
            // same holds for every setter below.
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }

        public int FrontBusiness
        {
            get
            {
                return frontbusiness;
            }
            set
            {
                frontbusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }

        public int MemberRecharge
        {
            get
            {
                return memberrecharge;
            }
            set
            {
                memberrecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }

        public int Deposit
        {
            get
            {
                return deposit;
            }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }

        public int Debt
        {
            get
            {
                return debt;
            }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }

        public bool Refund
        {
            get
            {
                return refund;
            }
            // Refund is a bool, unlike Confluence, FrontBusiness, MemberRecharge, Deposit and Debt
            // beside it, so code that walks these properties as numbers has to treat it
            // separately.
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }

        public int Nonoperating
        {
            get
            {
                return nonoperating;
            }
            set
            {
                nonoperating = value;
                RaisePropertyChangedEvent("Nonoperating");
            }
        }

        public bool Wrap
        {
            get
            {
                return wrap;
            }
            set
            {
                wrap = value;
                RaisePropertyChangedEvent("Wrap");
            }
        }
    }
}
