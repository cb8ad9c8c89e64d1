/*
 * Holds one staff member's id, worker number and name as strings for binding. Each setter compares
 * with the stored value and raises PropertyChanged through the base class only on a real change.
 */
namespace WpfClient.Modules.HallModule.Model
{
    public class HallStaffModel : HallBindableBase
    {
        /// <summary>
        /// 工号
        /// </summary>
        private string _workerNum;

        /// <summary>
        /// 名称
        /// </summary>
        private string _name;

        /// <summary>
        /// Id
        /// </summary>
        private string _id;

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                // String != compares by content, so assigning an equal string held in another
                // instance does not notify.
                if (_id != value)
                {
                    _id = value;
                    // The literal must match the property name exactly, or bound controls will not
                    // refresh.
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// 工号
        /// </summary>
        public string WorkerNum
        {
            get { return _workerNum; }
            set
            {
                if (_workerNum != value)
                {
                    _workerNum = value;
                    OnPropertyChanged("WorkerNum");
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
    }
}
