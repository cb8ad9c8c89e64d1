/*
 * Backs a pop-up window where staff either give dishes of an order for free or return (cancel)
 * dishes, and sends the change to the server. A caller sets MessageObject and calls
 * InitEventAggregator. That fills TotalGoods and HistoryGoods from the order's items and opens the
 * window in return mode. CheckChangedCommand switches between give and return mode, and the
 * ShowSend/ShowExit setters swap the visible lists, buttons and reason list. EnsureCommand checks
 * that something is selected and asks UserPrivilege for the matching right, then GiveFoods or
 * ReturnFoods stamps the operator and the one selected reason onto the items. ModifyHistory posts
 * them in one synchronous request, and on success binds waiters and writes one operation log per
 * dish; afterwards a close message is published through the event aggregator.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using Newtonsoft.Json;
using WpfClient.Modules.CommonWindow.ViewModel;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// Exported to MEF as NonShared, so every import gets its own instance with its own selection
    /// state, reason list and order data.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class FoodGiveCancelWinViewModel : PopWindowViewModelBase
    {
        #region 变量定义
        /// <summary>
        /// 窗体之间通讯器
        /// </summary>
        private IEventAggregator eventAggregator;
        private string strSubscrieFun = string.Empty;
        private string strGiveUrl = string.Empty;
        private string strGiveParam = string.Empty;

        /// <summary>
        /// Must be set before InitEventAggregator runs. It is read dynamically for OrderId,
        /// SeatDTOViewModel and ItemSource, so a missing member only fails at run time.
        /// </summary>
        public dynamic MessageObject = null;

        /// <summary>
        /// Order id and seat taken from MessageObject in InitEventAggregator. ModifyHistory stamps
        /// them on every posted dish and parses the order id as an Int32 for the operation log.
        /// </summary>
        private string _orderId;
        private SeatModel _tmpSeatModel;

        private OrderWaiterRelation _orderWaiterRelationModel;
        /// <summary>
        /// Created in the constructor with the current worker number; nothing else in this class
        /// reads it afterwards.
        /// </summary>
        public OrderWaiterRelation OrderWaiterRelationModel
        {
            get { return _orderWaiterRelationModel; }
            set { SetProperty(ref _orderWaiterRelationModel, value); }
        }

        #endregion
        RespondGetHistoryGoodDTOViewModel respondGetHistoryGoodDTOViewModel;
        public RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel
        {
            get { return respondGetHistoryGoodDTOViewModel; }
            set
            {
                respondGetHistoryGoodDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetHistoryGoodDTOViewModel");

            }
        }

        UserLoginViewModel userLoginViewModel;
        /// <summary>
        /// Replaced with a fresh login view model when the server answers a change with a
        /// missing-permission error. Setting IsShowCreatOrderWindow on it asks for that login to be
        /// shown.
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set { SetProperty(ref userLoginViewModel, value); }
        }

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        [ImportingConstructor]
        public FoodGiveCancelWinViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            InitCommand();
            if (OrderWaiterRelationModel == null)
            {
                OrderWaiterRelationModel = new OrderWaiterRelation();
            }
            // A null or empty SystemValue.WorkerNum becomes an empty string, so WorkerNum is never
            // null after construction.
            OrderWaiterRelationModel.WorkerNum = string.IsNullOrEmpty(SystemValue.WorkerNum) ? "" : SystemValue.WorkerNum;
        }
        #endregion
        #region  绑定属性
        UserLoginViewModel _authViewModel;
        /// <summary>
        /// Refreshed from UserPrivilege.AuthViewModel around each authorization. When it is
        /// non-null, GetGiveAndReturnGoodsOperator takes its account instead of the logged-in
        /// user's name.
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get
            {
                return _authViewModel;
            }

            set
            {
                SetProperty(ref _authViewModel, value);
            }
        }
        /// <summary>
        /// 所有菜品（转赠上去的菜不在这里面）
        /// </summary>
        SortableObservableCollection<HistoryGoodDTOViewModel> TempTotalGoods;
        SortableObservableCollection<HistoryGoodDTOViewModel> _totalGoods;
        /// <summary>
        /// Holds the same item instances the caller passed in, not copies. Ticking IsGive, editing
        /// CurrentNumber, or the price reset in GiveFoods therefore changes the caller's objects
        /// too.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> TotalGoods
        {
            get { return _totalGoods; }
            set
            {
                _totalGoods = value;
                RaisePropertyChangedEvent("TotalGoods");
            }
        }
        private SortableObservableCollection<HistoryGoodDTOViewModel> historegoods;
        /// <summary>
        /// 历史菜（转赠上去的菜在这里面）
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> HistoryGoods
        {
            get { return historegoods; }
            set
            {
                historegoods = value;
                RaisePropertyChangedEvent("HistoryGoods");
            }
        }
        private List<OperateReason> operateReasons;
        public List<OperateReason> OperateReasons
        {
            get { return operateReasons; }
            set
            {
                operateReasons = value;
                RaisePropertyChangedEvent("OperateReasons");
            }
        }
        private string remark;
        public string Remark
        {
            get { return remark; }
            set
            {
                remark = value;
                RaisePropertyChangedEvent("Remark");
            }
        }



        private bool showSend;
        /// <summary>
        /// Setting true turns on give mode. It clears ShowExit, shows the give list and button,
        /// hides the return list, return button and print option, and loads the give-dish reasons.
        /// Setting ShowExit false does nothing in that setter, so the two setters never call each
        /// other in a loop.
        /// </summary>
        public bool ShowSend
        {
            get { return showSend; }
            set
            {
                showSend = value;
                RaisePropertyChangedEvent("ShowSend");
                if (value)
                {
                    ShowExit = false;
                    ShowExitList = System.Windows.Visibility.Collapsed;
                    ShowSendList = System.Windows.Visibility.Visible;
                    ShowSendBtn = System.Windows.Visibility.Visible;
                    ShowExitBtn = System.Windows.Visibility.Collapsed;
                    ShowPrint = System.Windows.Visibility.Collapsed;
                    TabName = "赠送原因:";
                    //赠菜原因列表
                    OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.GiveDish);
                }
            }
        }
        private bool kitchenPrint;
        /// <summary>
        /// Sent as sub_kitch_print when returning ("1" when true, "0" when false). It is set true
        /// each time return mode is entered, whether by InitEventAggregator or by
        /// CheckChangedCommand.
        /// </summary>
        public bool KitchenPrint
        {
            get { return kitchenPrint; }
            set
            {
                kitchenPrint = value;
                RaisePropertyChangedEvent("KitchenPrint");
            }
        }
        private bool showExit;
        /// <summary>
        /// Setting true turns on return mode, the mirror of ShowSend: it shows the return list,
        /// button and print option and loads the refund reasons. Setting false changes nothing
        /// else.
        /// </summary>
        public bool ShowExit
        {
            get { return showExit; }
            set
            {
                showExit = value;
                RaisePropertyChangedEvent("ShowExit");
                if (value)
                {
                    ShowSend = false;
                    ShowExitList = System.Windows.Visibility.Visible;
                    ShowSendList = System.Windows.Visibility.Collapsed;
                    ShowSendBtn = System.Windows.Visibility.Collapsed;
                    ShowExitBtn = System.Windows.Visibility.Visible;
                    ShowPrint = System.Windows.Visibility.Visible;
                    TabName = "退菜原因:";
                    //退菜原因列表
                    OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.RefundDish);
                }
            }
        }
        private Visibility showExitList;
        public Visibility ShowExitList
        {
            get { return showExitList; }
            set
            {
                showExitList = value;
                RaisePropertyChangedEvent("ShowExitList");
            }
        }
        private Visibility showPrint;
        public Visibility ShowPrint
        {
            get { return showPrint; }
            set
            {
                showPrint = value;
                RaisePropertyChangedEvent("ShowPrint");
            }
        }
        private Visibility showExitBtn;
        public Visibility ShowExitBtn
        {
            get { return showExitBtn; }
            set
            {
                showExitBtn = value;
                RaisePropertyChangedEvent("ShowExitBtn");
            }
        }
        private Visibility showSendList;
        public Visibility ShowSendList
        {
            get { return showSendList; }
            set
            {
                showSendList = value;
                RaisePropertyChangedEvent("ShowSendList");
            }
        }

        private Visibility showSendBtn;
        public Visibility ShowSendBtn
        {
            get { return showSendBtn; }
            set
            {
                showSendBtn = value;
                RaisePropertyChangedEvent("ShowSendBtn");
            }
        }
        private string tabname;
        public string TabName
        {
            get { return tabname; }
            set
            {
                tabname = value;
                RaisePropertyChangedEvent("TabName");
            }
        }
        #endregion
        #region  订阅命令
        public ICommand EnsureCommand { get; set; }
        //选择格式改变情况
        public ICommand CheckChangedCommand { get; set; }
        public ICommand reasonSelectedChangedCommand { get; set; }
        //'订阅命令
        void InitCommand()
        {
            // The parameter names the target mode; only the exact text "GIVETOCANCEL" selects
            // return mode and anything else selects give mode. Both branches need TotalGoods and
            // HistoryGoods to be filled already by InitEventAggregator. The ShowExit/ShowSend
            // setter runs after the TabName assignment here and replaces it with its own text.
            CheckChangedCommand = new RelayCommand(x =>
            {
                if (x.ToString().Equals("GIVETOCANCEL"))
                {
                    TabName = "退菜原因：";
                    Remark = "";
                    // On entering return mode, every give tick is cleared and each quantity is
                    // reset to "1", so nothing chosen in give mode carries over.
                    TotalGoods.ToList().ForEach(Y =>
                    {
                        Y.IsGive = false;
                        Y.CurrentNumber = "1";
                    });
                    ShowExit = true;
                    KitchenPrint = true;
                }
                else
                {
                    TabName = "赠送原因：";
                    Remark = "";
                    ShowSend = true;
                    // On entering give mode, every return tick is cleared and each quantity is
                    // reset to "1". Return selections are held in IsCancelGive, the flag the
                    // return query below filters on.
                    HistoryGoods.ToList().ForEach(Y =>
                    {
                        Y.IsCancelGive = false;
                        Y.CurrentNumber = "1";
                    });
                }
            });
            // The parameter is converted to a bool: true confirms a give, false confirms a return.
            // With nothing eligible it returns before any authorization is asked.
            EnsureCommand = new RelayCommand(x =>
            {
                if (Convert.ToBoolean(x))
                {
                    var result = TotalGoods.ToList().FindAll(s => s.CurrentNumber != "0" && s.IsGive);
                    if (!result.Any()) return;
                    // The give right is checked under the "zs" key, and GiveFoods runs only from
                    // the callback. GiveFoods filters again, also dropping items whose
                    // IsNotHistory is true. A selection made only of such items passes this check,
                    // then GiveFoods finds nothing, sends nothing and does not close the window.
                    UserPrivilege.ValidateAuth(PrivilegeGroup.FOOD, "zs", () =>
                    {
                        AuthViewModel = UserPrivilege.AuthViewModel;
                        GiveFoods();
                    });
                    AuthViewModel = UserPrivilege.AuthViewModel;

                }
                else
                {
                    // Only submitted items (IsNotHistory false) that are ticked through
                    // IsCancelGive and have a non-"0" quantity can be returned. They go to
                    // ReturnFoods under the "tc" right.
                    var returnGoods = (from X in HistoryGoods.ToList()
                                       where X.IsNotHistory == false && X.CurrentNumber != "0" && X.IsCancelGive
                                       select X).ToList();
                    if (!returnGoods.Any()) return;
                    UserPrivilege.ValidateAuth(PrivilegeGroup.FOOD, "tc", () =>
                    {
                        AuthViewModel = UserPrivilege.AuthViewModel;
                        ReturnFoods(returnGoods);
                    });
                    AuthViewModel = UserPrivilege.AuthViewModel;
                }
            });

            // Keeps the reason list single-select. Clicking the selected reason clears it;
            // clicking another clears all and selects that one. So at most one reason is selected,
            // which is what GiveFoods and ReturnFoods read with FirstOrDefault. A parameter that
            // is not an OperateReason is ignored.
            reasonSelectedChangedCommand = new RelayCommand(x =>
            {
                var reason = x as OperateReason;
                if (reason == null) return;
                if (reason.IsSelected)
                {
                    reason.IsSelected = false;
                }
                else
                {
                    OperateReasons.ForEach(it => it.IsSelected = false);
                    reason.IsSelected = true;
                }
            });
        }
        #endregion
        #region  获取食物数据 数据相互关联
        /// <summary>
        /// 初始化要赠送的菜品
        /// </summary>
        public void InitEventAggregator()
        {
            // Without MessageObject this does nothing and leaves all lists null. Any exception,
            // including a run-time binding error on the dynamic object, is swallowed, and whatever
            // was set before it stays as it was.
            if (MessageObject == null) return;
            try
            {
                _orderId = MessageObject.OrderId;
                _tmpSeatModel = MessageObject.SeatDTOViewModel;
                var items = MessageObject.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
                if (items == null) return;
                // TempTotalGoods receives field-by-field copies of the items that are not yet
                // given. Unlike TotalGoods, these new objects are not shared with the caller.
                TempTotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
                items.ToList().ForEach(X =>
                {
                    if (!X.IsGive)
                    {
                        TempTotalGoods.Add(new HistoryGoodDTOViewModel
                        {
                            ViewTag = X.ViewTag,
                            IsNotHistory = X.IsNotHistory,
                            Icon = X.Icon,
                            IsGive = X.IsGive,
                            IsCancelGive = X.IsCancelGive,
                            Action = X.Action,
                            AlterPrice = X.AlterPrice,
                            Number = X.Number,
                            CurrentNumber = X.CurrentNumber,
                            GoodId = X.GoodId,
                            GoodSn = X.GoodSn,
                            Id = X.Id,
                            IsHuaCai = X.IsHuaCai,
                            KindId = X.KindId,
                            IsModify = X.IsModify,
                            Huacai_State = X.Huacai_State,
                            Mark = X.Mark,
                            Name = X.Name,
                            Price = X.Price,
                            Status = X.Status,
                            RetailNumber = X.RetailNumber,
                            Goods_type = X.Goods_type,
                            Weight = X.Weight,
                            Chooses = X.Chooses,
                            Unit = X.Unit
                        });
                    }
                });

                // The window always opens in return mode with kitchen printing on and an empty
                // remark.
                ShowExit = true;
                KitchenPrint = true;
                Remark = "";
                // HistoryGoods keeps submitted items (IsNotHistory false) whose Id is not "0".
                // TotalGoods keeps every item not already given, whether submitted or not.
                var items2 = (from x in items.ToList()
                              where x.IsNotHistory == false && x.Id != "0"
                              select x).ToList<HistoryGoodDTOViewModel>();
                TotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>((from x in items.ToList()
                                                                                        where x.IsGive == false
                                                                                        select x).ToList<HistoryGoodDTOViewModel>());
                HistoryGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(items2);

            }
            catch (Exception)
            {
            }
        }


        #endregion
        #region  进行菜品 退菜  赠菜等操作 并写操作日志
        /// <summary>
        ///  修改已点菜单
        /// </summary>
        /// <param name="models"></param>
        /// <param name="comeFrom">来源</param>
        /// <param name="isGive">赠菜 退菜</param>
        /// <param name="bolCheck">历史</param>
        /// <param name="status">厨房打印</param>
        private void ModifyHistory(List<HistoryGoodDTOViewModel> models, string comeFrom, bool isGive = true, bool bolCheck = false, string status = "1")
        {
            // Parameters: isGive picks waiter relation type 1 (give) or 2 (return), bolCheck picks
            // which IsNotHistory value is posted, and status is forwarded as sub_kitch_print.
            // Returns early on an empty list, and again if no item survives the filters below.
            if (!models.Any()) return;
            var goods = new List<OrderGoodDTO>();
            //Step:1 遍历转赠或者退菜的菜品
            foreach (var item in models.Where(x => x.IsNotHistory == bolCheck))
            {
                // Items with no Action are skipped unless Status is exactly the empty string; a
                // null Status also counts as skipped. Items from GiveFoods and ReturnFoods always
                // carry an Action, so none of them are dropped here.
                if (string.IsNullOrEmpty(item.Action) && item.Status != "")
                {
                    continue;
                }
                // A CANCELGIVE item posts its CurrentCancelNumber; every other action posts
                // Number. A null KindId becomes "0" and a null Action becomes "ADD". AlertPrice is
                // "1" only when Icon is "change".
                var good = new OrderGoodDTO
                {
                    GoodsName = item.Name,
                    GoodsId = item.GoodId,
                    KindsId = item.KindId ?? "0",//菜品分类
                    Number = item.Action == "CANCELGIVE" ? item.CurrentCancelNumber : item.Number,
                    Price = item.Price,
                    Mark = item.OperateRemark,
                    IsGive = (item.IsGive) ? "1" : "0",
                    AlertPrice = (item.Icon == "change") ? "1" : "0",
                    SeatId = _tmpSeatModel == null ? "" : _tmpSeatModel.Id,
                    RetailNumber = "0",
                    Id = item.Id,
                    Action = item.Action ?? "ADD",
                    OrderId = _orderId,//订单ID
                    OperateStaffId = item.OperateStaffId,
                    OperateRemark = item.OperateRemark,
                    OperateFrom = item.OperateFrom,
                    OperateUserId = item.OperateUserId,
                    //已选菜品
                    Chooses = item.Chooses != null ? new System.Collections.ObjectModel.ObservableCollection<SetFoodChooseDto>(item.Chooses.Select(f => new SetFoodChooseDto()
                    {
                        Id = f.DetailInfo.Id,
                        Count = int.Parse(f.CountInfo.Count),
                        Name = f.DetailInfo.Name,
                        DetailID = ""
                    })) : null
                };

                goods.Add(good);
            }
            if (!goods.Any()) return;
            strGiveUrl = UrlPathInfo.Instance.ScreenChangeOrderGoods;
            // The goods JSON is URL-encoded into the form body.
            // sub_kitch_print takes the status argument, and staff_id is the current employee.
            string body = string.Format("goods={0}&sub_kitch_print={1}&staff_id={2}",
                System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(goods)), status, EmployeeService.GetStaffId());
            // The request is sent synchronously, so the caller waits for the server's answer.
            // CheckJsonResult decides success and fills strError otherwise.
            JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(strGiveUrl, body);
            string strError;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(json, out strError))
            {
                // The good-list refresh runs only when at least one submitted model has JoinStore
                // set; the order history reload runs on every success.
                if (models != null && models.Any(p => p.JoinStore == true))
                {
                    RefreshGoodListStatus();
                }
                LoadHistoryOrderInfo(_tmpSeatModel, true);

                //更新服务员为绑定菜
                RelateWaiterService.CreateWaiterRelation(models, _orderId, "", "", false, isGive ? 1 : 2);

                //写退菜日志
                #region
                foreach (var good in goods)
                {
                    // One log entry is written per posted dish, with the order id parsed as an
                    // Int32; a non-numeric id throws here. An Action outside GIVE, SUB and
                    // CANCELGIVE still adds an entry, with Type and Content left as the new model
                    // holds them.
                    var operateLogModel = new OperationlogModel();
                    operateLogModel.OperatorId = OperationLogService.GetLoginStuffId();
                    operateLogModel.OrderId = Int32.Parse(_orderId);
                    operateLogModel.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    operateLogModel.ComeFrom = "pc";
                    switch (good.Action)
                    {
                        case "GIVE":
                            operateLogModel.Type = "zc";
                            operateLogModel.Content = string.Format("{0}，赠菜数量：{1}，赠菜原因：{2}", good.GoodsName, good.Number, good.Mark);
                            break;
                        case "SUB":
                            operateLogModel.Type = "tc";
                            operateLogModel.Content = string.Format("{0}，退菜数量：{1}，退菜原因：{2}", good.GoodsName, good.Number, good.Mark);
                            break;
                        case "CANCELGIVE":
                            operateLogModel.Type = "qxzs";
                            operateLogModel.Content = string.Format("{0}，取消赠送数量{1}，取消赠送原因：无", good.GoodsName, good.Number);
                            break;
                    }
                    operateLogModel.AuthorizerId = 0;
                    OperationLogService.Add(operateLogModel);
                }
                #endregion
            }
            else
            {
                // A permission error expects json["data"] to hold a string dictionary with an
                // "alias" key. A null dictionary shows a message and stops. A missing key throws
                // KeyNotFoundException from the indexer.
                if (strError == "没有权限")
                {
                    Dictionary<string, string> ddd = JsonConvert.DeserializeObject<Dictionary<string, string>>(json["data"].ToString());
                    if (ddd == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return;
                    }
                    string strAlias = ddd["alias"];
                    UserLoginViewModel = new UserLoginViewModel() { EatingName = "赠菜验证权限", Alias = strAlias };
                    // The login view model's refresh event is wired to RefreshDatas, which has an
                    // empty body here.
                    UserLoginViewModel.Evt_Refresh += RefreshDatas;
                    UserLoginViewModel.IsShowCreatOrderWindow = true;

                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(strError, "提示");
                }

            }
        }
        private void RefreshDatas()
        {
        }


        /// <summary>
        /// 刷新菜品的状态
        /// </summary>
        private void RefreshGoodListStatus()
        {

        }
        /// <summary>
        /// 刷新已点的菜品
        /// </summary>
        private void LoadHistoryOrderInfo(SeatModel seatmodel, bool isLuoDan)
        {
        }
        /// <summary>
        /// 获取操作退赠菜的工作人员和员工ID
        /// </summary>
        private Tuple<string, string> GetGiveAndReturnGoodsOperator()
        {
            // The worker number is passed only when the dish-waiter relation setting is on;
            // otherwise an empty string goes to the employee lookup.
            string workerNum = "";
            if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
            {
                workerNum = SystemValue.WorkerNum;
            }

            // Uses the account of the user who passed authorization when there is one, otherwise
            // the logged-in user's name. The returned tuple is read as Item1 = operate staff id
            // and Item2 = operate user id.
            string account = AuthViewModel != null ? AuthViewModel.UserAccount : SystemValue.UserName;
            return EmployeeService.GetEmployeeId(workerNum, account);
            //OperateStaffId, OperateUserId
        }

        /// <summary>
        /// 赠菜
        /// </summary>
        private void GiveFoods()
        {
            Tuple<string, string> userIds = GetGiveAndReturnGoodsOperator();

            List<HistoryGoodDTOViewModel> tempgoods = new List<HistoryGoodDTOViewModel>();
            // Only submitted items (IsNotHistory false) that are ticked and have a non-"0"
            // quantity are given. The single selected reason becomes the remark, or an empty
            // string when none is selected.
            var setgivegoods = (from s in TotalGoods.ToList() where s.IsNotHistory == false && s.CurrentNumber != "0" && s.IsGive select s).ToList();
            OperateReason reason = OperateReasons.FirstOrDefault(it => it.IsSelected == true);
            var giveReason = reason == null ? "" : reason.Reason;
            if (setgivegoods.Any())
            {
                setgivegoods.ForEach(x =>
                {
                    // Each given dish becomes a new GIVE entry for the chosen quantity, priced
                    // "0", with its own CurrentNumber set to "0". The source item itself is left
                    // in place.
                    HistoryGoodDTOViewModel temp = new HistoryGoodDTOViewModel
                    {
                        Action = "GIVE",
                        IsGive = true,
                        Number = x.CurrentNumber,
                        Price = "0",
                        AlterPrice = false,
                        IsHuaCai = false,
                        RetailNumber = "0",
                        IsCancelGive = false,
                        KindId = x.KindId,
                        Id = x.Id,
                        GoodId = x.GoodId,
                        Name = x.Name,
                        Status = "",
                        Icon = "give",
                        IsNotHistory = false,
                        CurrentNumber = "0",
                        IsModify = false,
                        OperateFrom = "window",
                        OperateStaffId = userIds.Item1,
                        OperateUserId = userIds.Item2,
                        OperateRemark = giveReason,
                        Goods_type = x.Goods_type,
                        Weight = x.Weight,
                        Chooses = x.Chooses,
                        Unit = x.Unit
                    };
                    // An item with a changed price gets its catalogue sell price back, on both the
                    // source item and the new entry. Example: quantity "2", AlterPrice true, sell
                    // price "38" gives a GIVE entry with Number "2" and Price "38" instead of "0",
                    // and the source item now holds Price "38" with AlterPrice false. If the
                    // lookup returns null, nothing changes and the entry stays at "0".
                    if (x.AlterPrice)
                    {
                        var oldGoods = GoodsDataService.GetGoodById(x.GoodId, true);
                        if (oldGoods != null)
                        {
                            x.Price = oldGoods.SellPrice;
                            x.AlterPrice = false;
                            temp.Price = oldGoods.SellPrice;
                        }
                    }
                    tempgoods.Add(temp);
                }
                );
                // Posted with bolCheck false, which matches every entry built above, and with the
                // default kitchen-print status "1". ModifyHistory reports no result, so the close
                // message below is published whether or not the server accepted the change.
                ModifyHistory(tempgoods, "HistoryGive", true, false);

                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("CloseGiveCancelWin"));
            }
        }
        /// <summary>
        /// 退菜
        /// </summary>
        private void ReturnFoods(List<HistoryGoodDTOViewModel> returnGoods)
        {
            Tuple<string, string> userIds = GetGiveAndReturnGoodsOperator();
            OperateReason reason = OperateReasons.FirstOrDefault(it => it.IsSelected == true);
            var returnReason = reason == null ? "" : reason.Reason;

            // The selected items are changed in place, and they are the caller's own objects. Each
            // becomes a SUB for its chosen quantity, carrying the operator ids and the selected
            // reason, or an empty remark.
            returnGoods.ForEach(x =>
            {
                x.Action = "SUB";
                x.IsGive = false;
                x.Number = x.CurrentNumber;
                x.OperateFrom = "window";
                x.OperateStaffId = userIds.Item1;
                x.OperateUserId = userIds.Item2;
                x.OperateRemark = returnReason;
            });
            // Kitchen printing follows the KitchenPrint tick. As with giving, the window is told
            // to close once ModifyHistory returns, whatever the server answered.
            ModifyHistory(returnGoods, "HistorySub", false, false, KitchenPrint ? "1" : "0");
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("CloseGiveCancelWin"));
        }
        #endregion
    }
}
