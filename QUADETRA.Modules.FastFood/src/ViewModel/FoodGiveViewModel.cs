/*
 * Runs a window for giving away or returning dishes on an order. A message on the event aggregator
 * supplies the dish rows. They are split into TotalGoods (rows not yet given) and HistoryGoods
 * (stored rows whose Id is not 0), and the message may switch the window into return mode.
 * CheckChangedCommand moves between give mode and return mode through the ShowSend and ShowExit
 * setters, which also reload the reason list. EnsureCommand collects the ticked rows and checks
 * the user's privilege. GiveFoods or ReturnFoods then rewrites those rows and publishes them under
 * the subscriber name taken from the incoming message.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

#endregion using

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// NonShared makes the container build a fresh view model, with its own event subscription from
    /// the constructor, for each import.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FoodGiveViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Name carried by every outgoing message. It is empty until the first
        /// SendFoodGiveWindowSource message arrives and sets it.
        /// </summary>
        private string strSubscrieFun = string.Empty;

        private SortableObservableCollection<HistoryGoodDTOViewModel> TempTotalGoods;
        /// <summary>
        /// Last list published as HistoryGive or HistorySub, replaced on each give or return.
        /// </summary>
        private SortableObservableCollection<HistoryGoodDTOViewModel> FinalHistoryModifyGoods;
        /// <summary>
        /// Last list published as AddGive, replaced on each give.
        /// </summary>
        private SortableObservableCollection<HistoryGoodDTOViewModel> FinalAddModifyGoods;
        private SortableObservableCollection<HistoryGoodDTOViewModel> goods;
        private SortableObservableCollection<HistoryGoodDTOViewModel> historegoods;
        private string remark;
        private bool showSend;
        private bool kitchenPrint;
        private bool showExit;
        private Visibility showExitList;
        private Visibility showExitBtn;
        private Visibility showSendList;
        private Visibility showSendBtn;
        private string tabname;
        /// <summary>
        /// Reasons for the current mode, reloaded from OperateReasonsService whenever ShowSend or
        /// ShowExit is set true.
        /// </summary>
        private List<OperateReason> operateReasons;

        [ImportingConstructor]
        public FoodGiveViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // Starts in give mode before any message arrives: the ShowSend setter sets the
            // give-mode visibilities and loads the give-dish reasons.
            ShowSend = true;
            InitEventAggregator();
            InitCommand();
        }

        #region 账号验证处理

        private UserLoginViewModel _authViewModel;

        /// <summary>
        /// Holds the login view model copied from UserPrivilege after a privilege check.
        /// GetGiveAndReturnGoodsOperator takes the operator account from it and falls back to
        /// SystemValue.UserName when it is null.
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value, "AuthViewModel"); }
        }

        #endregion 账号验证处理

        private void InitCommand()
        {
            // The command parameter selects the mode: GIVETOCANCEL switches to return mode, and
            // any other value switches to give mode. A null parameter throws at ToString.
            CheckChangedCommand = new RelayCommand(X =>
            {
                if (X.ToString().Equals("GIVETOCANCEL"))
                {
                    // This label is overwritten below when the ShowExit setter assigns its own
                    // TabName.
                    TabName = "退菜原因：";
                    Remark = "";

                    // Clears every give tick and resets each quantity to one, so that rows chosen
                    // in give mode are not carried into a later give.
                    TotalGoods.ToList().ForEach(Y =>
                    {
                        Y.IsGive = false;
                        Y.CurrentNumber = "1";
                    });
                    // Setting ShowExit true also sets ShowSend false, flips the list and button
                    // visibilities, and reloads the refund-dish reasons, dropping any reason
                    // selection.
                    ShowExit = true;
                    ShowPrint = Visibility.Visible;
                    // Kitchen printing is switched on each time return mode is entered;
                    // ReturnFoods sends this value as PrintStatus.
                    KitchenPrint = true;
                }
                else
                {
                    TabName = "赠送原因：";
                    Remark = "";
                    // The ShowSend = true assignment below collapses ShowPrint again and replaces
                    // TabName and the reason list.
                    ShowPrint = Visibility.Collapsed;
                    // Clears the return ticks on the stored rows and resets their quantities to
                    // one.
                    HistoryGoods.ToList().ForEach(Y =>
                    {
                        Y.IsCancelGive = false;
                        Y.CurrentNumber = "1";
                    });
                    ShowSend = true;
                }
            });

            EnsureCommand = new RelayCommand(x =>
            {
                // GIVE confirms a gift; any other parameter confirms a return.
                if (x.ToString().Equals("GIVE"))
                {
                    // Only used to stop early when no row is ticked with a nonzero quantity;
                    // GiveFoods queries TotalGoods again when it runs.
                    var TempGiveGoods = TotalGoods.ToList().FindAll(s => s.CurrentNumber != "0" && s.IsGive == true);
                    if (!TempGiveGoods.Any())
                        return;
 
                    Action give = GiveFoods;
                    // Hands GiveFoods to UserPrivilege.ValidateAuth as the action tied to
                    // privilege code zs of the dish group.
                    UserPrivilege.ValidateAuth(PrivilegeGroup.Dish, "zs", give, null);
                    // Copies whatever login view model UserPrivilege now holds into AuthViewModel.
                    AuthViewModel = UserPrivilege.AuthViewModel;
                }
                else
                {
                    // Only stored rows (IsNotHistory false) with a nonzero quantity and a return
                    // tick qualify. The list is captured here and passed to ReturnFoods when the
                    // callback runs.
                    var returnGoods = HistoryGoods.ToList().FindAll(X => !X.IsNotHistory && X.CurrentNumber != "0" && X.IsCancelGive == true);
                    if (!returnGoods.Any())
                        return;

                    // AuthViewModel is refreshed inside the callback before ReturnFoods, because
                    // GetGiveAndReturnGoodsOperator, reached from ReturnFoods, reads the operator
                    // account from it.
                    Action returnFrood = () =>
                                             {
                                                 AuthViewModel = UserPrivilege.AuthViewModel;
                                                 ReturnFoods(returnGoods);
                                             };

                    UserPrivilege.ValidateAuth(PrivilegeGroup.Dish, "tc", returnFrood, null);
                    AuthViewModel = UserPrivilege.AuthViewModel;
                }
            });

            // Makes the reason list act as single-select. Clicking the selected reason clears it;
            // clicking another clears all of them and selects the clicked one. GiveFoods and
            // ReturnFoods take the first selected reason.
            reasonSelectedChangedCommand = new RelayCommand(x =>
                                                                {
                                                                    var operate = x as OperateReason;
                                                                    // Ignores parameters that are not an OperateReason,
                                                                    // including null.
                                                                    if (operate == null) return;

                                                                    if (operate.IsSelected == true)
                                                                        operate.IsSelected = false;
                                                                    else
                                                                    {
                                                                        OperateReasons.ForEach(it => it.IsSelected = false);
                                                                        operate.IsSelected = true;
                                                                    }
                                                                });
        }

        /// <summary>
        /// Handles ticked rows in two groups. Each stored row gets a separate zero-price GIVE entry
        /// and keeps the remaining quantity. Rows not yet stored are themselves turned into given
        /// ADD rows. Each group is published only if it is non-empty.
        /// </summary>
        private void GiveFoods()
        {
            //原菜品赠送状态改变，不可更改
            var historyGoods = TotalGoods.ToList().FindAll(X => !X.IsNotHistory && X.CurrentNumber != "0" && X.IsGive == true);

            // The selected reason text goes into OperateRemark, or an empty string when none is
            // selected; the free-text Remark goes into Mark.
            var reason = OperateReasons.FirstOrDefault(it => it.IsSelected);
            var giveReason = reason != null ? reason.Reason : "";

            SortableObservableCollection<HistoryGoodDTOViewModel> tempgoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            historyGoods.ToList().ForEach(X =>
            {
                // The new entry copies identity fields from the stored row. It carries the given
                // quantity in Number, with Price 0 and CurrentNumber 0.
                HistoryGoodDTOViewModel TempAdd = new HistoryGoodDTOViewModel
                {
                    Action = "GIVE",
                    AlterPrice = false,
                    Chooses = X.Chooses,
                    CurrentNumber = "0",
                    GoodId = X.GoodId,
                    Goods_type = X.Goods_type,
                    Icon = "give",
                    Id = X.Id,
                    IsCancelGive = false,
                    IsGive = true,
                    IsHuaCai = false,
                    IsModify = false,
                    IsNotHistory = false,
                    KindId = X.KindId,
                    Mark = Remark,
                    Name = X.Name,
                    Number = X.CurrentNumber,
                    OperateRemark = giveReason,
                    Price = "0",
                    RetailNumber = "0",
                    Status = "",
                    Unit = X.Unit,
                    ChooseGoodsDetail = X.ChooseGoodsDetail
                };

                // Subtracts the given quantity from the stored row: Number 5 with CurrentNumber 2
                // leaves 3. int.Parse throws if either string is not an integer.
                X.Number = (int.Parse(X.Number) - int.Parse(X.CurrentNumber)).ToString();

                tempgoods.Add(TempAdd);
            });

            // The published HistoryGive list holds the new GIVE entries, not the shortened stored
            // rows.
            FinalHistoryModifyGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(tempgoods.ToList());

            if (FinalHistoryModifyGoods.Count > 0)
            {
                WpfClientMessageEvent modifyEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                WpfClientMessageEventArg modifyArg = new WpfClientMessageEventArg(strSubscrieFun);
                modifyArg.MessageData.Type = "HistoryGive";
                modifyArg.MessageData.Data = FinalHistoryModifyGoods;
                modifyEvent.Publish(modifyArg);
            }

            //可修改赠送状态的菜品
            var notHistory = TotalGoods.ToList().FindAll(X => X.IsNotHistory && X.CurrentNumber != "0" && X.IsGive == true);
            // Rows not yet stored are changed in place and keep only the ticked quantity: a row of
            // 5 with 2 ticked becomes a given row of 2.
            notHistory.ToList().ForEach(x =>
            {
                x.Action = "ADD";
                x.IsGive = true;
                x.Number = x.CurrentNumber;
                x.Icon = "give";
                x.Mark = Remark;
            });
            FinalAddModifyGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(notHistory);
            if (FinalAddModifyGoods.Count > 0)
            {
                WpfClientMessageEvent invateEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                WpfClientMessageEventArg invateArg = new WpfClientMessageEventArg(strSubscrieFun);
                invateArg.MessageData.Type = "AddGive";
                invateArg.MessageData.Data = FinalAddModifyGoods;
                invateEvent.Publish(invateArg);
            }
        }

        /// <summary>
        /// Rewrites each chosen stored row in place as a SUB of its ticked quantity, stamped with
        /// operator ids, source window and reason, then publishes the rows under HistorySub. There
        /// is no empty check here, because EnsureCommand has already returned when the list is
        /// empty.
        /// </summary>
        private void ReturnFoods(List<HistoryGoodDTOViewModel> returnGoods)
        {
            // Looked up once, so every returned row gets the same staff and user ids.
            var operators = GetGiveAndReturnGoodsOperator();

            var reason = OperateReasons.FirstOrDefault(it => it.IsSelected);
            var returnReason = reason != null ? reason.Reason : "";

            returnGoods.ToList().ForEach(x =>
            {
                x.Action = "SUB";
                x.IsGive = false;
                x.Number = x.CurrentNumber;
                x.OperateFrom = "window";
                x.OperateStaffId = operators.Item1;
                x.OperateUserId = operators.Item2;
                x.OperateRemark = returnReason;
            });
            FinalHistoryModifyGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(returnGoods.ToList());

            WpfClientMessageEvent modifyEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg modifyArg = new WpfClientMessageEventArg(strSubscrieFun);
            modifyArg.MessageData.Type = "HistorySub";
            modifyArg.MessageData.Data = FinalHistoryModifyGoods;
            // The free-text remark travels as Reason on the message, while the selected reason
            // stays in each row's OperateRemark.
            modifyArg.MessageData.Reason = Remark;
            // PrintStatus is 1 when kitchen printing is ticked, else 0.
            modifyArg.MessageData.PrintStatus = KitchenPrint ? "1" : "0";
            modifyEvent.Publish(modifyArg);
        }

        /// <summary>
        /// Returns the pair from EmployeeService.GetEmployeeId; ReturnFoods uses Item1 as the staff
        /// id and Item2 as the user id. The worker number is passed only when the dish-waiter
        /// relation setting is on, otherwise an empty string.
        /// </summary>
        private Tuple<string, string> GetGiveAndReturnGoodsOperator()
        {
            var workerNo = "";

            if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
            {
                workerNo = SystemValue.WorkerNum;
            }

            // Prefers the account from the last privilege check, else the logged-in user name.
            var account = (AuthViewModel != null) ? AuthViewModel.UserAccount : SystemValue.UserName;

            var operators = EmployeeService.GetEmployeeId(workerNo, account);

            return operators;
        }

        #region 注册事件

        private void InitEventAggregator()
        {
            // Each message sets the reply name, may switch the mode, and rebuilds both lists from
            // its ItemSource.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendFoodGiveWindowSource", A =>
            {
                var tempmes = A.MessageData as IDictionary<string, object>;
                strSubscrieFun = "GetFoodGiveCallBack";
                // Checks for the key first, so a message without IsModifyConsumption leaves the
                // current mode unchanged.
                if (tempmes.ContainsKey("IsModifyConsumption"))
                {
                    bool NoPaid = A.MessageData.IsModifyConsumption;
                    // True enters return mode with the exit button shown; false enters give mode
                    // and hides the exit button.
                    if (NoPaid)
                    {
                        ShowExit = true;
                        ShowPrint = Visibility.Visible;
                        ShowExitBtn = Visibility.Visible;
                    }
                    else
                    {
                        ShowSend = true;
                        ShowPrint = Visibility.Collapsed;
                        ShowExitBtn = Visibility.Collapsed;
                    }
                }

                // A missing or differently typed ItemSource stops here, after any mode change but
                // before the lists are replaced.
                var itemSource = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
                if (itemSource == null)
                    return;
                TempTotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
                itemSource.ToList().ForEach(X =>
                {
                    if (!X.IsGive)
                    {
                        TempTotalGoods.Add(new HistoryGoodDTOViewModel()
                        {
                            Action = X.Action,
                            AlterPrice = X.AlterPrice,
                            Chooses = X.Chooses,
                            CurrentNumber = X.CurrentNumber,
                            GoodId = X.GoodId,
                            Goods_type = X.Goods_type,
                            GoodSn = X.GoodSn,
                            Huacai_State = X.Huacai_State,
                            Icon = X.Icon,
                            Id = X.Id,
                            IsCancelGive = X.IsCancelGive,
                            IsGive = X.IsGive,
                            IsHuaCai = X.IsHuaCai,
                            IsModify = X.IsModify,
                            IsNotHistory = X.IsNotHistory,
                            KindId = X.KindId,
                            Mark = X.Mark,
                            Name = X.Name,
                            Number = X.Number,
                            Price = X.Price,
                            RetailNumber = X.RetailNumber,
                            Status = X.Status,
                            Unit = X.Unit,
                            ViewTag = X.ViewTag,
                            ChooseGoodsDetail = X.ChooseGoodsDetail
                        });
                    }
                });
                // Each new list turns kitchen printing on and clears the remark.
                KitchenPrint = true;
                Remark = "";
                // HistoryGoods holds stored rows whose Id is not 0, whether given or not;
                // TotalGoods holds every row not yet given.
                var temps = itemSource.ToList().FindAll(x => !x.IsNotHistory && x.Id != "0");
                TotalGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(itemSource.ToList().FindAll(x =>
                                                                                                    x.IsGive == false));
                HistoryGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(temps);
            }, true);
        }

        #endregion 注册事件

        #region 属性变化

        /// <summary>
        /// Replaced wholesale on each message; the setter raises change notification for the
        /// collection reference only.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> TotalGoods
        {
            get { return goods; }
            set
            {
                goods = value;
                RaisePropertyChangedEvent("TotalGoods");
            }
        }

        public SortableObservableCollection<HistoryGoodDTOViewModel> HistoryGoods
        {
            get { return historegoods; }
            set
            {
                historegoods = value;
                RaisePropertyChangedEvent("HistoryGoods");
            }
        }

        public string Remark
        {
            get { return remark; }
            set
            {
                remark = value;
                RaisePropertyChangedEvent("Remark");
            }
        }

        /// <summary>
        /// ShowSend and ShowExit exclude each other only when set true: setting one true sets the
        /// other false, while setting either false changes nothing else. Each true assignment
        /// reloads the give-dish reasons, dropping any selection.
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
                    ShowExitList = Visibility.Collapsed;
                    ShowSendList = Visibility.Visible;
                    ShowSendBtn = Visibility.Visible;
                    ShowExitBtn = Visibility.Collapsed;
                    ShowPrint = Visibility.Collapsed;
                    TabName = "赠送原因:";

                    OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.GiveDish);
                }
            }
        }

        public bool KitchenPrint
        {
            get { return kitchenPrint; }
            set
            {
                kitchenPrint = value;
                RaisePropertyChangedEvent("KitchenPrint");
            }
        }

        /// <summary>
        /// Return-mode counterpart of ShowSend, loading the refund-dish reasons when set true.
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
                    ShowExitList = Visibility.Visible;
                    ShowSendList = Visibility.Collapsed;
                    ShowSendBtn = Visibility.Collapsed;
                    ShowExitBtn = Visibility.Visible;
                    ShowPrint = Visibility.Visible;
                    TabName = "退菜原因:";

                    OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.RefundDish);
                }
            }
        }

        public Visibility ShowExitList
        {
            get { return showExitList; }
            set
            {
                showExitList = value;
                RaisePropertyChangedEvent("ShowExitList");
            }
        }

        /// <summary>
        /// Starts collapsed; the print option is made visible only by return mode.
        /// </summary>
        private Visibility showPrint = Visibility.Collapsed;

        public Visibility ShowPrint
        {
            get { return showPrint; }
            set
            {
                showPrint = value;
                RaisePropertyChangedEvent("ShowPrint");
            }
        }

        public Visibility ShowExitBtn
        {
            get { return showExitBtn; }
            set
            {
                showExitBtn = value;
                RaisePropertyChangedEvent("ShowExitBtn");
            }
        }

        public Visibility ShowSendList
        {
            get { return showSendList; }
            set
            {
                showSendList = value;
                RaisePropertyChangedEvent("ShowSendList");
            }
        }

        public Visibility ShowSendBtn
        {
            get { return showSendBtn; }
            set
            {
                showSendBtn = value;
                RaisePropertyChangedEvent("ShowSendBtn");
            }
        }

        public string TabName
        {
            get { return tabname; }
            set
            {
                tabname = value;
                RaisePropertyChangedEvent("TabName");
            }
        }

        /// <summary>
        /// Replaced rather than edited when the mode changes; selection state lives on the
        /// OperateReason items themselves.
        /// </summary>
        public List<OperateReason> OperateReasons
        {
            get { return operateReasons; }
            set
            {
                operateReasons = value;
                RaisePropertyChangedEvent("OperateReasons");
            }
        }

        #endregion 属性变化

        #region 命令

        /// <summary>
        /// Parameter GIVE confirms a gift, any other value a return; the handler is built in
        /// InitCommand.
        /// </summary>
        public ICommand EnsureCommand { get; set; }

        public ICommand CheckChangedCommand { get; set; }

        public ICommand reasonSelectedChangedCommand { get; set; }

        #endregion 命令

      }
}
