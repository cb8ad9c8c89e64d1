/*
 * Models one order group in a list, holding order identity, display time strings, a count and two
 * ticking values. Its constructor starts a thread-pool loop that adds 1 to WaitingTime and
 * subtracts 1 from LeftTime each second while a WeakReference<TakeList> still resolves. The
 * counters, NotCookingCount and the time strings raise PropertyChanged; Order_ID, Order_Name and
 * Order_Remarks do not.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Kitchen.Model.DishesGrouping
{
    /// <summary>
    /// 正在切菜列表对象
    /// </summary>
    public class TakeList : INotifyPropertyChanged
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
        /// This has a one-second ticker like IsCookingList, started in the constructor
        /// and running until the item is no longer referenced.
        /// </summary>
        public TakeList()
        {
            var self = new System.WeakReference<TakeList>(this);
            Task.Run(async () =>
            {
                TakeList item;
                // The target is checked before every tick, including the first. So the first
                // update happens almost at once, and the loop ends at the first check after
                // collection.
                while (self.TryGetTarget(out item))
                {
                    // These setters run on a thread-pool thread. An exception from a handler
                    // faults the unobserved task and stops the loop.
                    item.WaitingTime++;
                    // LeftTime has no floor and goes negative once it passes zero.
                    item.LeftTime--;
                    // Clearing the local before the await keeps the loop from holding a strong
                    // reference during the delay, which would keep the item alive.
                    item = null;
                    await Task.Delay(1000);
                }
            });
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
        /// 订单名称（预订单人名字）
        /// </summary>
        private string _Order_Name;
        /// <summary>
        /// 订单名称（预订单人名字）
        /// </summary>
        public string Order_Name
        {
            get { return _Order_Name; }
            set { _Order_Name = value; }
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

        public int NotCookingCount
        {
            get { return _NotCookingCount; }
            set { _NotCookingCount = value; NotifyPropertyChanged("NotCookingCount"); }
        }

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
