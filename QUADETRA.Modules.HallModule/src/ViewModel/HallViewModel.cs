/*
 * Shared MEF-exported view model for the hall screen that tracks paging, room, seat and
 * seat-operation state. It reads the room list through HallService and talks to other modules only
 * by publishing WpfClientMessageEvent messages on the injected Prism event aggregator. The
 * constructor creates the service, hides the room, desk and select-button areas, then calls
 * InitEventAggregator, InitUI and InitCommand in that order. GetRoomData reloads rooms while
 * keeping the current room selected across reloads. ExecuOperate ends a seat operation by
 * publishing messages chosen by _optype, resetting the operation state and, on confirmation,
 * refreshing seats locally and on other machines.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using System.Windows;

using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.Config;

using LorveZo.DataTransportObject.Hall;

using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.Model;
using WpfClient.Modules.HallModule.DataService;

using LorveZo.WpfClient.Transport;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Business;
using LorveZo.Service.Business;

namespace WpfClient.Modules.HallModule.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HallViewModel : ScViewModelBase
    {
        #region  成员
        /// <summary>
        /// Sent as QueueId in the ShowOrderViewMessage that ExecuOperate publishes for Food and
        /// Queue operations.
        /// </summary>
        private string _queueId;

        private List<DeskInfo> _listDeskInfo = new List<DeskInfo>();

        /// <summary>
        /// 餐牌的页索引
        /// </summary>
        private int _pageIndex = 1;

        /// <summary>
        /// 每页上限
        /// </summary>
        private int _pageSize;

        /// <summary>
        /// 总页数
        /// </summary>
        private int _pageTotalCount;

        /// <summary>
        /// 食物的查询服务
        /// </summary>
        private readonly HallService _hallService;

        /// <summary>
        /// 是否可以刷新餐桌
        /// </summary>
        private bool _isAllowRefreshSeats;

        /// <summary>
        /// 预订订单号，用于进入菜单点菜进行确认
        /// </summary>
        private string _strPreOrderId = string.Empty;

        /// <summary>
        /// Set once in the constructor; every message this view model sends goes through
        /// WpfClientMessageEvent on this aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        // 标识是否是Socket过来的更新数据
        private static bool _isSocketRresh = false;

        // 标识是否可以刷新
        private static bool _isRefreshHall = false;

        // 内存中保存的餐桌信息，在结账和挂单后删除点单信息
        private LorveZo.SqlServiceHelper.Model.SeatModel _seatModel = new LorveZo.SqlServiceHelper.Model.SeatModel();

        // 开台，并点菜的操作方法
        private int _intOperationNum = 4;

        // 判断是否并台
        private bool _isCombiningSeats = false;

        // 判断是否进行其他处理，包括：（开台，点菜，并台）
        private SelSeatEnum _optype = SelSeatEnum.Normal;

        // 是开台参数
        private string _deskStatus = "-1";

        // 开台判断是否成功参数
        private string _strCreateDeskParam = string.Empty;

        // 并台判断是否成功参数
        private string _strCombineDeskParam = string.Empty;

        // 换台判断是否成功参数
        private string _strChangeDeskParam = string.Empty;

        // 并台的类型处理方法，有：菜品的类型，包房费的类型
        private string _goodIds = "";

        // 餐桌页面内存对象
        private RespondHallSeatDTO _respondHallSeatDTOViewModel;

        // 座位内存对象
        private List<SeatModel> _currentRoomSeats;

        // 所有餐桌页面
        private static List<SeatModel> _allRoomSeats;

        // 换台相关
        //餐位页面的餐位对象
        private SeatModel _changeSeatDTOViewModel = new SeatModel();

        /// <summary>
        /// 桌位标识：正常 Normal，显示 Show，点击是否删除桌位（尚未开台） IsDelete，请开台 IsCreate，合桌 Combine
        /// </summary>
        private string _deskSelectedMode = "None";

        /// <summary>
        /// 换台点击换台按钮，换到哪一台上
        /// </summary>
        private string _changeRoomName = "";

        /// <summary>
        /// 无主机情况下显示黑色
        /// </summary>
        private Visibility _backOpacityVisible = Visibility.Collapsed;

        /// <summary>
        /// Collapsed both in the constructor and at the end of every ExecuOperate call.
        /// </summary>
        private Visibility _showSelectButton;
        private Visibility _showHallButton;

        private bool _showOrderView;

        // 选择座位(List<SeatModel>)，选择房间(RoomModel)
        private object _selectedModels;

        // 当前选择的厅房(RoomModel)
        private RoomModel _currentRoom;

        private string _deskname;

        private bool _isShowchangdesk;

        private ShowCommandWindowViewModel _showCommandWindowViewModel;

        private CreatOrderViewModel _creatOrderViewModel;

        private RelateWaiterViewModel _relateWaiterViewModel;

        private SeatNumberModel _seatNumberModel;

        private UserLoginViewModel _userLoginViewModel;

        private Visibility _showRoomType;

        private Visibility _showDeskType;

        /// <summary>
        /// Backing list for RoomList, replaced wholesale on each GetRoomData call.
        /// </summary>
        private List<RoomModel> _roomList;

        #endregion

        #region 订阅事件

        /// <summary>
        /// 菜牌及时现实及点菜模块，通过订阅桌位及房间UI的构造方法获取
        /// </summary>
        [ImportingConstructor]
        public HallViewModel(IEventAggregator eventAggregator)
        {
            // GetRoomData reads the room list through this instance.
            this._hallService = new HallService();

            // UI成员初始化
            this._eventAggregator = eventAggregator;
            // These three areas start hidden before event subscriptions, UI setup and commands are
            // initialized.
            this.ShowRoomType = Visibility.Collapsed;
            this.ShowDeskType = Visibility.Collapsed;
            this.ShowSelectButton = Visibility.Collapsed;
            InitEventAggregator();
            InitUI();
            InitCommand();
        }
        #endregion

        #region 方法

        // 获取餐桌及餐厅信息,获取信息的来源有：首次进入信息，其他界面确认后的接收信息
        private void GetRoomData()
        {

            // RoomList is replaced on every call, so selection flags must be set again on the new
            // items below.
            this.RoomList = this._hallService.GetRoomList();//餐厅表中获取数据
            if (this.RoomList.Any())
            {
                // On the first load the first room becomes current and is checked.
                if (CurrentRoom == null)
                {
                    CurrentRoom = this.RoomList[0];
                    this.CurrentRoom.IsChecked = true;
                }
                else
                {
                    // On a reload, the item with the same Id in the fresh list is checked, while
                    // CurrentRoom keeps pointing at the previous object.
                    var isExist = this.RoomList.FirstOrDefault(s => s.Id == CurrentRoom.Id);
                    if (isExist != null)
                    {
                        isExist.IsChecked = true;
                    }
                    else
                    {
                        // If the current room is gone from the fresh list, the stale CurrentRoom
                        // object is checked and stays current.
                        this.CurrentRoom.IsChecked = true;
                    }
                }
            }
            else
            {
                // An empty room list shows the black overlay with a loading message and clears the
                // current room.
                this.BlackOpacityVisible = Visibility.Visible;
                Message = "正在加载房间信息...";

                this.CurrentRoom = null;

                // On a non-main host with a seat list already set, the seats are emptied and the
                // message switches to a host-failure prompt. A null seat list leaves the loading
                // message in place.
                if (!SystemValue.IsMainHost)
                {
                    if (this.CurrentRoomSeats != null)
                    {
                        this.CurrentRoomSeats = new List<SeatModel>();
                        Message = "获取桌位失败,请检查主机是否正常？";
                    }
                }
            }
        }

        // 判断是点菜，预订，挂单操作。
        private void ExecuOperate(bool bolReturn)
        {
            // 去订餐,要操作预订
            if (!bolReturn)
            {
                // These publishes run only when bolReturn is false. Pre sends HallView2PreMessage,
                // while Food and Queue send ShowOrderViewMessage; Normal and any other type send
                // nothing here.
                if (_optype == SelSeatEnum.Pre)
                {
                    this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HallView2PreMessage"));
                }
                if (_optype == SelSeatEnum.Food ||_optype==SelSeatEnum.Queue)
                {
                    var orderEvent = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var orderArg = new WpfClientMessageEventArg("ShowOrderViewMessage");
                    // The order view receives the in-memory seat model, desk name, reservation id
                    // and queue id as they stand at this moment.
                    orderArg.MessageData.SeatModel = _seatModel;
                    orderArg.MessageData.Name = DeskName;
                    orderArg.MessageData.ReservationId = _strPreOrderId;
                    orderArg.MessageData.QueueId = _queueId;
                    orderEvent.Publish(orderArg);
                }
            }
            // From here on every path resets the operation state, setting the type to Normal, the
            // mode to None and hiding the change-desk view.
            _optype = SelSeatEnum.Normal; 
            // 表示没有操作
            DeskSelectedMode = "None";
            IsShowChangDesk = false;
            // 背景去除
            var backgroundEvent = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
            // ShowBK is published on both paths and carries the current DeskName, which this
            // method does not reset.
            var backgroundArg = new WpfClientMessageEventArg("ShowBK");
            backgroundArg.MessageData.DeskName = DeskName;
            backgroundEvent.Publish(backgroundArg);
           ShowSelectButton = Visibility.Collapsed;
            // "-1" is the same value _deskStatus starts with.
            DeskStatus = "-1";
            if (bolReturn)// 确认点菜功能才刷新
            {
                // For example, ExecuOperate(true) skips both publishes above but refreshes seats
                // and notifies other machines. ExecuOperate(false) with a Food operation opens the
                // order view and refreshes nothing.
                AsyncRefreshSeats();
                // 通知别的机子刷新
                NoticeOtherMachineRresh();
            }
        }
        #endregion
    }
}
