/*
 * Groups hand-over entries into nine ObservableCollection lists of
 * RespondHandOverElementDTOViewModel, one per category such as confluence, deposit, debt, refund
 * and non-operating income and expense, plus a ViewTag. The constructor creates every list empty,
 * so a view can enumerate or add to any category straight away without a null check. A category
 * changes in one of two ways: by mutating the current list, which reports through the collection's
 * own events, or by assigning a new list through the setter, which calls RaisePropertyChangedEvent
 * with the category name.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondHandOverTodayStatisticsInfoForUIDTOViewModel : NotifyObject
    {
        private object viewtag;
        private ObservableCollection<RespondHandOverElementDTOViewModel> confluence;
        private ObservableCollection<RespondHandOverElementDTOViewModel> frontbusiness;
        private ObservableCollection<RespondHandOverElementDTOViewModel> memberrecharge;
        private ObservableCollection<RespondHandOverElementDTOViewModel> deposit;
        private ObservableCollection<RespondHandOverElementDTOViewModel> depositunsubscribe;
        private ObservableCollection<RespondHandOverElementDTOViewModel> debt;
        private ObservableCollection<RespondHandOverElementDTOViewModel> refund;
        private ObservableCollection<RespondHandOverElementDTOViewModel> nonoperatingincome;
        private ObservableCollection<RespondHandOverElementDTOViewModel> nonoperatingexpend;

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

        public RespondHandOverTodayStatisticsInfoForUIDTOViewModel()
        {
            // ViewTag goes through its setter and so makes a RaisePropertyChangedEvent call; the
            // nine lists below are written to their fields and make none.
            ViewTag = new DynamicViewModel();
            confluence = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            frontbusiness = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            memberrecharge = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            deposit = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            depositunsubscribe = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            debt = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            refund = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            nonoperatingincome = new ObservableCollection<RespondHandOverElementDTOViewModel>();
            // Each field gets its own list, because sharing one instance between two categories
            // would make an item added to one show up in both.
            nonoperatingexpend = new ObservableCollection<RespondHandOverElementDTOViewModel>();
        }

        public ObservableCollection<RespondHandOverElementDTOViewModel> Confluence
        {
            get
            {
                return confluence;
            }
            // Null is accepted and replaces the empty default, after which a foreach over
            // Confluence throws; anyone holding the previous list keeps it, detached from this
            // object.
            set
            {
                confluence = value;
                RaisePropertyChangedEvent("Confluence");
            }
        }
        public ObservableCollection<RespondHandOverElementDTOViewModel> FrontBusiness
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
        public ObservableCollection<RespondHandOverElementDTOViewModel> MemberRecharge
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
        public ObservableCollection<RespondHandOverElementDTOViewModel> Deposit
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
        /// <summary>
        /// DepositUnsubscribe is a separate list from Deposit, so entries for the two are kept
        /// apart and nothing here nets one against the other.
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> DepositUnsubscribe
        {
            get
            {
                return depositunsubscribe;
            }
            set
            {
                depositunsubscribe = value;
                RaisePropertyChangedEvent("DepositUnsubscribe");
            }
        }
        public ObservableCollection<RespondHandOverElementDTOViewModel> Debt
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
        /// <summary>
        /// Refund here is a list of entries, while the print request class in this namespace has a
        /// bool named Refund; the two are separate types and are not converted into each other
        /// here.
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                RaisePropertyChangedEvent("Refund");
            }
        }
        /// <summary>
        /// NonoperatingIncome and NonoperatingExpend are likewise two separate lists, and no total
        /// or difference is computed from them in this class.
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTOViewModel> NonoperatingIncome
        {
            get
            {
                return nonoperatingincome;
            }
            set
            {
                nonoperatingincome = value;
                RaisePropertyChangedEvent("NonoperatingIncome");
            }
        }
        public ObservableCollection<RespondHandOverElementDTOViewModel> NonoperatingExpend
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
    }
}
