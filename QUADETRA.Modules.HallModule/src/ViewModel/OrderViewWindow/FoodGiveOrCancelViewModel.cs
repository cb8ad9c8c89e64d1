/*
 * Drives a window where an operator either gives dishes free of charge or returns dishes already
 * on an order, and reports the result to the caller through a Prism event aggregator. The caller
 * first publishes the order's goods on the SendFoodGiveOrCancelWindowSource token. The
 * subscription fills TotalGoods and HistoryGoods, picks the reply token in strSubscrieFun and
 * switches the window to return mode. CheckChangedCommand switches between give and return mode,
 * which loads the matching reason list and toggles the visibility properties. EnsureCommand checks
 * a privilege, and then GiveFoods or ReturnFoods stamp the operator and the selected reason on the
 * chosen items and publish them on the reply token.
 */
namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    using DtoMapDtoModel;
    using Microsoft.Practices.Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using LorveZo.DataTransportObject.GoodsModel;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using WpfClient.Modules.CommonWindow.ViewModel;

    /// <summary>
    /// MEF creates a new instance for each import, so every window gets its own goods lists, mode
    /// and reply token.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export]
    public class FoodGiveOrCancelViewModel : ScViewModelBase
    {
        #region MyRegion

        #region 依赖
        /// <summary>
        /// Used both to receive the goods list and to publish the give and return results; it is
        /// set once in the constructor.
        /// </summary>
        private IEventAggregator eventAggregator;



        private OrderWaiterRelation _orderWaiterRelationModel;

        public OrderWaiterRelation OrderWaiterRelationModel
        {
            get { return _orderWaiterRelationModel; }
            set
            {
                SetProperty(ref _orderWaiterRelationModel, value, "OrderWaiterRelationModel");
            }
        }

        /// <summary>
        /// Token on which every result message is published; it keeps its initial value until the
        /// first SendFoodGiveOrCancelWindowSource message sets it.
        /// </summary>
        private string strSubscrieFun = string.Empty;

        [ImportingConstructor]
        public FoodGiveOrCancelViewModel(
            IEventAggregator eventAggregator
            )
        {
            this.eventAggregator = eventAggregator;
            // The subscription is registered at construction so the window can receive its goods
            // as soon as the caller publishes them.
            InitEventAggregator();
            InitCommand();

            // The backing field is never assigned before this point, so a new model is always
            // created here.
            if (OrderWaiterRelationModel == null)
            {
                OrderWaiterRelationModel = new OrderWaiterRelation();
            }
            // WorkerNum becomes an empty string when SystemValue.WorkerNum is null or empty.
            OrderWaiterRelationModel.WorkerNum = String.IsNullOrEmpty(SystemValue.WorkerNum) ? "" : SystemValue.WorkerNum;
        }


        /// <summary>
        /// Holds the account that passed the last privilege check; GetGiveAndReturnGoodsOperator
        /// prefers it over the logged-in user name when stamping the operator.
        /// </summary>
        private UserLoginViewModel _authViewModel;

        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set
            {
                SetProperty(ref _authViewModel, value, "AuthViewModel");
            }
        }
        private void InitCommand()
        {
            // The parameter names the mode being switched to: the string GIVETOCANCEL selects
            // return mode, and any other value selects give mode.
            this.CheckChangedCommand = new RelayCommand(x =>
                {
                    if (x.ToString().Equals("GIVETOCANCEL"))
                    {
                        // The label set here is replaced by the ShowExit setter below, which also
                        // loads the refund reasons. Remark is cleared so no text carries over
                        // between modes.
                        this.TabName = "退菜原因：";
                        this.Remark = "";
                        // Clears the give ticks and resets each quantity to 1, so leaving give
                        // mode discards what was ticked there.
                        TotalGoods.ToList().ForEach(Y =>
                            {
                                Y.IsGive = false;
                                Y.CurrentNumber = "1";
                            });
                        // Setting ShowExit to true hides the give list and buttons and shows the
                        // return list and print option. Kitchen printing is switched back on at
                        // every switch into return mode.
                        ShowExit = true;
                        KitchenPrint = true;
                    }
                    else
                    {
                        this.TabName = "赠送原因：";
                        this.Remark = "";
                        ShowSend = true;
                        // Mirrors the return branch: return ticks on history items are cleared and
                        // quantities are reset to 1.
                        HistoryGoods.ToList().ForEach(Y =>
                            {
                                Y.IsCancelGive = false;
                                Y.CurrentNumber = "1";
                            });
                    }
                });
            this.EnsureCommand = new RelayCommand(x =>
                {
                    // True confirms a give and false confirms a return; Convert.ToBoolean accepts
                    // a bool or a string such as "True".
                    if (Convert.ToBoolean(x))
                    {
                        //菜品赠送
                        var giveGoods = TotalGoods.ToList().FindAll(s => s.CurrentNumber != "0" && s.IsGive);
                        // If nothing is ticked with a non-zero quantity, there is no privilege
                        // prompt and no message.
                        if (!giveGoods.Any()) return;
                        // GiveFoods runs only inside the callback, when the check for this
                        // privilege code succeeds. It filters TotalGoods again itself instead of
                        // using giveGoods.
                        UserPrivilege.ValidateAuth(PrivilegeGroup.点菜权限, "zs", () =>
                            {
                                AuthViewModel = UserPrivilege.AuthViewModel;
                                GiveFoods();
                            });
                        // Read inside the callback so the operator lookup in GiveFoods and
                        // ReturnFoods can use the authorising account, and again here afterwards.
                        AuthViewModel = UserPrivilege.AuthViewModel;
                    }
                    else
                    {
                        //退菜处理
                        var returnGoods =
                            HistoryGoods.ToList().FindAll(X => !X.IsNotHistory && X.CurrentNumber != "0" && X.IsCancelGive);
                        // Only items already on the order (IsNotHistory false) can be returned.
                        // Unlike the give branch, this filtered list is passed to ReturnFoods
                        // directly.
                        if (!returnGoods.Any()) return;
                        UserPrivilege.ValidateAuth(PrivilegeGroup.点菜权限, "tc", () =>
                            {
                                AuthViewModel = UserPrivilege.AuthViewModel;
                                ReturnFoods(returnGoods);
                            });
                        AuthViewModel = UserPrivilege.AuthViewModel;
                    }
                });

            // Works like a radio toggle. Clicking the selected reason clears it, and clicking
            // another reason clears all the others first. Through this command at most one reason
            // stays selected, and GiveFoods and ReturnFoods use the first selected one or an empty
            // reason.
            this.reasonSelectedChangedCommand = new RelayCommand(x =>
                {
                    OperateReason _reason = x as OperateReason;
                    if (_reason == null) return;
                    if (_reason.IsSelected)
                    {
                        _reason.IsSelected = false;
                    }
                    else
                    {
                        OperateReasons.ForEach(it => it.IsSelected = false);
                        _reason.IsSelected = true;
                    }
                });
        }


        /// <summary>
        /// 获取操作服务员和操作员
        /// </summary>
        /// <returns></returns>
        private Tuple<string,string> GetGiveAndReturnGoodsOperator()
        {
            // The staff number is sent only when dish-to-waiter linking is enabled in config;
            // otherwise an empty number is passed.
            string workerNum = "";
            if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
            {
                workerNum = SystemValue.WorkerNum;
            }
            // After a privilege check the authorising account is used; without one, the logged-in
            // user name is used.
            string operatorId = AuthViewModel != null ? AuthViewModel.UserAccount : SystemValue.UserName;
            // Both callers use Item1 as OperateStaffId and Item2 as OperateUserId.
            var userIds = EmployeeService.GetEmployeeId(workerNum, operatorId);
            return userIds;
        }


        /// <summary>
        /// 普通消息：操作类型（ADD点菜，GIVE赠送）
        /// </summary>
        private void GiveFoods()
        {
            // Splits the ticked items in two. Items already on the order are sent as new GIVE
            // records in a HistoryGive message. Items not yet on the order are marked in place as
            // given ADD records and sent in an AddGive message. Both messages can go out in one
            // call, HistoryGive first.
            var userIds = GetGiveAndReturnGoodsOperator();


            /* 
            1、  点菜未消费      选中你确定赠送
                 kindId            
            2、  已点赠送        选中你确定赠送
                 kindId
                 Number
            */
            List<HistoryGoodDTOViewModel> tempgoods = new List<HistoryGoodDTOViewModel>();
            // Items already on the order each get a separate GIVE record instead of being changed,
            // so the existing order line stays as it was.
            var notHistoryGoods = TotalGoods.ToList().FindAll(s => !s.IsNotHistory && s.CurrentNumber != "0" && s.IsGive);
            // Takes the selected reason text, or an empty string when no reason is selected.
            OperateReason reason = OperateReasons.FirstOrDefault(it=>it.IsSelected);
            string giveReason = reason != null ? reason.Reason : "";
            if (notHistoryGoods.Any())
            {
                notHistoryGoods.ForEach(x =>
                {
                    // The record carries the ticked quantity as Number, price 0 and CurrentNumber
                    // 0. For example, ticking 2 of a dish sends Number "2" at price "0".
                    var _goodsItem = new HistoryGoodDTOViewModel()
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
                    // For a price-altered item, the record's price is replaced by the catalogue
                    // sell price and the source item loses its altered flag. If the good is not
                    // found, the record keeps price 0.
                    if (x.AlterPrice)
                    {
                        var good = GoodsDataService.GetGoodById(x.GoodId, true);
                        if (good != null)
                        {
                            x.Price = good.SellPrice;
                            x.AlterPrice = false;
                            _goodsItem.Price = good.SellPrice;
                        }
                    }
                    tempgoods.Add(_goodsItem);
                });

                // Published on the reply token chosen from the source message.
                var historyGiveArg = new WpfClientMessageEventArg(strSubscrieFun);
                historyGiveArg.MessageData.Type = "HistoryGive";
                historyGiveArg.MessageData.Data = tempgoods;
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(historyGiveArg);
            }
            /*
           3、未点赠送         选中你确定赠送
                kindId  
                Number
            */
            var giveNotHistoryGoods = TotalGoods.ToList().FindAll(X => X.IsNotHistory && X.CurrentNumber != "0" && X.IsGive);
            // Items not yet on the order are changed in place and sent as additions flagged as
            // given, with Number taken from the ticked quantity.
            if (giveNotHistoryGoods.Any())
            {
                giveNotHistoryGoods.ForEach(x =>
                    {
                        x.Action = "ADD";
                        x.IsGive = true;
                        x.Number = x.CurrentNumber;
                        x.Icon = "give";
                        x.OperateFrom = "window";
                        x.OperateStaffId = userIds.Item1;
                        x.OperateUserId = userIds.Item2;
                        x.OperateRemark = giveReason;
                    });
                var addGiveArg = new WpfClientMessageEventArg(strSubscrieFun);
                addGiveArg.MessageData.Type = "AddGive";
                addGiveArg.MessageData.Data = giveNotHistoryGoods;
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(addGiveArg);
            }
        }

        private void ReturnFoods(List<HistoryGoodDTOViewModel> returnGoods)
        {
            // Uses the same operator lookup as GiveFoods. AuthViewModel must already be set by the
            // privilege callback for the authorising account to be used.
            var userIds = GetGiveAndReturnGoodsOperator();

            OperateReason reason = OperateReasons.FirstOrDefault(it => it.IsSelected);
            string returnReason = reason != null ? reason.Reason : "";

            // Each item is turned into a SUB record in place, with the ticked quantity as Number.
            // The objects in the passed list are what gets published.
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

            var returnArg = new WpfClientMessageEventArg(strSubscrieFun);
            returnArg.MessageData.Type = "HistorySub";
            returnArg.MessageData.Data = returnGoods;
            returnArg.MessageData.Reason = returnReason;
            // The print status is the string 1 when kitchen printing is ticked, otherwise 0. The
            // reason is set on the message itself as well as on each item.
            returnArg.MessageData.PrintStatus = KitchenPrint ? "1" : "0";
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(returnArg);
        }

        private void InitEventAggregator()
        {
            eventAggregator
                .GetEvent<WpfClientMessageEvent>()
                .Subscribe("SendFoodGiveOrCancelWindowSource", args =>
                    {
                        // MessageData is read as a dictionary to test for a Source key, so Source
                        // is only read when it is present.
                        var Data = args.MessageData as IDictionary<string, object>;
                        // Only the HallOrderViewModel source gets the HallViewGiveCancel reply
                        // token. Takeout, snack, any other source and a missing Source all get
                        // GetFoodGiveOrCancelCallBack.
                        if (Data.ContainsKey("Source"))
                        {
                            if (args.MessageData.Source == "HallOrderViewModel")
                            {
                                strSubscrieFun = "HallViewGiveCancel";
                            }
                            else if (args.MessageData.Source == "takeout" || args.MessageData.Source == "snack")
                            {
                                strSubscrieFun = "GetFoodGiveOrCancelCallBack";
                            }
                            else
                            {
                                strSubscrieFun = "GetFoodGiveOrCancelCallBack";
                            }
                        }
                        else
                        {
                            strSubscrieFun = "GetFoodGiveOrCancelCallBack";
                        }
                        // If ItemSource is missing or of another type, the lists and mode are left
                        // unchanged.
                        var goods = args.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
                        if (goods != null)
                        {
                            // Builds fresh field-by-field copies of every item that is not yet
                            // given.
                            TempTotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
                            goods.ToList().ForEach(X =>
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
                            // Each new goods list opens the window in return mode, with kitchen
                            // printing on and an empty remark.
                            ShowExit = true;
                            KitchenPrint = true;
                            Remark = "";
                            // Returnable items are those already on the order with an Id other
                            // than "0", and TotalGoods takes every item not yet given. For
                            // example, with items A (on order, Id 5), B (new, Id 0) and C (on
                            // order, Id 7, given), HistoryGoods gets A and C and TotalGoods gets A
                            // and B.
                            var historyGoods = goods.ToList().FindAll(x => !x.IsNotHistory && x.Id != "0");
                            TotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(goods.ToList().FindAll(x => !x.IsGive));
                            HistoryGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(historyGoods);
                        }
                    }, true);
        }

        #endregion

        /// <summary>
        /// Field-by-field copies of the not-yet-given items from the latest source message.
        /// </summary>
        private SortableObservableCollection<HistoryGoodDTOViewModel> TempTotalGoods;
        private SortableObservableCollection<HistoryGoodDTOViewModel> historegoods;
        private SortableObservableCollection<HistoryGoodDTOViewModel> _totalGoods;
        /// <summary>
        /// Items that can be ticked for giving. The list is replaced as a whole on each source
        /// message and raises change notification only when replaced.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> TotalGoods
        {
            get
            {
                return _totalGoods;
            }

            set
            {
                _totalGoods = value;
                this.RaisePropertyChangedEvent("TotalGoods");
            }
        }
        /// <summary>
        /// Items that can be ticked for returning, replaced as a whole on each source message.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> HistoryGoods
        {
            get
            {
                return historegoods;
            }

            set
            {
                historegoods = value;
                this.RaisePropertyChangedEvent("HistoryGoods");
            }
        }

        private List<OperateReason> operateReasons;

        /// <summary>
        /// Reason list for the current mode, loaded from OperateReasonsService each time a mode is
        /// switched on.
        /// </summary>
        public List<OperateReason> OperateReasons
        {
            get
            {
                return operateReasons;
            }

            set
            {
                operateReasons = value;
                this.RaisePropertyChangedEvent("OperateReasons");
            }
        }

        private string remark;

        public string Remark
        {
            get
            {
                return remark;
            }

            set
            {
                remark = value;
                this.RaisePropertyChangedEvent("Remark");
            }
        }

        private bool showSend;

        /// <summary>
        /// Setting this to true switches the window to give mode: it turns ShowExit off, flips the
        /// five visibility properties, sets the label and reloads the give reasons. Setting it to
        /// false only stores the value, which lets ShowExit clear it without recursion.
        /// </summary>
        public bool ShowSend
        {
            get
            {
                return showSend;
            }

            set
            {
                showSend = value;
                this.RaisePropertyChangedEvent("ShowSend");
                if (value)
                {
                    this.ShowExit = false;
                    this.ShowExitList = Visibility.Collapsed;
                    this.ShowSendList = Visibility.Visible;
                    this.ShowSendBtn = Visibility.Visible;
                    this.ShowExitBtn = Visibility.Collapsed;
                    this.ShowPrint = Visibility.Collapsed;
                    this.TabName = "赠送原因:";
                    this.OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.GiveDish);
                }
            }
        }

        private bool kitchenPrint;

        /// <summary>
        /// Decides the PrintStatus sent with a return.
        /// </summary>
        public bool KitchenPrint
        {
            get
            {
                return kitchenPrint;
            }

            set
            {
                kitchenPrint = value;
                this.RaisePropertyChangedEvent("KitchenPrint");
            }
        }

        private bool showExit;

        /// <summary>
        /// Setting this to true switches to return mode and reloads the refund reasons. It sets
        /// ShowSend to false, whose false branch does nothing, so the two setters never loop.
        /// </summary>
        public bool ShowExit
        {
            get
            {
                return showExit;
            }

            set
            {
                showExit = value;
                this.RaisePropertyChangedEvent("ShowExit");
                if (value)
                {
                    this.ShowSend = false;
                    this.ShowExitList = Visibility.Visible;
                    this.ShowSendList = Visibility.Collapsed;
                    this.ShowSendBtn = Visibility.Collapsed;
                    this.ShowExitBtn = Visibility.Visible;
                    this.ShowPrint = Visibility.Visible;
                    this.TabName = "退菜原因:";
                    this.OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.RefundDish);
                }
            }
        }

        private Visibility showExitList;

        public Visibility ShowExitList
        {
            get
            {
                return showExitList;
            }

            set
            {
                showExitList = value;
                this.RaisePropertyChangedEvent("ShowExitList");
            }
        }
        private Visibility showPrint;

        public Visibility ShowPrint
        {
            get
            {
                return showPrint;
            }

            set
            {
                showPrint = value;
                this.RaisePropertyChangedEvent("ShowPrint");
            }
        }
        private Visibility showExitBtn;

        public Visibility ShowExitBtn
        {
            get
            {
                return showExitBtn;
            }

            set
            {
                showExitBtn = value;
                this.RaisePropertyChangedEvent("ShowExitBtn");
            }
        }

        private Visibility showSendList;

        public Visibility ShowSendList
        {
            get
            {
                return showSendList;
            }

            set
            {
                showSendList = value;
                this.RaisePropertyChangedEvent("ShowSendList");
            }
        }

        private Visibility showSendBtn;

        public Visibility ShowSendBtn
        {
            get
            {
                return showSendBtn;
            }

            set
            {
                showSendBtn = value;
                this.RaisePropertyChangedEvent("ShowSendBtn");
            }
        }
        private string tabname;

        public string TabName
        {
            get
            {
                return tabname;
            }

            set
            {
                tabname = value;
                this.RaisePropertyChangedEvent("TabName");
            }
        }
        /// <summary>
        /// A parameter of true gives the ticked items; false returns them.
        /// </summary>
        public ICommand EnsureCommand { get; set; }
        public ICommand CheckChangedCommand { get; set; }

        /// <summary>
        /// The parameter is the clicked OperateReason; any other value is ignored.
        /// </summary>
        public ICommand reasonSelectedChangedCommand { get; set; }
        #endregion
    }


}
