/*
 * Backs the dialog for editing one item of an existing order. An
 * "SendOprationHistoryFoodWindowSource" message supplies the item, its order id and a reply key.
 * The handler snapshots the item's starting values into TempGoodDTOViewModel and sets up the
 * panels for weighed or counted goods, hooking the scale for weighed ones. The commands compare
 * the edited item with that snapshot and publish WpfClientMessageEvent messages, such as
 * ModifyPrice, ModifyWeight, AddNumber, CancelHistoryGive, NoModify, Delete or CancelDelete, under
 * the reply key. That message must arrive before any command runs, because the commands read the
 * snapshot, the reply key and the order id it sets.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.SqlServiceHelper.Services;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool.EventDefine;
using System.Windows;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using MiviDor.DZC;
using LorveZo.Tool.Config;
using MiviDor;
using System.Windows.Threading;
using Microsoft.Expression.Interactivity.Core;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.ViewModel.SetChooser;


namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    ///查看账单历史消费界面
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    
  public    class OprationHistoryFoodViewModel : ScViewModelBase
    {
        /// <summary>
        /// Used both to receive the start-up message and to publish every result. The class is
        /// exported NonShared, so each import gets its own instance and its own subscription.
        /// </summary>
        IEventAggregator eventAggregator;

        #region 属性

        private UserLoginViewModel _authViewModel;
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value); }
        }

        private List<OperateReason> operateReasons;

        /// <summary>
        /// The setter replaces the whole list and raises the change notification itself. The
        /// AlterPriceVisible setter reloads it from OperateReasonsService each time it is assigned.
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
        #endregion
   
        /// <summary>
        /// Subscription key that every published reply is addressed to. It stays empty until the
        /// start-up message sets it.
        /// </summary>
        string strSubscrieFun = string.Empty;  

        /// <summary>
        /// Set only by ResetWeightCommand and cleared by each start-up message. SetGoodsWeight
        /// ignores scale readings while it is false.
        /// </summary>
        private bool _bolResetWeight;
        /// <summary>
        /// Order id as a string. ModifyWeight logging runs int.Parse on it, so it must hold an
        /// integer by then.
        /// </summary>
        private string _orderId;
        /// <summary>
        /// Copy of the item's values as they were when the dialog opened. The commands compare
        /// against it to find edits and to put back a refused price.
        /// </summary>
        private HistoryGoodDTOViewModel TempGoodDTOViewModel;

    [ImportingConstructor]
      public OprationHistoryFoodViewModel(IEventAggregator eventAggregator)
      {
          this.eventAggregator = eventAggregator;
          // The subscription is registered before the commands are built, but neither does
          // anything until a message or a user action arrives.
          InitEventAggregator();
          InitCommand();
      }
    
      #region 命令
      private void InitCommand()
      {
          // Runs when the user confirms the edit, with the edited item as the parameter. A
          // difference in price, mark, give flag, cancel count or weight, or a non-zero added
          // count, marks the item as modified and leads to the messages below. Otherwise IsModify
          // is cleared.
          EnsureCurrentGoodCommand = new RelayCommand((x) =>
          {
              var model = x as HistoryGoodDTOViewModel;
              if ((TempGoodDTOViewModel.Price != model.Price
                  || model.CurrentNumber != "0"
                  || TempGoodDTOViewModel.Mark != model.Mark
                  || TempGoodDTOViewModel.IsGive!=model.IsGive
                   ||TempGoodDTOViewModel.CurrentCancelNumber!=model.CurrentCancelNumber) ||  TempGoodDTOViewModel.Weight!=model.Weight)
              {
                  model.IsModify = true;

                  //验证修改价格支出申请列表
                  if (TempGoodDTOViewModel.Price != model.Price && AlterPriceCheck)
                  {
                      // Marks the item as a price change and records the first selected reason, or
                      // "" when none is selected. It then publishes ModifyPrice carrying the item
                      // and the snapshot price as OldPrice.
                      Action destCallback = () =>
                          {
                              model.Action = "ALERTPRICE";
                              model.Icon = "change";
                              model.AlterPrice = true;    // 修改价格状态
                              var reason = OperateReasons.Find(it => it.IsSelected);
                              var content = reason != null ? reason.Reason : "";
                              model.OperateRemark = content;


                              WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
                              var l = new WpfClientMessageEventArg(strSubscrieFun);
                              l.MessageData.Type = "ModifyPrice";
                              l.MessageData.Data = x as HistoryGoodDTOViewModel;
                              l.MessageData.OldPrice = TempGoodDTOViewModel.Price;
                              wct.Publish(l);
                          };
                      // Undoes the price edit by putting back the snapshot price.
                      Action srcCallback = () =>
                      {
                          model.Price = TempGoodDTOViewModel.Price;
                      };

                      // ValidateAuth receives both callbacks and decides which one runs. The
                      // AuthViewModel it exposes is copied into AuthViewModel so the view can show
                      // the authorisation prompt.
                      UserPrivilege.ValidateAuth(PrivilegeGroup.赠送商品, "lsgj", destCallback, srcCallback);
                      AuthViewModel = UserPrivilege.AuthViewModel;
                  }
                  else
                  {
                      model.Price = TempGoodDTOViewModel.Price;   // 未修改回原来的价格
                  }




                  // A weight change and an added count are handled as alternatives. When the
                  // weight differs, AddNumber is not published even if CurrentNumber is non-zero.
                  if (model.Weight != TempGoodDTOViewModel.Weight)
                  {
                      // 修改重量
                      model.Action = "WEIGHT";
                      model.Icon = "change";                                       
                      WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
                      var l = new WpfClientMessageEventArg(strSubscrieFun);
                      l.MessageData.Type = "ModifyWeight";
                      l.MessageData.Data = x as HistoryGoodDTOViewModel;
                      wct.Publish(l);


                      // 添加操作日志
                      OperationlogModel operation = new OperationlogModel();
                      operation.OperatorId = OperationLogService.GetLoginStuffId();
                      operation.OrderId = int.Parse(_orderId);
                      operation.Type = "xgcz";
                      operation.Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                      operation.ComeFrom = "pc";
                      operation.Content = string.Format("{0}，修改称重值：{1}", model.Name, model.Weight);
                      operation.AuthorizerId = 0;
                      OperationLogService.Add(operation);
                  }
                  else
                  {
                      // CurrentNumber was reset to "0" when the dialog opened, so any other value
                      // is the count the user wants to add.
                      if (model.CurrentNumber != "0")
                      {
                          //加菜
                          WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
                          var l = new WpfClientMessageEventArg(strSubscrieFun);
                          l.MessageData.Type = "AddNumber";
                          l.MessageData.Data = x as HistoryGoodDTOViewModel;
                          wct.Publish(l);
                      }
                  }                 

                  //查看历史订单中退菜功能  
                  if (model.CurrentCancelNumber != "0" && model.IsGive && CancelGiveChecked)
                  {
                      //退菜  取消友情赠送
                      model.Action = "CANCELGIVE";
                      model.IsGive = false;
                      model.Icon = "none";

                      WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
                      var l = new WpfClientMessageEventArg(strSubscrieFun);
                      l.MessageData.Type = "CancelHistoryGive";
                      l.MessageData.Data = x as HistoryGoodDTOViewModel;
                      wct.Publish(l);
                  }
              }
              else
              {
                  model.IsModify = false;
              }             
             

              // Because && binds tighter than ||, this reads as "not modified, or price, added
              // count, give flag, cancel count and weight all match the snapshot". In that case
              // the item is reset to no action and NoModify is published, even after the messages
              // above.
              if (!model.IsModify || TempGoodDTOViewModel.Price== model.Price
                  && model.CurrentNumber == "0"
                  && TempGoodDTOViewModel.IsGive == model.IsGive
                  && TempGoodDTOViewModel.CurrentCancelNumber == model.CurrentCancelNumber
                  && TempGoodDTOViewModel.Weight == model.Weight)
              {
                  //没修改 回复初始值 不修改
                  model.Action = "NONE";
                  model.IsGive = false;
                  model.Icon = "none";

                  WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
                  var l = new WpfClientMessageEventArg(strSubscrieFun);
                  l.MessageData.Type = "NoModify";
                  l.MessageData.Data = x as HistoryGoodDTOViewModel;
                  wct.Publish(l);
              } 
          });

          // Publishes Delete, or CancelDelete when the item was already 华彩 at open time.
          // ShowCancelHuaCai is Visible only in that case.
          RemoveCurrentGoodCommand = new RelayCommand((x) =>
          {
              string strAction = "Delete";

              if (ShowCancelHuaCai == Visibility.Visible)
              {
                  //已在华彩中 现退出 
                  strAction = "CancelDelete";
              }

              WpfClientMessageEvent wct = eventAggregator.GetEvent<WpfClientMessageEvent>();
              var l = new WpfClientMessageEventArg(strSubscrieFun);              
              l.MessageData.Type = strAction;
              l.MessageData.Data = x as HistoryGoodDTOViewModel;
              wct.Publish(l);
          });


          // Setting GoodsWeight to "0" also writes "0" to the item's weight and makes WeightPrice
          // "0.00". Setting the flag lets scale readings through to SetGoodsWeight from now on.
          ResetWeightCommand = new RelayCommand(() =>
          {
              GoodsWeight = "0";
              _bolResetWeight = true;
          });


          // Changes the added count by one, with the parameter "+" or "-"; any other parameter
          // does nothing. Going down from "0" gives -1, which is clamped to 0, so the count never
          // goes negative.
          ChangeNumberCommand = new ActionCommand((Object x) =>
          {
              if (x.ToString() == "+")
              {
                  GoodDTOViewModel.CurrentNumber = (Convert.ToInt32(GoodDTOViewModel.CurrentNumber) + 1).ToString();
              }
              else if (x.ToString() == "-")
              {                 
                  var currentNumber = Convert.ToInt32(GoodDTOViewModel.CurrentNumber) - 1;
                  if (currentNumber <= 0)
                      currentNumber = 0;
                  GoodDTOViewModel.CurrentNumber = currentNumber.ToString();
              }
          });

          // Keeps at most one reason selected. Clicking the selected reason clears it, and
          // clicking another one clears all of them first and then selects it. A parameter that is
          // not an OperateReason is ignored.
          reasonSelectedChangedCommand = new RelayCommand(x =>
              {
                  // 点击改价选择项变化  操作事由
                  OperateReason operateReason = x as OperateReason;
                  if (operateReason == null)
                      return;
                  // 如果当前选中 操作反选中去
                  if (operateReason.IsSelected)
                  {
                      operateReason.IsSelected = false;
                  }
                  else
                  {
                      OperateReasons.ForEach(it => it.IsSelected = false);
                      operateReason.IsSelected = true;
                  }
              });
      }
      #endregion
      private void InitEventAggregator()
      {
          //发送组合窗体俄初始数据
          eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendOprationHistoryFoodWindowSource", (A) =>
          {
              // MessageData is expected to be an ExpandoObject. The dictionary view is used for
              // key checks, and the dynamic view is used to read the values.
              IDictionary<string, object> messageData = A.MessageData as ExpandoObject;
              dynamic viewModel = A.MessageData;
              // An explicit "Subscribe" entry wins. Without one, a Source of "HallOrderViewModel"
              // selects the hall callback key, and anything else selects
              // GetOprationHistoryCallBack.
              if (messageData.ContainsKey("Subscribe"))
              {
                  strSubscrieFun = viewModel.Subscribe;
  
              }
              else
              {
                  if (messageData.ContainsKey("Source") && viewModel.Source == "HallOrderViewModel")
                  {
                      strSubscrieFun = "OprationHistoryHallViewModelCallBack";
                  }
                  else
                  {
                      strSubscrieFun = "GetOprationHistoryCallBack";
                  }
              }

              _bolResetWeight = false;
              // Assigning the item also sets GoodsWeight to the item's weight. That recomputes
              // WeightPrice, so the item's Price must parse as a number at this point.
              GoodDTOViewModel = viewModel.ItemSource;

              _orderId = viewModel.OrderId;

              //记录旧的价格
              OriginalPrice = GoodDTOViewModel.Price;  

              // The cancel count starts at the item's current count, or "0" when that is null. The
              // snapshot is taken before CurrentNumber is zeroed, so TempGoodDTOViewModel keeps
              // the original count.
              GoodDTOViewModel.CurrentCancelNumber = GoodDTOViewModel.CurrentNumber ?? "0";

              TempGoodDTOViewModel = new HistoryGoodDTOViewModel()
              {
                  Price = GoodDTOViewModel.Price,
                  Number = GoodDTOViewModel.Number,
                  CurrentNumber = GoodDTOViewModel.CurrentNumber,
                  CurrentCancelNumber=GoodDTOViewModel.CurrentCancelNumber,
                  IsGive=GoodDTOViewModel.IsGive,
                  Icon=GoodDTOViewModel.Icon,
                  Sn = GoodDTOViewModel.Sn,
                  Goods_type = GoodDTOViewModel.Goods_type,
                  Weight=GoodDTOViewModel.Weight                  
              };

              // An item already 华彩 offers the undo button instead of the 起菜 button, and that
              // visibility also chooses the action sent by RemoveCurrentGoodCommand.
              if (GoodDTOViewModel.IsHuaCai)
              {
                  ShowHuaCai = Visibility.Collapsed;
                  ShowCancelHuaCai = Visibility.Visible;
              }
              else
              {
                  ShowHuaCai = Visibility.Visible;
                  ShowCancelHuaCai = Visibility.Collapsed;
              }

              // From here on CurrentNumber means the number to add, not the existing count.
              GoodDTOViewModel.CurrentNumber = "0";

              // A given item shows the cancel-gift option and hides price change; any other item
              // does the opposite. Setting AlterPriceVisible also reloads OperateReasons.
              CancelVisible = GoodDTOViewModel.IsGive ? Visibility.Visible : Visibility.Collapsed;
              AlterPriceVisible = GoodDTOViewModel.IsGive ? Visibility.Collapsed : Visibility.Visible;

              // Weighed goods select the second option and show the weight panel, while other
              // goods show the add-count panel.
              if (GoodDTOViewModel.Goods_type == "is_weight")
              {
                  FirstCheck = false;
                  TwoCheck = true;
                  AlterAddVisible = Visibility.Collapsed;
                  AlterWeightVisible = Visibility.Visible;

                  //----打开电子秤
                  if (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                  {
                      // Removing before adding keeps a single SetGoodsWeight handler when the
                      // dialog is opened again. The scale is only opened when a scale port is
                      // configured.
                      DZCHandler.Instance.WeightFun -= SetGoodsWeight;
                      DZCHandler.Instance.WeightFun += SetGoodsWeight;
                      DZCHandler.Instance.OpenDzc();
                  }
              }
              else
              {
                  FirstCheck = true;
                  TwoCheck = false;
                  AlterAddVisible = Visibility.Visible;
                  AlterWeightVisible = Visibility.Collapsed;

                  //电子秤的关闭应放在退出今日点菜，
                 
              }
              ShowFoodSet = false;
              // The set-meal panel appears only when ViewTag is a DynamicViewModel holding a
              // "FoodSet" entry. The chooser is built read-only from its FoodSet and SetCount.
              var viewTag = GoodDTOViewModel.ViewTag as DtoMapDtoModel.DynamicViewModel;
              if (viewTag != null && viewTag.propertyDictionary.ContainsKey("FoodSet"))
              {
                  var foodSetVM = new FoodSetChooserViewModel(false)
                  {
                      FoodSet = ((dynamic)viewTag).FoodSet,
                      SetCount = ((dynamic)viewTag).SetCount,
                      CanEdit = false
                  };
                  FoodSetViewModel = foodSetVM;
                  ShowFoodSet = true;
              }

              // Weight editing is enabled when the weight is empty, zero or negative, or does not
              // parse, because TryParse then leaves 0. For example, "0.50" disables it and ""
              // enables it.
              if (!string.IsNullOrEmpty(GoodsWeight))
              {
                  double weight = 0;
                  double.TryParse(GoodsWeight, out weight);
                  EnableModifyWeight = weight <= 0;
              }
              else
              {
                  EnableModifyWeight =true;
              }
          },true);
      }




      /// <summary>
      /// Scale callback. It returns when the reading equals the item's weight or when
      /// ResetWeightCommand has not run since the dialog opened.
      /// </summary>
      private void SetGoodsWeight(string weight)
      {
          if (GoodDTOViewModel.Weight == weight || !_bolResetWeight)
              return;
          string strUnit = GoodDTOViewModel.Unit;
          double dWeight;
          // An unparsable reading becomes 0.
          double.TryParse(weight, out dWeight);
          // Scales the reading by the item's unit: ×1000 for 克, ×20 for 两 and ×2 for 斤, while any
          // other unit keeps the value. For example, "1.5" with 斤 becomes 3, stored as "3.00",
          // which also updates the item's weight and WeightPrice.
          if (strUnit == "克")
          {
              dWeight = dWeight*1000;
          }
          else if (strUnit == "两")
          {
              dWeight = dWeight * 20;
          }
          else if (strUnit == "斤")
          {
              dWeight = dWeight * 2;
          }
          GoodsWeight = dWeight.ToString("F2");
      }


        private bool firstCheck;

        /// <summary>
        /// Set together with TwoCheck as opposites by the start-up handler: true for counted goods
        /// and false for weighed goods.
        /// </summary>
        public bool FirstCheck
        {
            get { return firstCheck; }
            set
            {
                firstCheck = value;
                RaisePropertyChangedEvent("FirstCheck");
            }
        }

        private bool twoCheck;

        public bool TwoCheck
        {
            get { return twoCheck; }
            set
            {
                twoCheck = value;
                RaisePropertyChangedEvent("TwoCheck");
            }
        }


        private bool alterPriceCheck=false;

        //验证修改价格支出申请
        public bool AlterPriceCheck
        {
            get { return alterPriceCheck; }
            set { alterPriceCheck = value;
            RaisePropertyChangedEvent("AlterPriceCheck");
            }
        }

       
        //取消友情赠送
        private bool cancelGiveChecked=false;

        /// <summary>
        /// Gate for cancelling a gift in EnsureCurrentGoodCommand.
        /// </summary>
        public bool CancelGiveChecked
        {
            get { return cancelGiveChecked; }
            set { cancelGiveChecked = value;
            RaisePropertyChangedEvent("CancelGiveChecked");
            }
        }

        private Visibility alterPriceVisible;
        /// <summary>
        /// 改价
        /// </summary>
        public Visibility AlterPriceVisible
        {
            get { return alterPriceVisible; }
            set
            {
                alterPriceVisible = value;
                RaisePropertyChangedEvent("AlterPriceVisible");
                // Reasons are reloaded from the GiveDish list on every assignment, which drops any
                // earlier selection.
                OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.GiveDish);
            }
        }

        private Visibility showHuaCai;
        /// <summary>
        /// 起菜
        /// </summary>
        public Visibility ShowHuaCai
        {
            get { return showHuaCai; }
            set
            {
                showHuaCai = value;
                RaisePropertyChangedEvent("ShowHuaCai");
            }
        }


        private Visibility showcancelhuacai;

        /// <summary>
        /// 已华彩  显示撤销起菜
        /// </summary>
        public Visibility ShowCancelHuaCai
        {
            get { return showcancelhuacai; }
            set { showcancelhuacai = value;
            RaisePropertyChangedEvent("ShowCancelHuaCai");
            }
        }


        private Visibility alterAddVisible;
        /// <summary>
        /// 加菜
        /// </summary>
        public Visibility AlterAddVisible
        {
            get { return alterAddVisible; }
            set
            {
                alterAddVisible = value;
                RaisePropertyChangedEvent("AlterAddVisible");
            }
        }


        private Visibility alterWeightVisible;
        /// <summary>
        /// 修改称重
        /// </summary>
        public Visibility AlterWeightVisible
        {
            get { return alterWeightVisible; }
            set
            {
                alterWeightVisible = value;
                RaisePropertyChangedEvent("AlterWeightVisible");
            }
        }
        private Visibility cancelVisible;
        public Visibility CancelVisible
        {
            get { return cancelVisible; }
            set
            {
                cancelVisible = value;
                RaisePropertyChangedEvent("CancelVisible");
            }
        }
        //修改称重值
        private bool enableModifyWeight;
        public bool EnableModifyWeight
        {
            get { return enableModifyWeight; }
            set
            {
                enableModifyWeight = value;
                RaisePropertyChangedEvent("EnableModifyWeight");
            }
        }
        public ICommand EnsureCurrentGoodCommand { get; set; }
        public ICommand RemoveCurrentGoodCommand { get; set; }
        public ICommand ChangeNumberCommand { get; private set; }
        /// <summary>
        /// 清除称重
        /// </summary>
        public ICommand ResetWeightCommand { get; set; }
        public ICommand  reasonSelectedChangedCommand { get; set; }
        /// <summary>
        /// 当前选择的商品
        /// </summary>
        private HistoryGoodDTOViewModel goodDTOViewModel;
        /// <summary>
        /// The setter dereferences the new value to copy its weight into GoodsWeight, so it must
        /// not be assigned null.
        /// </summary>
        public HistoryGoodDTOViewModel GoodDTOViewModel
        {
            get { return goodDTOViewModel; }
            set
            {
                goodDTOViewModel = value;
                RaisePropertyChangedEvent("GoodDTOViewModel");
                GoodsWeight = goodDTOViewModel.Weight;
            }
        }

        private string _goodsWeight;
        //内容的意思是商品的重量，可能会有些歧义，
        public string GoodsWeight
        {
            get
            {
                return _goodsWeight;
            }
            set
            {
                _goodsWeight = value;
                GoodDTOViewModel.Weight = value;
                WeightPrice = (double.Parse(string.IsNullOrEmpty(value) ? "0" : value) * double.Parse(GoodDTOViewModel.Price)).ToString("F2");
                RaisePropertyChangedEvent("GoodsWeight");
            }
        }


        private string _weightPrice;

        /// <summary>
        /// Derived value shown to the user and set only through GoodsWeight.
        /// </summary>
        public string WeightPrice
        {
            get { return _weightPrice; }
            set { _weightPrice = value;
            RaisePropertyChangedEvent("WeightPrice");
            }
        }

        private string _originalPrice;
        /// <summary>
        /// 修改前价格
        /// </summary>
        public string OriginalPrice
        {
            get { return _originalPrice; }
            set { _originalPrice = value;
            RaisePropertyChangedEvent("OriginalPrice");
            }
        }

    
        private bool _showFoodSet = false;

        /// <summary>
        /// Unlike most properties here, this one and FoodSetViewModel skip the notification when
        /// the value does not change.
        /// </summary>
        public bool ShowFoodSet
        {
            get { return _showFoodSet; }
            set
            {
                if (_showFoodSet == value) return;
                _showFoodSet = value;
                this.RaisePropertyChanged(() => ShowFoodSet);
            }
        }
        private FoodSetChooserViewModel _foodSetViewModel;

        /// <summary>
        /// Only the start-up handler assigns it, and only for items that carry a set-meal entry.
        /// </summary>
        public FoodSetChooserViewModel FoodSetViewModel
        {
            get { return _foodSetViewModel; }
            private set
            {
                if (_foodSetViewModel == value) return;
                _foodSetViewModel = value;
                this.RaisePropertyChanged(() => FoodSetViewModel);
            }
        }
    }
    
}
