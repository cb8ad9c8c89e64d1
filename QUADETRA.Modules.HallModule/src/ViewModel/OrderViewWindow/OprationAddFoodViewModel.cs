/*
 * Edits one ordered dish in a dialog. A "SendOprationAddFoodWindowSource" message delivers the
 * item; the handler snapshots its starting values, resets the tab, status-colour, weight and
 * set-menu state, and loads the dish's remark options in the background. The user changes
 * quantity, price, remarks, status or weight through the commands, and a weighing scale can feed
 * readings into the weight. On confirm, EnsureCurrentGoodCommand compares the item with the
 * snapshot, applies the price and gift rules, rebuilds the remark text and status code, closes the
 * scale and publishes "Modify". The Modify, CancelAddGive and Delete replies all go out under the
 * callback key chosen when the item arrived, so an item must have been opened before they carry a
 * key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.ViewModel.SetChooser;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using System.Reactive.Linq;
using DtoMapDtoModel;

namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// MEF exports this with NonShared policy, so each import gets its own instance. The
    /// constructor subscribes that instance to the aggregator, so it handles open and hide messages
    /// from the moment it exists.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OprationAddFoodViewModel : ScViewModelBase
    {
        /// <summary>
        /// Carries the incoming open and hide messages and every outgoing reply. All of them use
        /// the WpfClientMessageEvent type and are told apart only by their string key.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Used only by InitData, which reads the remark list for a goods id.
        /// </summary>
        private readonly GoodsDataService _service;


        #region 属性

        UserLoginViewModel _authViewModel;

        /// <summary>
        /// Copied from UserPrivilege.AuthViewModel right after a price-change check is started, so
        /// the view can bind to what that check exposes.
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value); }
        }

        private List<OperateReason> operateReasons;

        /// <summary>
        /// Replaced each time AlterPriceVisible is set, and that happens on every item open. The
        /// reason command keeps at most one entry selected, and confirm stores the first selected
        /// reason's text as the operate remark.
        /// </summary>
        public List<OperateReason> OperateReasons
        {
            get { return operateReasons; }
            set { operateReasons = value; RaisePropertyChangedEvent("OperateReasons"); }
        }

        /// <summary>
        /// 回调函数
        /// </summary>
        private string strReturnFun = string.Empty;

        #endregion

        /// <summary>
        /// Lock taken by the whole EnsureCurrentGoodCommand body, so two confirms on this instance
        /// cannot interleave their reads of the model and their publishes.
        /// </summary>
        private readonly object obj = new object();
        [ImportingConstructor]
        public OprationAddFoodViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // Subscriptions are made before the commands and the service exist. They only act when
            // a message arrives, and by then the constructor has finished and _service is
            // assigned.
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();
            InitCommand();
            // The status tab starts visible; a "HideStatusTab" message collapses it.
            StatusVisible = Visibility.Visible;
            _service = new GoodsDataService();
        }

        /// <summary>
        /// 初始化所有的命令
        /// </summary>
        private void InitCommand()
        {
            // HideAllTab runs first so only the requested panel ends up visible. "foodset" turns
            // on the set panel flag rather than a Visibility, and any unrecognised parameter falls
            // back to the status tab.
            TabChange = new RelayCommand(x =>
            {
                HideAllTab();
                switch (x.ToString())
                {
                    case "order":
                        OrderShow = Visibility.Visible;
                        break;
                    case "mark":
                        MarkShow = Visibility.Visible;
                        break;
                    case "price":
                        PriceShow = Visibility.Visible;
                        break;
                    case "cancelsend":
                        CancelSendShow = Visibility.Visible;
                        break;
                    case "weight":
                        WeightShow = Visibility.Visible;
                        break;
                    case "foodset":
                        IsFoodSetActive = true;
                        break;
                    default:
                        StatusShow = Visibility.Visible;
                        break;
                }
            });

            /* 加减菜品数量 */
            ChangeNumberCommand = new ActionCommand(x =>
            {
                // Counting only works while the order tab is showing. CurrentNumber is reset to
                // "0" on each open, so it holds only the amount entered in this dialog: "+" twice
                // gives "2", and "-" at "0" is clamped and stays "0".
                if (OrderShow != Visibility.Visible) return;

                if (x.ToString() == "+")
                {
                    GoodDTOViewModel.CurrentNumber = (Convert.ToInt32(GoodDTOViewModel.CurrentNumber) + 1).ToString();
                }
                else if (x.ToString() == "-")
                {
                    int result = Convert.ToInt32(GoodDTOViewModel.CurrentNumber) - 1;
                    if (result < 0)
                        result = 0;

                    GoodDTOViewModel.CurrentNumber = result.ToString();
                }
            });

            /* 选中备注项改变 */
            SelectedChangedCommand = new RelayCommand(x =>
            {
                // Anything that is not a RemarkDTOViewModel is ignored. Only the IsSelected flag
                // flips here; the remark text is built from these flags on confirm.
                var model = x as RemarkDTOViewModel;

                if (model == null)
                    return;

                model.IsSelected = !model.IsSelected;

            });

            /* 选中改价理由改变 */
            reasonSelectedChangedCommand = new RelayCommand(x =>
            {
                // Works as a single-select toggle. Clicking the selected reason clears it;
                // clicking another clears every reason and selects only that one. This keeps at
                // most one selected when confirm reads the first selected reason.
                var model = x as OperateReason;
                if (model == null)
                    return;
                if (model.IsSelected)
                {
                    model.IsSelected = false;
                }
                else
                {
                    OperateReasons.ForEach(it => it.IsSelected = false);
                    model.IsSelected = true;
                }

            });

            // Only ever turns a colour on. Each Background setter greys the other five when one
            // becomes "SkyBlue", so at most one status is highlighted. Repeating a click keeps the
            // highlight, and an unknown parameter changes nothing.
            SetStatus = new RelayCommand(X =>
            {
                if (X.ToString() == "jiqi")
                {
                    JiQiBackground = "SkyBlue";

                }
                else if (X.ToString() == "jiaoqi")
                {
                    JiaoQiBackground = "SkyBlue";
                }
                else if (X.ToString() == "jiaji")
                {
                    JiaJiBackground = "SkyBlue";
                }
                else if (X.ToString() == "alljiqi")
                {
                    AllJiQiBackground = "SkyBlue";

                }
                else if (X.ToString() == "alljiaoqi")
                {
                    AllJiaoQiBackground = "SkyBlue";
                }
                else if (X.ToString() == "alljiaji")
                {
                    AllJiaJiBackground = "SkyBlue";
                }

            });

            EnsureCurrentGoodCommand = new RelayCommand(() =>
            {
                lock (obj)
                {
                    var model = GoodDTOViewModel;

                    // For a set item the chooser must report CanCommit. Otherwise a message is
                    // shown and confirm stops before anything is changed or published.
                    if (ShowFoodSet)
                    {
                        if (!FoodSetViewModel.CanCommit)
                        {
                            HttpBaseHelper.Instance.ShowMessage("请正确选择套餐", "提示");
                            return;
                        }
                    }

                    // Runs for any item while the chooser still holds a FoodSet. The open handler
                    // clears FoodSet for non-set items, so a previous item's set is not applied
                    // here. GoodId must parse as an int.
                    if (FoodSetViewModel != null && FoodSetViewModel.FoodSet != null)
                    {
                        model.ChooseGoodsDetail = SetChooserService.GetComponentGoods(int.Parse(model.GoodId), FoodSetViewModel.FoodSet.Children);
                    }
                    // Cancelling a gift needs both the gift flag on the item and the cancel box
                    // ticked. The gift flag and icon are cleared, and "CancelAddGive" is published
                    // with the model before the Modify reply further down.
                    if (model.IsGive && IsCancelGive)
                    {
                        model.Icon = "none";
                        model.IsGive = false;
                        var cancelGiveArg = new WpfClientMessageEventArg(strReturnFun);
                        cancelGiveArg.MessageData.Type = "CancelAddGive";
                        cancelGiveArg.MessageData.Data = model;
                        _eventAggregator.GetEvent<WpfClientMessageEvent>()
                            .Publish(cancelGiveArg);
                    }

                    // Compares the item with the open-time snapshot. A different price, mark or
                    // cancel count, or any CurrentNumber other than "0", sets IsModify. Example:
                    // snapshot price "20" and model price "18" also enters the price branch.
                    if (TempGoodDTOViewModel.Price != model.Price ||
                        model.CurrentNumber != "0" ||  //现在对改价或者改数量来临时做标记，而后台该类只允许改变now_num。
                        TempGoodDTOViewModel.Mark != model.Mark ||
                        TempGoodDTOViewModel.CurrentCancelNumber != model.CurrentCancelNumber)
                    {
                        model.IsModify = true;

                        if (TempGoodDTOViewModel.Price != model.Price)
                        {
                            // With AlterPriceCheck on, the change goes through
                            // UserPrivilege.ValidateAuth with two callbacks. alterCash sets the
                            // "change" icon and AlterPrice and stores the selected reason (empty
                            // when none); cancelMindChange puts the snapshot price back.
                            if (AlterPriceCheck)
                            {
                                Action alterCash = () =>
                                {
                                    model.Icon = "change";
                                    model.AlterPrice = true;
                                    var reason = OperateReasons.FirstOrDefault(it => it.IsSelected);
                                    string reasonstr = reason != null ? reason.Reason : "";
                                    model.OperateRemark = reasonstr;
                                };
                                Action cancelMindChange = () => { model.Price = TempGoodDTOViewModel.Price; };

                                UserPrivilege.ValidateAuth(PrivilegeGroup.ChangeFoodPrice, "lsgj", alterCash,
                                    cancelMindChange);
                                // 赋值
                                AuthViewModel = UserPrivilege.AuthViewModel;
                            }
                            else
                            {
                                // Without AlterPriceCheck an edited price is discarded and the
                                // snapshot price restored.
                                model.Price = TempGoodDTOViewModel.Price;
                            }
                        }

                    }

                    // Checked after the price handling. If the price is still empty, a message is
                    // shown and nothing is published.
                    if (string.IsNullOrEmpty(model.Price))
                    {
                        HttpBaseHelper.Instance.ShowMessage("临时单价不能为空", "提示");
                        return;
                    }

                    // IsModify is cleared before the reply is built.
                    model.IsModify = false;
                    // Rebuilds the remark text as each selected remark name followed by ";", then
                    // the free text. Example: selected "A" and "B" with Mark "x" gives "A;B;x".
                    // This is the form the open handler splits back apart.
                    string tempmark = "";
                    if (RemarkArrayDTOList != null)
                    {
                        RemarkArrayDTOList.ToList().ForEach(s =>
                       {
                           if (s.IsSelected)
                           {
                               tempmark += s.Name + ";";
                           }
                       });
                    }

                    model.Mark = tempmark + Mark;
                    // For set items the text is the chooser's remarks plus the free text, so
                    // selected remark names are dropped.
                    if (ShowFoodSet)
                    {
                        model.Mark = SetChooserService.GetRemarks(FoodSetViewModel.FoodSet) + Mark;
                    }

                    // An empty weight is sent as "0".
                    if (model.Weight == "")
                    {
                        model.Weight = "0";
                    }
                    // Maps the single highlighted colour to a status code. The three per-item
                    // colours are checked before the three whole-table ones, and no highlight
                    // leaves the status empty.
                    string status = string.Empty;
                    if (JiQiBackground == "SkyBlue")
                    {
                        status = "ji_qi";
                    }
                    else if (JiaoQiBackground == "SkyBlue")
                    {
                        status = "jiao_qi";
                    }
                    else if (JiaJiBackground == "SkyBlue")
                    {
                        status = "jia_ji";
                    }
                    else if (AllJiQiBackground == "SkyBlue")
                    {
                        status = "desk_ji_qi";
                    }
                    else if (AllJiaoQiBackground == "SkyBlue")
                    {
                        status = "desk_jiao_qi";
                    }
                    else if (AllJiaJiBackground == "SkyBlue")
                    {
                        status = "desk_jia_ji";
                    }

                    //关闭称重
                    MiviDor.DZC.DZCHandler.Instance.Close();
                    // The reply carries the model and the status code and is sent under the
                    // callback key from the open message. The scale, opened for weighed items, is
                    // closed just before it.
                    var modifyArg = new WpfClientMessageEventArg(strReturnFun);
                    modifyArg.MessageData.Type = "Modify";
                    modifyArg.MessageData.Data = model;
                    modifyArg.MessageData.Status = status;
                    _eventAggregator.GetEvent<WpfClientMessageEvent>()
                        .Publish(modifyArg);

                }

            });

            RemoveCurrentGoodCommand = new RelayCommand(x =>
            {
                // Publishes the command parameter, not GoodDTOViewModel. A parameter of any other
                // type is sent as null data.
                var deleteArg = new WpfClientMessageEventArg(strReturnFun);
                deleteArg.MessageData.Type = "Delete";
                deleteArg.MessageData.Data = x as HistoryGoodDTOViewModel;
                _eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(deleteArg);
            });
        }

      
        /// <summary>
        /// 初始化事件代理
        /// </summary>
        private void InitEventAggregator()
        {
            // Collapses the status tab for this instance; nothing here makes it visible again.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HideStatusTab", A =>
            {
                StatusVisible = Visibility.Collapsed;
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendOprationAddFoodWindowSource", A =>
            {
                // Marshals the open handling onto the UI dispatcher at Send priority, so the
                // bound-property changes happen on the UI thread whichever thread published.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
               (Action)(() =>
               {
                   HideAllTab();
                   OrderShow = Visibility.Visible;

                   // Members of the ExpandoObject are checked through its dictionary, because
                   // reading a missing member through dynamic throws. An explicit "Subscribe" key
                   // wins. Otherwise Source "HallOrderViewModel" selects
                   // "HallViewOprationAddCallBack" and any other case selects
                   // "GetOprationAddCallBack".
                   var expando = A.MessageData as System.Dynamic.ExpandoObject;
                   if (((IDictionary<String, Object>)expando).ContainsKey("Subscribe"))
                   {
                       this.strReturnFun = A.MessageData.Subscribe;
                   }
                   else
                   {
                       if (((IDictionary<String, Object>)expando).ContainsKey("Source") && A.MessageData.Source == "HallOrderViewModel")
                       {
                           strReturnFun = "HallViewOprationAddCallBack";
                       }
                       else
                       {
                           strReturnFun = "GetOprationAddCallBack";
                       }
                   }


                   // Setting GoodDTOViewModel also pushes the item's Weight through GoodsWeight,
                   // which recomputes WeightPrice. OriginalPrice keeps the price as received.
                   GoodDTOViewModel = A.MessageData.ItemSource;
                   OriginalPrice = GoodDTOViewModel.Price;

                   // Greys all six status colours before the item's own status is applied.
                   AllJiQiBackground = AllJiaoQiBackground = AllJiaJiBackground = JiaoQiBackground = JiQiBackground = JiaJiBackground = "#FFE8E8E8";

                   // Defaults CancelCurrentNumber to "0" before the snapshot, so confirm compares
                   // "0" with "0" rather than null.
                   GoodDTOViewModel.CurrentCancelNumber = GoodDTOViewModel.CurrentCancelNumber ?? "0";//取消数量

                   // Taken before CurrentNumber is reset. Confirm compares the item against this
                   // copy and restores Price from it.
                   TempGoodDTOViewModel = new HistoryGoodDTOViewModel
                       {
                           Number = GoodDTOViewModel.Number,
                           Weight = GoodDTOViewModel.Weight,
                           Sn = GoodDTOViewModel.Sn,
                           Goods_type = GoodDTOViewModel.Goods_type,
                           CurrentNumber = GoodDTOViewModel.CurrentNumber,
                           CurrentCancelNumber = GoodDTOViewModel.CurrentCancelNumber,
                           Mark = GoodDTOViewModel.Mark,
                           Price = GoodDTOViewModel.Price,
                           Status = GoodDTOViewModel.Status,
                       };

                   // Only the three per-item statuses are preselected; a whole-table status or any
                   // other value leaves all six grey.
                   switch (TempGoodDTOViewModel.Status)
                   {
                       case "ji_qi":
                           JiQiBackground = "SkyBlue";
                           break;
                       case "jiao_qi":
                           JiaoQiBackground = "SkyBlue";
                           break;
                       case "jia_ji":
                           JiaJiBackground = "SkyBlue";
                           break;
                   }

                   // From here CurrentNumber counts only what is entered in this dialog; the
                   // snapshot keeps the original.
                   GoodDTOViewModel.CurrentNumber = "0";
                   // Gift items show the cancel-gift control and hide price change; other items
                   // are the reverse. Setting AlterPriceVisible also reloads the reasons.
                   CancelVisible = GoodDTOViewModel.IsGive ? Visibility.Visible : Visibility.Collapsed;
                   AlterPriceVisible = GoodDTOViewModel.IsGive ? Visibility.Collapsed : Visibility.Visible;

                   // "is_weight" items open on the weight tab instead, which publishes the focus
                   // message. Number editing is switched off, weight editing on, and the cancel
                   // count is hidden.
                   if (GoodDTOViewModel.Goods_type == "is_weight")
                   {
                       OrderShow = Visibility.Collapsed;
                       WeightShow = Visibility.Visible;
                       FirstCheck = false;
                       AlterWeightVisible = Visibility.Visible;
                       TwoCheck = true;
                       CancelNumVisible = Visibility.Collapsed;
                       //如果配置了电子秤
                       if (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                       {
                           // Only runs when a scale port is configured. Removing the handler
                           // before adding it leaves one subscription across repeated opens, and
                           // removing a handler that is not attached does nothing. Confirm closes
                           // the scale.
                           MiviDor.DZC.DZCHandler.Instance.WeightFun -= SetGoodsWeight;
                           MiviDor.DZC.DZCHandler.Instance.WeightFun += SetGoodsWeight;
                           MiviDor.DZC.DZCHandler.Instance.OpenDzc();
                       }
                   }
                   else
                   {
                       // Non-weighed items keep the order tab shown above and get the opposite
                       // editing flags.
                       FirstCheck = true;
                       CancelNumVisible = Visibility.Visible;
                       AlterWeightVisible = Visibility.Collapsed;
                       TwoCheck = false;
                   }

                   // 套菜按钮
                   ShowFoodSet = false;
                   // A set item is recognised from the ViewTag dynamic properties, and its FoodSet
                   // must have at least one child. SetCount is read only when present, otherwise
                   // 0. Each set item gets a new chooser.
                   var viewModel = GoodDTOViewModel.ViewTag as DynamicViewModel;
                   if (viewModel != null && viewModel.propertyDictionary.ContainsKey("FoodSet"))
                   {
                       LorveZo.SqlServiceHelper.Model.ChooseableFoodSet foodSet = GoodDTOViewModel.ViewTag.FoodSet;
                       if (foodSet != null && foodSet.Children != null && foodSet.Children.Any())
                       {
                           int count = 0;
                           if (viewModel.propertyDictionary.ContainsKey("SetCount"))
                           {
                               count = GoodDTOViewModel.ViewTag.SetCount;
                           }
                           FoodSetViewModel = new FoodSetChooserViewModel(false)
                                             {
                                                 FoodSet = foodSet,
                                                 SetCount = count
                                             };
                           ShowFoodSet = true;
                       }
                       else if (FoodSetViewModel != null)
                       {
                           // Any other item clears the existing chooser's FoodSet, so confirm does
                           // not build components from an earlier item.
                           FoodSetViewModel.FoodSet = null;
                       }
                   }
                   else
                   {
                       if (FoodSetViewModel != null)
                       {
                           FoodSetViewModel.FoodSet = null;
                       }
                   }
                   // Remarks for the goods id are loaded off the calling thread, and
                   // ExecuteRequest hands the result to the callback.
                   var rx = AsyncInitData(new RequestCommonDTO { Data = GoodDTOViewModel.GoodId });

                   this.ExecuteRequest(rx, p =>
                    {

                        // Splits the stored mark back into selections. Each remark whose name
                        // occurs in the text is selected and "name;" is removed; what is left
                        // becomes the free text. Example: "A;B;x" with remarks A and B selects
                        // both and leaves "x". Matching is by substring, so a name followed by no
                        // ";" is selected but stays in the text.
                        RemarkArrayDTOList = p.Data;
                        string mark = GoodDTOViewModel.Mark;
                        foreach (var remark in RemarkArrayDTOList.ToList())
                        {
                            if (mark.Contains(remark.Name))
                            {
                                remark.IsSelected = true;
                                mark = mark.Replace(remark.Name + ";", string.Empty);
                            }
                        }
                        Mark = mark;
                    });
                   // The cancel-gift box starts unticked on every open.
                   IsCancelGive = false;
               }));
            }, true);
        }

        /// <summary>
        /// Scale callback. A reading equal to the item's current Weight is skipped, and an
        /// unparsable one counts as 0. Unit "克" multiplies by 1000, "两" by 20, "斤" by 2, and other
        /// units are left unchanged. Example: "0.75" with "斤" becomes 1.5. The result goes through
        /// GoodsWeight, which updates Weight and WeightPrice, and is then logged.
        /// </summary>
        private void SetGoodsWeight(string weight)
        {
            if (GoodDTOViewModel.Weight != weight)
            {
                string unit = GoodDTOViewModel.Unit;
                double num = 0;
                double.TryParse(weight, out num);
                if (unit == "克")
                {
                    num = num * 1000;
                }
                else if (unit == "两")
                {
                    num = num * 20;
                }
                else if (unit == "斤")
                {
                    num = num * 2;
                }
                GoodsWeight = num.ToString();
                SysLogsManager.Instance.AddLogs("电子秤修改称重数据为：" + num.ToString());
            }
        }

        /// <summary>
        /// Observable.ToAsync wraps InitData and the result is invoked at once. The work therefore
        /// starts now, and the observable yields the single RespondCommonDTO.
        /// </summary>
        public IObservable<RespondCommonDTO> AsyncInitData(RequestCommonDTO request)
        {
            return Observable.ToAsync(() => InitData(request))();
        }

        /// <summary>
        /// request.Data must hold an integer goods id. Each remark becomes an unselected
        /// RemarkDTOViewModel, and a null list from the service gives an empty collection.
        /// </summary>
        private RespondCommonDTO InitData(RequestCommonDTO request)
        {
            int goodsId = int.Parse(request.Data);
            //获取菜品备注
            List<LorveZo.SqlServiceHelper.Model.GoodsRemarkModel> newRemark = _service.GetRemarkByGoodsId(goodsId);
            var result = new System.Collections.ObjectModel.ObservableCollection<RemarkDTOViewModel>();
            //将备注信息转换成备注View列表
            if (newRemark != null)
                foreach (LorveZo.SqlServiceHelper.Model.GoodsRemarkModel n in newRemark)
                {
                    result.Add(new RemarkDTOViewModel { Name = n.Name, GroupName = n.GroupName, IsSelected = false });
                }
            return new RespondCommonDTO { Data = result };
        }

        #region 命令

        /// <summary>
        /// The command parameter's string form picks the tab, for example "order", "weight" or
        /// "foodset".
        /// </summary>
        public ICommand TabChange { get; private set; }

        public ICommand ChangeNumberCommand { get; private set; }

        public ICommand SelectedChangedCommand { get; set; }

        public ICommand reasonSelectedChangedCommand { get; set; }

        /// <summary>
        /// 备注集合
        /// </summary>
        public ObservableCollection<RemarkDTOViewModel> RemarkArrayDTOList
        {
            // Replaced with a new collection each time remarks load for an opened item. Confirm
            // reads its IsSelected flags.
            get { return goods; }
            set { goods = value; RaisePropertyChangedEvent("RemarkArrayDTOList"); }
        }

        /// <summary>
        /// Confirm: validates, applies the gift and price rules, builds the mark and status, then
        /// publishes "Modify".
        /// </summary>
        public ICommand EnsureCurrentGoodCommand { get; set; }

        public ICommand RemoveCurrentGoodCommand { get; set; }

        public ICommand SetStatus { get; set; }

        #endregion

        //暂存为客户选菜的初始菜品对象，当客户不确定下单时，恢复数据。
        private HistoryGoodDTOViewModel TempGoodDTOViewModel;

        private HistoryGoodDTOViewModel goodDTOViewModel;
        /// <summary>
        /// The item being edited, replaced on each open. The setter immediately feeds the new
        /// item's Weight to GoodsWeight, so the item needs a numeric Price at that point.
        /// </summary>
        public HistoryGoodDTOViewModel GoodDTOViewModel
        {
            get { return goodDTOViewModel; }
            set { goodDTOViewModel = value; RaisePropertyChangedEvent("GoodDTOViewModel"); GoodsWeight = goodDTOViewModel.Weight; }
        }

        /// <summary>
        /// 菜的称重数量
        /// </summary>
        private string _goodsWeight;
        /// <summary>
        /// Writes through to the item's Weight and recomputes WeightPrice as weight times price to
        /// two decimals; an empty weight counts as 0. Example: "1.5" at price "20" gives "30.00".
        /// Price is read with double.Parse, so it must hold a number whenever the weight changes.
        /// </summary>
        public string GoodsWeight
        {
            get { return _goodsWeight; }
            set
            {
                _goodsWeight = value;
                GoodDTOViewModel.Weight = value;
                WeightPrice = (double.Parse(string.IsNullOrEmpty(value) ? "0" : value) * double.Parse(GoodDTOViewModel.Price)).ToString("F2");
                RaisePropertyChangedEvent("GoodsWeight");
            }
        }
        /// <summary>
        /// 菜的称重价位数量
        /// </summary>
        private string _weightPrice;
        /// <summary>
        /// Display value only, set solely by the GoodsWeight setter.
        /// </summary>
        public string WeightPrice
        {
            get { return _weightPrice; }
            set
            {
                _weightPrice = value;
                RaisePropertyChangedEvent("WeightPrice");
            }
        }

        /// <summary>
        /// 是否显示取消赠送按钮
        /// </summary>
        private Visibility cancelVisible;
        /// <summary>
        /// Set on each open from the item's gift flag.
        /// </summary>
        public Visibility CancelVisible
        {
            get { return cancelVisible; }
            set { cancelVisible = value; RaisePropertyChangedEvent("CancelVisible"); }
        }

        /// <summary>
        /// 机器状态选中颜色
        /// </summary>
        private string jiqiBackground;//机器
        /// <summary>
        /// Each of the six status-colour setters, when given "SkyBlue", sets the other five to
        /// grey. A grey value does not cascade, so a single highlight remains.
        /// </summary>
        public string JiQiBackground
        {
            get { return jiqiBackground; }
            set
            {
                jiqiBackground = value; RaisePropertyChangedEvent("JiQiBackground");
                if (jiqiBackground == "SkyBlue")
                {
                    AllJiaoQiBackground = AllJiaJiBackground = AllJiQiBackground = "#FFE8E8E8";
                    JiaJiBackground = JiaoQiBackground = "#FFE8E8E8";
                }
            }
        }
        /// <summary>
        /// 叫菜选中颜色
        /// </summary>
        private string jiaoqiBackground;//叫菜
        public string JiaoQiBackground
        {
            get { return jiaoqiBackground; }
            set
            {
                jiaoqiBackground = value; RaisePropertyChangedEvent("JiaoQiBackground");
                if (jiaoqiBackground == "SkyBlue")
                {
                    AllJiaoQiBackground = AllJiaJiBackground = AllJiQiBackground = "#FFE8E8E8";
                    JiaJiBackground = JiQiBackground = "#FFE8E8E8";
                }
            }
        }
        /// <summary>
        /// 加急选中颜色
        /// </summary>
        private string jiajiBackground;//加急
        public string JiaJiBackground
        {
            get { return jiajiBackground; }
            set
            {
                jiajiBackground = value; RaisePropertyChangedEvent("JiaJiBackground");
                if (jiajiBackground == "SkyBlue")
                {
                    AllJiaoQiBackground = AllJiaJiBackground = AllJiQiBackground = "#FFE8E8E8";
                    JiaoQiBackground = JiQiBackground = "#FFE8E8E8";
                }
            }
        }

        /// <summary>
        /// 原始数据
        /// </summary>
        private string _originalPrice;
        /// <summary>
        /// Captured on open before any edit and not changed by confirm.
        /// </summary>
        public string OriginalPrice
        {
            get { return _originalPrice; }
            set { _originalPrice = value; RaisePropertyChangedEvent("OriginalPrice"); }
        }

        /// <summary>
        /// 全单机器状态选中颜色
        /// </summary>
        private string alljiqiBackground;
        /// <summary>
        /// The whole-table variants follow the same rule and also grey the three per-item colours.
        /// </summary>
        public string AllJiQiBackground
        {
            get { return alljiqiBackground; }
            set
            {
                alljiqiBackground = value; RaisePropertyChangedEvent("AllJiQiBackground");
                if (alljiqiBackground == "SkyBlue")
                {
                    AllJiaoQiBackground = AllJiaJiBackground = "#FFE8E8E8";
                    JiaJiBackground = JiaoQiBackground = JiQiBackground = "#FFE8E8E8";
                }
            }
        }

        /// <summary>
        /// 全单叫菜选中颜色
        /// </summary>
        private string alljiaoqiBackground;
        public string AllJiaoQiBackground
        {
            get { return alljiaoqiBackground; }
            set
            {
                alljiaoqiBackground = value; RaisePropertyChangedEvent("AllJiaoQiBackground");
                if (alljiaoqiBackground == "SkyBlue")
                {
                    AllJiQiBackground = AllJiaJiBackground = "#FFE8E8E8";
                    JiaJiBackground = JiaoQiBackground = JiQiBackground = "#FFE8E8E8";
                }
            }
        }

        /// <summary>
        /// 全单加急选中颜色
        /// </summary>
        private string alljiajiBackground;
        public string AllJiaJiBackground
        {
            get { return alljiajiBackground; }
            set
            {
                alljiajiBackground = value; RaisePropertyChangedEvent("AllJiaJiBackground");
                if (alljiajiBackground == "SkyBlue")
                {
                    AllJiQiBackground = AllJiaoQiBackground = "#FFE8E8E8";
                    JiaJiBackground = JiaoQiBackground = JiQiBackground = "#FFE8E8E8";
                }
            }
        }

        /// <summary>
        /// 取消数量显示或者隐藏
        /// </summary>
        private Visibility cancelNumVisible;
        /// <summary>
        /// Hidden for weighed items and shown for the rest on each open.
        /// </summary>
        public Visibility CancelNumVisible
        {
            get { return cancelNumVisible; }
            set { cancelNumVisible = value; RaisePropertyChangedEvent("CancelNumVisible"); }
        }

        /// <summary>
        /// 临时改价显示或者隐藏
        /// </summary>
        private Visibility alterPriceVisible;
        /// <summary>
        /// Besides visibility, every set reloads OperateReasons from the service, discarding
        /// earlier reason selections.
        /// </summary>
        public Visibility AlterPriceVisible
        {
            get { return alterPriceVisible; }
            set
            {
                alterPriceVisible = value;
                RaisePropertyChangedEvent("AlterPriceVisible");
                //每次打开菜品附加窗口的时候，加载改价原因
                OperateReasons = LorveZo.SqlServiceHelper.Services.OperateReasonsService.GetOperateReasons(OperateReasonTypes.AlterPrice);
            }
        }

        /// <summary>
        /// 临时改重量显示或者隐藏
        /// </summary>
        private Visibility alterWeightVisible;
        public Visibility AlterWeightVisible
        {
            get { return alterWeightVisible; }
            set { alterWeightVisible = value; RaisePropertyChangedEvent("AlterWeightVisible"); }
        }

        /// <summary>
        /// 状态选项卡是否显示
        /// </summary>
        private Visibility statusVisible;
        /// <summary>
        /// Visible from construction until a "HideStatusTab" message arrives.
        /// </summary>
        public Visibility StatusVisible { get { return statusVisible; } set { statusVisible = value; RaisePropertyChangedEvent("StatusVisible"); } }

        /// <summary>
        /// 数量是否可进行修改
        /// </summary>
        private bool firstCheck;
        /// <summary>
        /// True for non-weighed items and false for weighed ones; TwoCheck is always its opposite
        /// after an open.
        /// </summary>
        public bool FirstCheck { get { return firstCheck; } set { firstCheck = value; RaisePropertyChangedEvent("FirstCheck"); } }

        /// <summary>
        /// 重量是否可进行修改
        /// </summary>
        private bool twoCheck;
        public bool TwoCheck { get { return twoCheck; } set { twoCheck = value; RaisePropertyChangedEvent("TwoCheck"); } }

        /// <summary>
        /// 是否允许随意改价
        /// </summary>
        private bool alterPriceCheck;


        /// <summary>
        /// When false, confirm reverts any edited price to the snapshot; when true, a price change
        /// goes through the privilege check.
        /// </summary>
        public bool AlterPriceCheck { get { return alterPriceCheck; } set { alterPriceCheck = value; RaisePropertyChangedEvent("AlterPriceCheck"); } }
        #region 点菜单选项卡

        /// <summary>
        /// 菜品备注文本信息
        /// </summary>
        private string mark;
        /// <summary>
        /// Holds only the free-text part. Selected remark names live on the remark flags and are
        /// merged with this text on confirm.
        /// </summary>
        public string Mark { get { return mark; } set { mark = value; RaisePropertyChangedEvent("Mark"); } }

        /// <summary>
        /// 菜品备注
        /// </summary>
        private ObservableCollection<RemarkDTOViewModel> goods;

        /// <summary>
        /// 点菜单选项卡可用
        /// </summary>
        private Visibility orderShow;

        /// <summary>
        /// Also gates ChangeNumberCommand, which ignores presses while this is not Visible.
        /// </summary>
        public Visibility OrderShow
        {
            get { return orderShow; }
            set { orderShow = value; RaisePropertyChangedEvent("OrderShow"); }
        }

        /// <summary>
        /// 赠送选中状态
        /// </summary>
        private bool isCancelGive;
        /// <summary>
        /// Read on confirm together with the item's gift flag; reset to false on every open.
        /// </summary>
        public bool IsCancelGive
        {
            get { return isCancelGive; }
            set { isCancelGive = value; RaisePropertyChangedEvent("IsCancelGive"); }
        }


        /// <summary>
        /// 备注选项卡可用
        /// </summary>
        private Visibility markShow;

        public Visibility MarkShow
        {
            get { return markShow; }
            set { markShow = value; RaisePropertyChangedEvent("MarkShow"); }
        }

        /// <summary>
        /// 改价选项卡可用
        /// </summary>
        private Visibility priceShow;

        public Visibility PriceShow
        {
            get { return priceShow; }
            set { priceShow = value; RaisePropertyChangedEvent("PriceShow"); }
        }

        /// <summary>
        /// 赠送选项卡可用
        /// </summary>
        private Visibility cancelSendShow;

        public Visibility CancelSendShow
        {
            get { return cancelSendShow; }
            set { cancelSendShow = value; RaisePropertyChangedEvent("CancelSendShow"); }
        }

        /// <summary>
        /// 称重选项卡可用
        /// </summary>
        private Visibility weightShow;

        /// <summary>
        /// Each time this becomes Visible, whether from the tab command or from opening a weighed
        /// item, it publishes "WeightFoucs" under the "OperationAddFoodWindowFocus" key. Collapsing
        /// publishes nothing.
        /// </summary>
        public Visibility WeightShow
        {
            get { return weightShow; }
            set
            {
                weightShow = value; RaisePropertyChangedEvent("WeightShow");
                if (weightShow == Visibility.Visible)
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>()
                        .Publish(new WpfClientMessageEventArg("OperationAddFoodWindowFocus") { MessageData = "WeightFoucs" });
                }
            }
        }

        /// <summary>
        /// 状态选项卡可用
        /// </summary>
        private Visibility statusShow;

        public Visibility StatusShow
        {
            get { return statusShow; }
            set { statusShow = value; RaisePropertyChangedEvent("StatusShow"); }
        }
        #endregion

        #region 套菜相关

        private bool _showFoodSet;
        /// <summary>
        /// 显示套菜按钮
        /// </summary>
        public bool ShowFoodSet
        {
            // Reset to false at the start of each open and set true only for set items with
            // children. While true, confirm requires CanCommit and takes the remark text from the
            // chooser. Notification fires only on an actual change.
            get
            {
                return _showFoodSet;
            }
            set
            {
                if (_showFoodSet != value)
                {
                    _showFoodSet = value;
                    RaisePropertyChanged(() => ShowFoodSet);
                }
            }
        }

        private bool _isFoodSetActive;
        /// <summary>
        /// 显示套餐面板
        /// </summary>
        public bool IsFoodSetActive
        {
            get
            {
                return _isFoodSetActive;
            }
            // Turned on by the "foodset" tab parameter and off by HideAllTab.
            set
            {
                if (_isFoodSetActive != value)
                {
                    _isFoodSetActive = value;
                    RaisePropertyChanged(() => IsFoodSetActive);

                }
            }
        }

        private FoodSetChooserViewModel _foodSetViewModel;
        /// <summary>
        /// 关联的套菜ViewModel
        /// </summary>
        public FoodSetChooserViewModel FoodSetViewModel
        {
            get
            {
                return _foodSetViewModel;
            }
            // Only the open handler replaces it, once per set item. For other items it is kept but
            // its FoodSet is nulled, and it stays null until the first set item arrives.
            private set
            {
                if (_foodSetViewModel != value)
                {
                    _foodSetViewModel = value;
                    RaisePropertyChanged(() => FoodSetViewModel);
                }
            }
        }

        #endregion
        /// <summary>
        /// 隐藏所有Tab
        /// </summary>
        private void HideAllTab()
        {
            // Collapses every tab and turns off the set panel; callers then show the one they
            // want.
            OrderShow = Visibility.Collapsed;
            StatusShow = Visibility.Collapsed;
            WeightShow = Visibility.Collapsed;
            CancelSendShow = Visibility.Collapsed;
            PriceShow = Visibility.Collapsed;
            MarkShow = Visibility.Collapsed;
            IsFoodSetActive = false;
        }
    }
}
