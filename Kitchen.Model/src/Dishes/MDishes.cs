/*
 * Defines kitchen display models for dine-in and takeout dish lines, plus plain data carriers for
 * dish types, rooms and new-dish messages. MDishes and TakeOutOrderDishes implement
 * INotifyPropertyChanged. Each starts a thread-pool loop from its constructor that, once a second,
 * adds 1 to WaitingTime, subtracts 1 from LeftTime, and counts AwaitedTime down while it is above
 * -1. The loops reach their instance only through a WeakReference, so they end on their own after
 * collection and need no stop call. The timer properties raise change notifications, so bound
 * views refresh every tick. The remaining classes are auto-property bags with no behavior.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Kitchen.Model.Dishes
{
    /// <summary>
    /// Each instance starts a background loop in its constructor. It changes the timers once a
    /// second until the dish is no longer referenced and has been collected.
    /// </summary>
    public class MDishes : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property and does nothing when no handler is
        /// attached. Callers pass the name as a literal string, so renaming a property without
        /// changing that string leaves views listening for a name that is never raised.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }
        /// <summary>
        /// Order_ID through OD_DishesRemarks only store their values. Their setters raise no
        /// PropertyChanged, so a bound view shows a new value only when it re-reads the property.
        /// </summary>
        private string _Order_ID;
        public string Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        private string _OD_ID;
        public string OD_ID
        {
            get { return _OD_ID; }
            set { _OD_ID = value; }
        }

        private string _OD_DishesID;
        public string OD_DishesID
        {
            get { return _OD_DishesID; }
            set { _OD_DishesID = value; }
        }

        private string _OD_DishesName;
        public string OD_DishesName
        {
            get { return _OD_DishesName; }
            set { _OD_DishesName = value; }
        }

        /// <summary>
        /// 等菜状态
        /// </summary>
        private string _OD_DishesServiceState;
        /// <summary>
        /// 等菜状态
        /// </summary>
        public string OD_DishesServiceState
        {
            get { return _OD_DishesServiceState; }
            set { _OD_DishesServiceState = value; }
        }

        private string _OD_IsPassDish;

        public string OD_IsPassDish
        {
            get { return _OD_IsPassDish; }
            set { _OD_IsPassDish = value; }
        }

        private string _Table_Name;

        public string Table_Name
        {
            get { return _Table_Name; }
            set { _Table_Name = value; }
        }

        private string _OD_DishesRemarks;

        public string OD_DishesRemarks
        {
            get { return _OD_DishesRemarks; }
            set { _OD_DishesRemarks = value; }
        }


        private string _OD_DishesMeasure;
        /// <summary>
        /// Unlike OD_DishesMeasurement below, this setter raises PropertyChanged, so a view bound
        /// to the measure updates on assignment. In TakeOutOrderDishes the same property does not
        /// notify.
        /// </summary>
        public string OD_DishesMeasure
        {
            get { return _OD_DishesMeasure; }
            set { _OD_DishesMeasure = value; NotifyPropertyChanged("OD_DishesMeasure"); }
        }

        private string _OD_DishesMeasurement;
        public string OD_DishesMeasurement
        {
            get { return _OD_DishesMeasurement; }
            set { _OD_DishesMeasurement = value; }
        }

        /// <summary>
        /// 累计等待时间
        /// </summary>
        private double _WaitingTime;
        /// <summary>
        /// 累计等待时间
        /// </summary>
        public double WaitingTime
        {
            get { return _WaitingTime; }
            // The constructor loop raises this once per tick through its increment. Starting from
            // 0, it reads 1 shortly after construction and about 60 a minute later.
            set { _WaitingTime = value; NotifyPropertyChanged("WaitingTime"); }
        }

        /// <summary>
        /// 累计剩余时间
        /// </summary>
        private double _LeftTime;
        /// <summary>
        /// 累计剩余时间
        /// </summary>
        public double LeftTime
        {
            get { return _LeftTime; }
            // The loop lowers this by 1 every tick with no floor, so it turns negative: starting
            // at 5, it reads -3 after eight ticks.
            set { _LeftTime = value; NotifyPropertyChanged("LeftTime"); }
        }

        /// <summary>
        /// 等待时间（设置的时间）
        /// </summary>
        private double _AwaitedTime;
        /// <summary>
        /// 等待时间（设置的时间）
        /// </summary>
        public double AwaitedTime
        {
            get { return _AwaitedTime; }
            // The loop decrements only while the value is above -1, so whole numbers stop at -1:
            // starting at 2, it goes 2, 1, 0, -1 and then stays. A value of 0.5 steps to -0.5 and
            // then to -1.5 before stopping, because -0.5 is still above -1.
            set
            {
                _AwaitedTime = value;
                NotifyPropertyChanged("AwaitedTime");
            }
        }

        /// <summary>
        /// 是否准备完成
        /// </summary>
        private string _OD_DishesState;
        /// <summary>
        /// 是否准备完成
        /// </summary>
        public string OD_DishesState
        {
            get { return _OD_DishesState; }
            set { _OD_DishesState = value; }
        }

        /// <summary>
        /// 是否称菜（1不称菜2称菜）
        /// </summary>
        private int _OD_IsMeasure;
        /// <summary>
        /// 是否称菜（1不称菜2称菜）
        /// </summary>
        public int OD_IsMeasure
        {
            get { return _OD_IsMeasure; }
            set { _OD_IsMeasure = value; }
        }

        /// <summary>
        /// 是否打包
        /// </summary>
        private string _OD_IsPackage;
        /// <summary>
        /// 是否打包
        /// </summary>
        public string OD_IsPackage
        {
            get { return _OD_IsPackage; }
            set { _OD_IsPackage = value; }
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



        /// <summary>
        /// Starts as "0" and changes only through the ButVisi setter, and only while ButIsVisi is
        /// true.
        /// </summary>
        private string _ButVisi = "0";

        public string ButVisi
        {
            get { return _ButVisi; }
            set
            {
                // When ButIsVisi is false, the new value is discarded but the notification below
                // still fires, so bound views re-read and keep showing the old value.
                if (ButIsVisi)
                    _ButVisi = value;
                NotifyPropertyChanged("ButVisi");
            }
        }
        /// <summary>
        /// Defaults to true, so ButVisi accepts assignments until this flag is cleared.
        /// </summary>
        private bool _ButIsVisi = true;

        public bool ButIsVisi
        {
            get { return _ButIsVisi; }
            // Changing this gate raises no notification and never alters the stored ButVisi by
            // itself. It only takes effect on the next ButVisi assignment.
            set { _ButIsVisi = value; }
        }
        public MDishes() {
            // This is one task per dish, ticking while the dish is still referenced.
            WeakReference self = new WeakReference(this);
            // The returned task is neither stored nor awaited. If a PropertyChanged handler throws
            // during a tick, the exception faults this task and ticking stops for this dish, with
            // nothing to report it.
            Task.Run(async () => {
                while (true)
                {
                    // Target stays non-null until a collection actually reclaims the instance.
                    // That can be well after the last outside reference is dropped, so ticks
                    // continue until then.
                    MDishes dish = self.Target as MDishes;
                    if (dish == null)
                        break;
                    // These setters run on a thread-pool thread. PropertyChanged handlers are
                    // therefore invoked off the UI thread, in the order WaitingTime, LeftTime,
                    // AwaitedTime.
                    dish.WaitingTime++;
                    dish.LeftTime--;
                    if (dish.AwaitedTime > -1)
                        dish.AwaitedTime--;
                    // Clears the strong reference before the await. A local kept alive across the
                    // delay could be held by the async state machine and keep the dish reachable,
                    // so the loop would not end.
                    dish = null;
                    // The one-second delay sets the tick. A tick can only drift later, so the
                    // counts run slightly behind real time.
                    await Task.Delay(1000);
                }



            });
        }
        
    }



    /// <summary>
    /// Plain dish-category record. DT_Sort is a string, so if ordered as text "10" comes before
    /// "9".
    /// </summary>
    public class MKitDishesType
    {
        public string DT_ID { get; set; }
    
        public string DT_Name { get; set; }
    
        public string DT_Sort { get; set; }
    }


    /// <summary>
    /// Adds RD_ID and RD_IsRefinedDishes, both strings, to the inherited category fields.
    /// MRefinedDishes holds the same flag as an int.
    /// </summary>
    public class MDishesTypeRD : MKitDishesType
    {
        public string RD_ID { get; set; }
  
        public string RD_IsRefinedDishes { get; set; }
    }


    public class RoomType
    {
        public int RoomId { get; set; }
        public string RoomName { get; set; }
        public int RoomStatus { get; set; }

    }

    /// <summary>
    /// Plain payload for dish lines. Every field is a string, including NotCooking,
    /// AwaitedTimeCooking and IsCooking, so any counts or flags in it must be parsed by the reader.
    /// </summary>
    public class MNewsDishes
    {
        public string OD_DishesName { get; set; }
        public string OD_ID { get; set; }
        public string OD_DishesRemarks { get; set; }
        public string NotCooking { get; set; }
        public string AwaitedTimeCooking { get; set; }
        public string IsCooking { get; set; }
        public string OD_DishesMeasure { get; set; }
        public string OD_DishesMeasurement { get; set; }
    }

    /// <summary>
    /// This mirrors MDishes for takeout lines and adds an int OrderType. It has the same
    /// per-instance one-second timer.
    /// </summary>
    public class TakeOutOrderDishes : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same null-checked raise as in MDishes. In this class only WaitingTime, LeftTime,
        /// AwaitedTime and ButVisi call it.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }
        private string _OD_ID;
        public string OD_ID
        {
            get { return _OD_ID; }
            set { _OD_ID = value; }
        }

        private string _Order_ID;
        public string Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        private int orderType;
        /// <summary>
        /// An int here, while the order-level models in these files keep order type as a string.
        /// </summary>
        public int OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        private string _OD_DishesID;
        public string OD_DishesID
        {
            get { return _OD_DishesID; }
            set { _OD_DishesID = value; }
        }

        private string _OD_DishesName;
        public string OD_DishesName
        {
            get { return _OD_DishesName; }
            set { _OD_DishesName = value; }
        }

        private string _OD_DishesRemarks;
        public string OD_DishesRemarks
        {
            get { return _OD_DishesRemarks; }
            set { _OD_DishesRemarks = value; }
        }

        private string _OD_DishesState;
        public string OD_DishesState
        {
            get { return _OD_DishesState; }
            set { _OD_DishesState = value; }
        }

        /// <summary>
        /// 等菜状态
        /// </summary>
        private string _OD_DishesServiceState;
        /// <summary>
        /// 等菜状态
        /// </summary>
        public string OD_DishesServiceState
        {
            get { return _OD_DishesServiceState; }
            set { _OD_DishesServiceState = value; }
        }

        private string _OD_IsPassDish;

        public string OD_IsPassDish
        {
            get { return _OD_IsPassDish; }
            set { _OD_IsPassDish = value; }
        }
        private string _OD_DishesMeasure;
        /// <summary>
        /// Unlike MDishes.OD_DishesMeasure, this setter raises no PropertyChanged, so a bound view
        /// sees the new measure only when it re-reads the property.
        /// </summary>
        public string OD_DishesMeasure
        {
            get { return _OD_DishesMeasure; }
            set { _OD_DishesMeasure = value; }
        }

        private string _OD_DishesMeasurement;
        public string OD_DishesMeasurement
        {
            get { return _OD_DishesMeasurement; }
            set { _OD_DishesMeasurement = value; }
        }

        /// <summary>
        /// 累计等待时间
        /// </summary>
        private double _WaitingTime;

        /// <summary>
        /// 累计等待时间
        /// </summary>
        public double WaitingTime
        {
            get { return _WaitingTime; }
            set { _WaitingTime = value; NotifyPropertyChanged("WaitingTime"); }
        }

        /// <summary>
        /// 累计剩余时间
        /// </summary>
        private double _LeftTime;
        /// <summary>
        /// 累计剩余时间
        /// </summary>
        public double LeftTime
        {
            get { return _LeftTime; }
            set { _LeftTime = value; NotifyPropertyChanged("LeftTime"); }
        }

        /// <summary>
        /// 等待时间（设置的时间）
        /// </summary>
        private double _AwaitedTime;
        /// <summary>
        /// 等待时间（设置的时间）
        /// </summary>
        public double AwaitedTime
        {
            get { return _AwaitedTime; }
            set { _AwaitedTime = value; NotifyPropertyChanged("AwaitedTime"); }
        }

        /// <summary>
        /// 是否称菜（1不称菜2称菜）
        /// </summary>
        private int _OD_IsMeasure;
        /// <summary>
        /// 是否称菜（1不称菜2称菜）
        /// </summary>
        public int OD_IsMeasure
        {
            get { return _OD_IsMeasure; }
            set { _OD_IsMeasure = value; }
        }

        /// <summary>
        /// 是否打包
        /// </summary>
        private string _OD_IsPackage;
        /// <summary>
        /// 是否打包
        /// </summary>
        public string OD_IsPackage
        {
            get { return _OD_IsPackage; }
            set { _OD_IsPackage = value; }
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


        private string _ButVisi = "0";

        public string ButVisi
        {
            get { return _ButVisi; }
            set
            {
                // Same gate as in MDishes: the value is discarded while ButIsVisi is false, but
                // the notification below fires either way.
                if (ButIsVisi)
                    _ButVisi = value;
                NotifyPropertyChanged("ButVisi");
            }
        }
        private bool _ButIsVisi = true;

        public bool ButIsVisi
        {
            get { return _ButIsVisi; }
            set { _ButIsVisi = value; }
        }


        /// <summary>
        /// 桌台名称
        /// </summary>
        public string Table_Name { get; set; }

        /// <summary>
        /// Starts the same weakly held one-second loop as MDishes. Each instance keeps its loop
        /// running until that instance is collected.
        /// </summary>
        public TakeOutOrderDishes() {
            WeakReference self = new WeakReference(this);
            Task.Run(async () => {
                // The loop holds the instance only weakly and exits once it has been collected.
                while (true)
                {
                    TakeOutOrderDishes dish = self.Target as TakeOutOrderDishes;
                    if (dish == null)
                        break;
                    // Runs on a thread-pool thread. A handler that throws faults the unobserved
                    // task and ends ticking for this line.
                    dish.WaitingTime++;
                    dish.LeftTime--;
                    if (dish.AwaitedTime > -1)
                        dish.AwaitedTime--;
                    // Dropped before the delay so the loop's own local does not keep the line
                    // reachable during the wait.
                    dish = null;
                    await Task.Delay(1000);
                }



            });
        }
    }
}
