/*
 * Models one entry of a grouped dish list, keyed by order and dish, with DateTime order times,
 * counts and two ticking values. Its constructor starts a thread-pool loop that reaches the
 * instance through a WeakReference<RecomList>. Every second the loop adds 1 to MixTimeout and
 * subtracts 1 from LeftTime, until the instance is collected. Count, TimeoutCount, MixTimeout and
 * LeftTime raise PropertyChanged; the other properties only store values.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Kitchen.Model.DishesGrouping
{
    /// <summary>
    /// 推荐列表对象
    /// </summary>
    public class RecomList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }

        public RecomList()
        {
            WeakReference<RecomList> weak = new WeakReference<RecomList>(this);
            // The task is neither stored nor awaited. A throwing PropertyChanged handler faults it
            // and ends ticking for this entry.
            Task.Run(async () =>
            {
                while (true)
                {
                    RecomList self;
                    // TryGetTarget fails only after the instance has actually been collected,
                    // which can be some time after the last outside reference is dropped.
                    if (!weak.TryGetTarget(out self))
                        break;
                    // In this model the climbing counter is MixTimeout rather than WaitingTime.
                    // Starting from 0, it reads 60 after sixty ticks.
                    self.MixTimeout++;
                    // No floor: from 30, LeftTime reaches -30 after 60 ticks.
                    self.LeftTime--;
                    // Cleared before the await so the loop's local does not keep the entry
                    // reachable during the delay and block its collection.
                    self = null;
                    await Task.Delay(1000);
                }
            });
        }


        /// <summary>
        /// 订单ID
        /// </summary>
        private string _Order_ID;
        /// <summary>
        /// 订单ID
        /// </summary>
        public string Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 订单类型
        /// </summary>
        private string _Order_Type;
        /// <summary>
        /// 订单类型
        /// </summary>
        public string Order_Type
        {
            get { return _Order_Type; }
            set { _Order_Type = value; }
        }

        /// <summary>
        /// 订单名称
        /// </summary>
        private string _Order_Name;
        /// <summary>
        /// 订单名称
        /// </summary>
        public string Order_Name
        {
            get { return _Order_Name; }
            set { _Order_Name = value; }
        }


        /// <summary>
        /// 订单菜品ID
        /// </summary>
        private string _OD_ID;
        /// <summary>
        /// 订单菜品ID
        /// </summary>
        public string OD_ID
        {
            get { return _OD_ID; }
            set { _OD_ID = value; }
        }

        /// <summary>
        /// 菜品ID
        /// </summary>
        private string _OD_DishesID;
        /// <summary>
        /// 菜品ID
        /// </summary>
        public string OD_DishesID
        {
            get { return _OD_DishesID; }
            set { _OD_DishesID = value; }
        }

        /// <summary>
        /// 菜品名称
        /// </summary>
        private string _OD_DishesName;
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string OD_DishesName
        {
            get { return _OD_DishesName; }
            set { _OD_DishesName = value; }
        }
        /// <summary>
        /// 下单时间
        /// </summary>
        private DateTime _OD_OrderDate;
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime OD_OrderDate
        {
            // OD_OrderDate and DishOrderDate hold DateTime.MinValue until assigned, and neither
            // raises a notification.
            get { return _OD_OrderDate; }
            set { _OD_OrderDate = value; }
        }
        /// <summary>
        /// 下菜时间
        /// </summary>
        private DateTime _dishOrderDate;

        /// <summary>
        /// 下菜时间
        /// </summary>
        public DateTime DishOrderDate
        {
            get { return _dishOrderDate; }
            set { _dishOrderDate = value; }
        }

        /// <summary>
        /// 个数
        /// </summary>
        private int _Count;
        /// <summary>
        /// 个数
        /// </summary>
        public int Count
        {
            get { return _Count; }
            // Count and TimeoutCount are set independently. Nothing here keeps TimeoutCount at or
            // below Count.
            set { _Count = value; NotifyPropertyChanged("Count"); }
        }

        /// <summary>
        /// 超时的个数
        /// </summary>
        private int _TimeoutCount;
        /// <summary>
        /// 超时的个数
        /// </summary>
        public int TimeoutCount
        {
            get { return _TimeoutCount; }
            set { _TimeoutCount = value; NotifyPropertyChanged("TimeoutCount"); }
        }

        /// <summary>
        /// 混合时间
        /// </summary>
        private double _MixTimeout;
        /// <summary>
        /// 混合时间
        /// </summary>
        public double MixTimeout
        {
            get { return _MixTimeout; }
            set { _MixTimeout = value; NotifyPropertyChanged("MixTimeout"); }
        }
        private double _LeftTime;
        //累计剩余时间
        public double LeftTime
        {
            get { return _LeftTime; }
            set { _LeftTime = value; NotifyPropertyChanged("LeftTime"); }
        }
        /// <summary>
        /// 准备状态 0准备中（默认）1准备完成
        /// </summary>
        public int OD_DishesServiceState { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        private string _Remarks;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
        /// <summary>
        /// 菜品规格
        /// </summary>
        private string _OD_Specs;
        /// <summary>
        /// 菜品规格
        /// </summary>
        public string OD_Specs
        {
            get { return _OD_Specs; }
            set { _OD_Specs = value; }
        }

        /// <summary>
        /// 菜品规格ID
        /// </summary>
        private string _OD_SpecsID;
        /// <summary>
        /// 菜品规格ID
        /// </summary>
        public string OD_SpecsID
        {
            get { return _OD_SpecsID; }
            set { _OD_SpecsID = value; }
        }


    }
}
