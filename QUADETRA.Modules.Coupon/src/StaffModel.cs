/*
 * Bindable staff record with three string properties. Each setter uses ordinal string equality and
 * raises PropertyChanged with the property's name only when the stored value actually changes.
 */
namespace WpfClient.Modules.Coupon
{
    public class StaffModel : BindableBase
    {
        private string _id;
        /// <summary>
        /// 序号 (自动增长列) 
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Assigning an equal value, including null over null, raises nothing. The literal
                // name passed below must match the property name, or bound controls will not
                // refresh.
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
 

        private string _workerNum;
        /// <summary>
        /// 工号
        /// </summary>
        public string WorkerNum
        {
            get
            {
                return _workerNum;
            }
            set
            {
                if (_workerNum != value)
                {
                    _workerNum = value;
                    // The literal here has to be renamed along with the property, since nothing
                    // ties the two together.
                    OnPropertyChanged("WorkerNum");
                }
            }
        }


        private string _name;
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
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
