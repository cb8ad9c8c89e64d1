/*
 * Holds the seat-edit form values as strings, using Prism's NotificationObject for change events.
 * OrderInfoViewModel fills it from the order-info response and from the edit window's text boxes,
 * then reads it to build the edit request and the log entry. Each setter notifies only when the
 * value actually changes.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace WpfClient.Modules.HallModule.Model
{
    public class OrderSeatInfoViewModel : NotificationObject
    {
        private string _Persons;
        private string _WorkerNum;
        private string _EmployeeName;
        private string _Mark;

        /// <summary>
        /// Kept as text; OrderInfoViewModel checks it with int.TryParse before sending, so "4"
        /// passes while "4.5" or "" is rejected.
        /// </summary>
        public string Persons
        {
            get
            {
                return _Persons;
            }
            set
            {
                if (_Persons != value)
                {
                    _Persons = value;
                    this.RaisePropertyChanged("Persons");
                }
            }
        }

        public string WorkerNum
        {
            get { return _WorkerNum; }
            set
            {
                if (_WorkerNum != value)
                {
                    _WorkerNum = value;
                    this.RaisePropertyChanged("WorkerNum");
                }
            }
        }

        /// <summary>
        /// Filled only from the server response; the edit request built in OrderInfoViewModel does
        /// not include it.
        /// </summary>
        public string EmployeeName
        {
            get { return _EmployeeName; }
            set
            {
                if (_EmployeeName != value)
                {
                    _EmployeeName = value;
                    this.RaisePropertyChanged("EmployeeName");
                }
            }
        }

        public string Mark
        {
            get { return _Mark; }
            set
            {
                if (_Mark != value)
                {
                    _Mark = value;
                    this.RaisePropertyChanged("Mark");
                }
            }
        }

    }
}
