/*
 * Models one order group in the in-progress cooking list: table and order identity, display
 * timestamps kept as strings, and two counters driven by a System.Threading.Timer. The constructor
 * starts the timer. Its callback reaches the instance through a WeakReference and updates
 * WaitingTime and LeftTime, each raising PropertyChanged from a thread-pool thread.
 * NotCookingCount and the time strings also notify, while the identity fields and Order_Remarks
 * only store values.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Kitchen.Model.DishesGrouping
{
    /// <summary>
    /// 正在切菜列表对象
    /// </summary>
    public class IsCookingList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }

        /// <summary>
        /// Holding the timer in a field keeps it reachable for as long as the instance is.
        /// </summary>
        private System.Threading.Timer _Timer;

        /// <summary>
        /// The constructor starts a timer that runs until the item is collected: WaitingTime goes up by 1 and
        /// LeftTime goes down by 1 each second, with no lower limit.
        /// </summary>
        public IsCookingList()
        {
            System.WeakReference weakSelf = new System.WeakReference(this);
            // A due time of 0 runs the first callback right away, and later ones follow every 1000
            // ms. Because this first tick can land before the caller assigns WaitingTime or
            // LeftTime, an assignment made after construction simply overwrites that tick's
            // result.
            _Timer = new System.Threading.Timer(state =>
            {
                IsCookingList self = weakSelf.Target as IsCookingList;
                // Returns without touching anything once the instance has been collected. The
                // timer itself is not stopped here.
                if (self == null) return;
                // Runs on a thread-pool thread, so the notifications reach handlers off the UI
                // thread. LeftTime has no floor and goes negative.
                self.WaitingTime++;
                self.LeftTime--;
            }, null, 0, 1000);
        }

        /// <summary>
        /// 桌台ID
        /// </summary>
        private string _Table_ID;
        /// <summary>
        /// 桌台ID
        /// </summary>
        public string Table_ID
        {
            get { return _Table_ID; }
            set { _Table_ID = value; }
        }

        /// <summary>
        /// 单子ID
        /// </summary>
        private string _Order_ID;
        /// <summary>
        /// 单子ID
        /// </summary>
        public string Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 订单编号
        /// </summary>
        private string _Order_Code;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string Order_Code
        {
            get { return _Order_Code; }
            set { _Order_Code = value; }
        }

        /// <summary>
        /// 桌台名
        /// </summary>
        private string _Table_Name;
        /// <summary>
        /// 桌台名
        /// </summary>
        public string Table_Name
        {
            get { return _Table_Name; }
            set { _Table_Name = value; }
        }

        private double _WaitingTime;
        //累计等待时间
        public double WaitingTime
        {
            get { return _WaitingTime; }
            set { _WaitingTime = value; NotifyPropertyChanged("WaitingTime"); }
        }

        private double _LeftTime;
        //累计剩余时间
        public double LeftTime
        {
            get { return _LeftTime; }
            set { _LeftTime = value; NotifyPropertyChanged("LeftTime"); }
        }

        //未上菜个数

        private int _NotCookingCount;

        /// <summary>
        /// Setting this raises PropertyChanged, unlike the identity fields above.
        /// </summary>
        public int NotCookingCount
        {
            get { return _NotCookingCount; }
            set { _NotCookingCount = value; NotifyPropertyChanged("NotCookingCount"); }
        }

        /// <summary>
        /// The three time values are stored as preformatted strings. Nothing here parses or
        /// validates them, and each setter notifies.
        /// </summary>
        private string dishOrderDateTime;

        /// <summary>
        /// 第一次下单时间
        /// </summary>
        public string DishOrderDateTime
        {
            get { return dishOrderDateTime; }
            set { dishOrderDateTime = value; NotifyPropertyChanged("DishOrderDateTime"); }
        }

        private string dishStartOrderTime;
        /// <summary>
        /// 最后一次开始切菜时间
        /// </summary>
        public string DishStartOrderTime
        {
            get { return dishStartOrderTime; }
            set { dishStartOrderTime = value; NotifyPropertyChanged("DishStartOrderTime"); }
        }

        private string lastDishPassTime;

        /// <summary>
        /// 最后一次切菜时间
        /// </summary>
        public string LastDishPassTime
        {
            get { return lastDishPassTime; }
            set { lastDishPassTime = value; NotifyPropertyChanged("LastDishPassTime"); }
        }
        /// <summary>
        /// 订单备注
        /// </summary>
        private string _Order_Remarks;
        /// <summary>
        /// 订单备注
        /// </summary>
        public string Order_Remarks
        {
            get { return _Order_Remarks; }
            set { _Order_Remarks = value; }
        }





    }
}
