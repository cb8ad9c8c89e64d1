/*
 * Holds the kitchen client's shared screen state in one instance, reached through UIDate, so every
 * window and page reads and writes the same collections, flags and helper services. Most setters
 * raise PropertyChanged so that bound WPF views refresh. Address, the height counts,
 * QRCodeListWin, BusinessType, IsPassDish and NCP store their value without notifying, so views
 * bound to them are not told when they change. RecomData, SysuiData, PutDishesData, DishesSeleData
 * and NCP are created on first read and then reused. DishesList re-sorts what it is given,
 * NewsCount asks SysuiData again on every read, and DataClear empties the two temporary dish lists
 * in place.
 */
using Kitchen.Model.DishesGrouping;
using Kitchen.Model.News;
using Kitchen.ServiceView;
using Kitchen.ServiceView.Dishes;
using Kitchen.ServiceView.Public;
using Kitchen.ServiceView.Service;
using Kitchen.Win.Command.Com;
using Kitchen.Win.Pages;
using Kitchen.Win.Pages.NotCooking;
using Kitchen.Win.UIHande;
using Kitchen.Win.Wins;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Kitchen.View.UI
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that XAML bindings to the shared instance update when a
    /// notifying setter runs.
    /// </summary>
    public class Datas : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for UIDate; it stays null until the first read of UIDate or an assignment
        /// to it.
        /// </summary>
        private static Datas _UIDate;

        private ServiceView.DishesGrouping.Recom _RecomData;


        private SysUI _SysuiData;
        public event PropertyChangedEventHandler PropertyChanged;

        private DatePutDishes _PutDishesData;
        private ServiceView.DishesSelect.DishesService _DishesSeleData;
        /// <summary>
        /// Created together with the object, so IS is non-null unless a caller sets it to null.
        /// </summary>
        private InterfaceService _is = new InterfaceService();//实例化获取数据的接口 
        private ObservableCollection<Kitchen.Model.Dishes.MDishes> _RecomDishes;
        private ObservableCollection<Model.Dishes.TakeOutOrderDishes> _TakeOrderDishes;

        private Model.Order.OrderDishes _OrderDishes;

        private ObservableCollection<Model.Dishes.MDishes> _DishesList;

        private DateTime _SysTime;

        /// <summary>
        /// Starts as true, so the client counts as online until some code sets IsOnline to false.
        /// </summary>
        private bool _IsOnline = true;

        private string _Address;

        private List<DateTime> _TimeAlarm;//闹钟数据源

        private int _NoCookingDataGridCount = 4; //未制作页面数据表的一列可创使用的高度 
        private int _ListGroupingHeightConut; //分组表的高度；

        private int _ListGroupingHeightConut2; //分组表的高度；

        private Object _HomeMainWinSelectedPage;//CookingMainWin，NotCookingMainWin选择页
        private int _DishesState;//菜品状态
        private NotCookingPage _NCP;//未制作
        private ObservableCollection<MSelectNews> _NewsList;//公告列表
        private int _NewsCount; //公告数量
        private Kitchen.Model.Other.CookingStatusCuont _CookingStatusCuont;

        /// <summary>
        /// Starts as an empty dictionary, so lookups work before anything has been assigned; the
        /// setter may replace it with any dictionary, including null.
        /// </summary>
        private Dictionary<string, string> _QRCodeListWin = new Dictionary<string, string>();//获取全局二维码

        private string _BusinessType = "1";// 1（只点菜）、2（点菜+外卖）、3（只外卖） 默认：1
        private string _IsPassDish = "0"; //0 （不需要划菜），1 （需要划菜）默认：0

        private Object _NotCookingFrameList;
        /// <summary>
        /// Creates only RecomDishes. TakeOrderDishes, DishesList, NewsList and the other
        /// collections stay null until assigned, which is why DataClear checks each one for null.
        /// </summary>
        public Datas()
        {
            RecomDishes = new ObservableCollection<Kitchen.Model.Dishes.MDishes>();

        }

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached.
        /// The string must match the property name exactly, or bound views will not refresh.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        /// <summary>
        /// The first read creates the shared instance and later reads return it. Assigning a new
        /// value swaps the instance for later readers, while code that already holds the old one
        /// keeps using it. Assigning null makes the next read create a fresh instance.
        /// </summary>
        public static Datas UIDate { get { if (_UIDate == null) return _UIDate = new Datas(); else return _UIDate; } set { _UIDate = value; } }
        /// <summary>
        /// 推荐菜品数据
        /// </summary>
        public ServiceView.DishesGrouping.Recom RecomData
        {
            get
            {
                // Created on first read and then kept; with no setter, every caller shares this
                // one object for the life of the Datas instance.
                if (_RecomData == null)
                    _RecomData = new ServiceView.DishesGrouping.Recom();
                return _RecomData;
            }
        }

        public SysUI SysuiData
        {
            get
            {
                if (_SysuiData == null)
                    _SysuiData = new SysUI();
                return _SysuiData;
            }
        }
        public DatePutDishes PutDishesData
        {
            get
            {
                if (_PutDishesData == null)
                    _PutDishesData = new DatePutDishes();
                return _PutDishesData;
            }
        }
        public ServiceView.DishesSelect.DishesService DishesSeleData
        {
            get
            {
                if (_DishesSeleData == null)
                    _DishesSeleData = new ServiceView.DishesSelect.DishesService();
                return _DishesSeleData;
            }
        }

        /// <summary>
        /// 获取接口数据
        /// </summary>
        public InterfaceService IS
        {
            get { return _is; }
            set { _is = value; }
        }
        //临时推荐菜
        public ObservableCollection<Model.Dishes.MDishes> RecomDishes
        {
            get
            {
                return _RecomDishes;
            }

            set
            {
                _RecomDishes = value;
                NotifyPropertyChanged("RecomDishes");
            }
        }

        /// <summary>
        /// 外卖订单的菜品集合临时数据
        /// </summary>
        public ObservableCollection<Model.Dishes.TakeOutOrderDishes> TakeOrderDishes
        {
            get
            {
                return _TakeOrderDishes;
            }

            set
            {
                _TakeOrderDishes = value;
                NotifyPropertyChanged("TakeOrderDishes");
            }
        }


        /// <summary>
        /// 临时订单数据
        /// </summary>
        public Model.Order.OrderDishes OrderDishes
        {
            get
            {
                return _OrderDishes;
            }

            set
            {
                _OrderDishes = value;
                NotifyPropertyChanged("OrderDishes");
            }
        }

        public ObservableCollection<Model.Dishes.MDishes> DishesList
        {
            get
            {
                return _DishesList;
            }

            set
            {
                // A non-null value is copied into a new collection sorted by WaitingTime, largest
                // first. Later edits to the caller's own collection therefore do not reach the
                // stored list. For example, waiting times 3, 10 and 7 are stored as 10, 7, 3.
                if (value != null)
                {
                    _DishesList = new ObservableCollection<Model.Dishes.MDishes>(value.OrderByDescending(it => it.WaitingTime));//按等待时间降序排序
                }
                else
                {
                    // Null is stored as it is, and views bound to DishesList are still notified
                    // below.
                    _DishesList = value;
                }

                NotifyPropertyChanged("DishesList");
            }
        }

        /// <summary>
        /// 本地时间存放点
        /// </summary>
        public DateTime SysTime
        {
            get
            {
                return _SysTime;
            }

            set { _SysTime = value; NotifyPropertyChanged("SysTime"); }
        }
        /// <summary>
        /// 网络是否在线
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return _IsOnline;
            }

            set
            {
                _IsOnline = value;
                NotifyPropertyChanged("IsOnline");
            }
        }
        /// <summary>
        /// 客户端地址
        /// </summary>
        public string Address
        {
            get
            {
                return _Address;
            }

            // Stores the address without raising PropertyChanged.
            set
            {
                _Address = value;
            }
        }

        /// <summary>
        /// 闹钟提示数据
        /// </summary>
        public List<DateTime> TimeAlarm
        {
            get
            {
                return _TimeAlarm;
            }

            set
            {
                _TimeAlarm = value;
                NotifyPropertyChanged("TimeAlarm");
            }
        }

        /// <summary>
        /// 厨师订单列表高度,总数量
        /// </summary>
        public int ListGroupingHeightConut
        {
            get
            {
                return _ListGroupingHeightConut;
            }

            // Stores the count without notifying; readers only see the new value when they read it
            // again.
            set
            {
                _ListGroupingHeightConut = value;
            }
        }
        /// <summary>
        /// 未制作厨师订单列表高度
        /// </summary>
        public int NoCookingDataGridCount
        {
            get
            {
                return _NoCookingDataGridCount;
            }

            // Starts at 4 (see the field), and a new value is stored without notifying.
            set
            {
                _NoCookingDataGridCount = value;
            }
        }

        /// <summary>
        /// 厨师订单列表高度,未制作数量
        /// </summary>
        public int ListGroupingHeightConut2
        {
            get
            {
                return _ListGroupingHeightConut2;
            }

            // Stores the count without notifying, in the same way as ListGroupingHeightConut.
            set
            {
                _ListGroupingHeightConut2 = value;
            }
        }

        /// <summary>
        /// CookingMainWin，NotCookingMainWin选择页
        /// </summary>

        public object HomeMainWinSelectedPage
        {
            get
            {
                return _HomeMainWinSelectedPage;
            }

            set
            {
                _HomeMainWinSelectedPage = value;
                // Bound views switch pages when this changes; HomeMainWin sets it to NCP once it
                // has loaded.
                NotifyPropertyChanged("HomeMainWinSelectedPage");
            }
        }

        public int DishesState
        {
            get
            {
                return _DishesState;
            }

            set
            {
                _DishesState = value;
                NotifyPropertyChanged("DishesState");
            }
        }

        public NotCookingPage NCP
        {
            get
            {
                // The page is created on first read and reused afterwards, so the window shows the
                // same NotCookingPage instance each time it is selected.
                if (_NCP == null)
                    _NCP = new NotCookingPage();
                return _NCP;
            }

            set
            {
                // Replacing the page does not notify; HomeMainWinSelectedPage keeps pointing at
                // the old page until it is assigned again.
                _NCP = value;
            }
        }

        /// <summary>
        /// 公告数据列表
        /// </summary>
        public ObservableCollection<MSelectNews> NewsList
        {
            get
            {
                return _NewsList;
            }

            set
            {
                _NewsList = value;
                NotifyPropertyChanged("NewsList");
            }
        }


        /// <summary>
        /// 公告数量
        /// </summary>
        public int NewsCount
        {
            get
            {
                // Every read asks SysuiData for a fresh count and overwrites the field, so a value
                // passed to the setter only lasts until the next read. Notifying from the setter
                // makes bound views read again, which starts a new query.
                _NewsCount = SysuiData.GetNewsCount();
                return _NewsCount;
            }

            set
            {
                _NewsCount = value;
                NotifyPropertyChanged("NewsCount");
            }
        }

        public Model.Other.CookingStatusCuont CookingStatusCuont
        {
            get
            {
                return _CookingStatusCuont;
            }

            set
            {
                _CookingStatusCuont = value;
                NotifyPropertyChanged("CookingStatusCuont");
            }
        }
        public Dictionary<string, string> QRCodeListWin
        {
            get
            {
                // Returns the stored dictionary itself, so callers that add entries change the
                // shared data directly.
                return _QRCodeListWin;
            }

            set
            {
                // Replaces the whole dictionary without notifying.
                _QRCodeListWin = value;
            }
        }
        public string BusinessType
        {
            get
            {
                return _BusinessType;
            }

            set
            {
                // Stores the value as given, without checking it against the values listed at the
                // field and without notifying.
                _BusinessType = value;
            }
        }

        /// <summary>
        /// 0 厨房打印机 ，1 自动出单机
        /// </summary>
        public string IsKichen { get; set; }

        /// <summary>
        /// 打印机部署名称
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// 传菜界面厨房判断 
        /// </summary>
        public string IsKichenSQL { get { return ""; } }

        public string IsPassDish
        {
            get
            {
                return _IsPassDish;
            }

            set
            {
                // Stores the value as given, without checking it against the values listed at the
                // field and without notifying.
                _IsPassDish = value;
            }
        }

        public Object NotCookingFrameList
        {
            get
            {
                return _NotCookingFrameList;
            }

            set
            {
                _NotCookingFrameList = value;
                // Typed as object, so bindings accept whatever frame or list a caller assigns.
                NotifyPropertyChanged("NotCookingFrameList");
            }
        }

        /// <summary>
        /// 界面切换类型 
        /// </summary>
        public NaviPageEnum NaviPageType { get; set; }

        /// <summary>
        /// 分组推荐菜首页显示数据
        /// </summary>
        private ObservableCollection<RecomList> _RecomList;
        public ObservableCollection<RecomList> RecomList
        {
            get
            {
                return _RecomList;
            }

            set
            {
                _RecomList = value;
                // Replacing the collection notifies; changes inside the collection reach views
                // through its own collection events.
                NotifyPropertyChanged("RecomList");
            }
        }

        /// <summary>
        /// 分组在做菜品 首页显示数据
        /// </summary>
        private ObservableCollection<IsCookingList> _IsCookingList;
        public ObservableCollection<IsCookingList> IsCookingList
        {
            get
            {
                return _IsCookingList;
            }

            set
            {
                _IsCookingList = value;
                // Replacing the collection notifies; changes inside the collection reach views
                // through its own collection events.
                NotifyPropertyChanged("IsCookingList");
            }
        }

        /// <summary>
        /// 分组打包菜品 首页显示数据
        /// </summary>
        private ObservableCollection<TakeList> _TakeList;
        public ObservableCollection<TakeList> TakeList
        {
            get
            {
                return _TakeList;
            }

            set
            {
                _TakeList = value;
                // Replacing the collection notifies; changes inside the collection reach views
                // through its own collection events.
                NotifyPropertyChanged("TakeList");
            }
        }
        ObservableCollection<Kitchen.Model.Dishes.MDishes> _DishesNameList;
        /// <summary>
        /// 后台菜品名称列表
        /// </summary>
        public ObservableCollection<Kitchen.Model.Dishes.MDishes> DishesNameList
        {
            get { return _DishesNameList; }
            set
            {
                _DishesNameList = value;
                // Notifies bound views when the whole name list is replaced.
                NotifyPropertyChanged("DishesNameList");
            }
        }

        /// <summary>
        /// 重置每个界面的临时数据--切换界面调用
        /// </summary>
        public void DataClear()
        {
            // Clears the collections in place instead of replacing them, so bound views keep the
            // same collection objects and see the removals through collection change events. Only
            // these two lists are reset, and any other shared data is left as it is.
            if (RecomDishes != null)
                RecomDishes.Clear();
            if (TakeOrderDishes != null)
                TakeOrderDishes.Clear();

        }


    }
}
