/*
 * Backs the member recharge tab. A keypad command builds the amount as text, and an operator is
 * chosen from the employee list. The pay-method list has three fixed entries plus any
 * merchant-defined types, which are loaded in the background. Each pay command validates the
 * input, then stores the pay type (and, for cash, the custom id) in fields before calling
 * ValidUserFeature. That method either goes straight on or opens a login prompt whose Evt_Refresh
 * callback resumes later. The callback sends cash and custom payments to a worker thread, and
 * WeChat and Alipay to a modal payment window.
 */
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WpfClient.Modules.CommonWindow.View;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.Member.Events;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.Member.View;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.DataTool;
using WpfClient.Modules.Coupon;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    /// <summary>
    /// Tab view model for topping up one member's balance. Set MemberId, MemberSid and MemberName
    /// before any pay command runs, because every recharge path copies them into requests and log
    /// text.
    /// </summary>
    public class MemberRechargeViewModel : TabItemBaseVM
    {
        /// <summary>
        /// 按钮命令
        /// </summary>
        public ICommand BtnCmd { get; set; }

        /// <summary>
        /// 也是命令
        /// </summary>
        public ICommand CashCheckOutCommand { get; set; }

        /// <summary>
        /// Bound to the fixed WeChat entry in PayViewModelList; it validates, then routes through
        /// ValidUserFeature with PayType.wxpay.
        /// </summary>
        public ICommand WxPayCommand { get; set; }
        /// <summary>
        /// Bound to the fixed Alipay entry; same checks as WxPayCommand, with PayType.alipay.
        /// </summary>
        public ICommand AliPayCommand { get; set; }

        /// <summary>
        /// Identity of the member being recharged; passed to the recharge window, to RechargeSubmit
        /// and to the operation log.
        /// </summary>
        public int MemberId { get; set; }
        public string MemberSid { get; set; }
        public string MemberName { get; set; }

        /// <summary>
        /// Only CashPay uses this, to send a MemberRecharge request.
        /// </summary>
        private PayLogic _payLogic;
        /// <summary>
        /// Supplies the merchant-defined pay types shown after the three fixed entries.
        /// </summary>
        private MemberLogic _memberLogic;
        private IMessageBoxService _messageBoxService;
        /// <summary>
        /// May be null because the constructor parameter defaults to null, but MobilePayRecharge
        /// resolves RechargeWinView through it, so the WeChat and Alipay paths need a real locator.
        /// </summary>
        private IServiceLocator _serviceLocator;

        /// <summary>
        /// Backing field; the setter also pushes the value to every current pay entry.
        /// </summary>
        private bool _payIsEnable;
        /// <summary>
        /// 是否可以进行充值
        /// </summary>
        public bool PayIsEnable
        {
            get { return _payIsEnable; }
            set
            {
                // Items are only touched when the value really changes. Entries built later in
                // LoadOtherPayType copy PayIsEnable when they are created, so old and new entries
                // stay in step.
                if (_payIsEnable != value)
                {
                    _payIsEnable = value;
                    RaisePropertyChangedEvent("PayIsEnable");
                    foreach (var l in PayViewModelList)
                    {
                        l.IsEnabled = value;
                    }
                }
            }
        }

        #region 用户交款权限验证

        /// <summary>
        /// Set by a pay command before ValidUserFeature and read in UserLoginViewModel_Evt_Refresh.
        /// The callback may run later, after a login prompt, so this field is what carries the
        /// choice across. Merchant-defined types also store cash here.
        /// </summary>
        private LorveZo.Service.Core.Enums.PayType _payType = PayType.cash;
        /// <summary>
        /// CustomId of the clicked pay entry, set only by CashCheckOutCommand. A value above zero
        /// makes RechargeFunc submit PayType.custom with this id. WeChat and Alipay leave it
        /// unchanged, but their paths never read it.
        /// </summary>
        private int _customId = 0;
        private UserLoginViewModel userLoginViewModel;

        /// <summary>
        /// Null when no extra authorization was needed. Otherwise it holds the prompt created in
        /// ValidUserFeature, and its StaffId becomes AuthorizerId in operation log entries; when
        /// null, 0 is logged.
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set { this.SetProperty(ref userLoginViewModel, value, "UserLoginViewModel"); }
        }

        #endregion

        /// <summary>
        /// 会员充值
        /// </summary>
        public MemberRechargeViewModel(IServiceLocator serviceLocator = null)
        {
            Header = "会员充值";
            _serviceLocator = serviceLocator;
            _payLogic = new PayLogic();
            _memberLogic = new MemberLogic();
            _messageBoxService = new MessageBoxService();

            // Numeric keypad handler: the command parameter is a key caption that clears, deletes
            // one character, adds a decimal point or appends a digit.
            BtnCmd = new RelayCommand(obj =>
                                          {
                                              var key = obj.ToString();
                                              switch (key)
                                              {
                                                  case "清空":
                                                      RechargeValue = "";
                                                      break;
                                                  case "退格":
                                                      if (!string.IsNullOrEmpty(RechargeValue))
                                                          RechargeValue = RechargeValue.Substring(0, RechargeValue.Length - 1);
                                                      break;
                                                  // An empty amount becomes "0." rather than a bare
                                                  // point. A point is otherwise appended only when
                                                  // IndexOf finds none (returns -1); a point at index
                                                  // 0 also passes.
                                                  case ".":
                                                      if (string.IsNullOrEmpty(RechargeValue))
                                                      {
                                                          RechargeValue = "0.";
                                                          break;
                                                      }
                                                      if (RechargeValue.IndexOf('.') <= 0)
                                                          RechargeValue += key;
                                                      break;
                                                  // Appending to a null RechargeValue yields just the
                                                  // key, since string concatenation treats null as
                                                  // empty. The candidate is refused when it is longer
                                                  // than 7 characters or does not parse. For example,
                                                  // "12.5" plus "3" gives "12.53", which is accepted,
                                                  // while "1234567" plus "8" is 8 characters and is
                                                  // dropped.
                                                  default:
                                                      var value = RechargeValue + key;
                                                      if (value.Length > 7) return;
                                                      decimal d;
                                                      if (!decimal.TryParse(value, out d) || d > 10000000)
                                                      {
                                                          return;
                                                      }
                                                      RechargeValue += key;
                                                      break;
                                              }
                                          });
            // Shared by the fixed cash entry and every merchant-defined entry; the command
            // parameter tells them apart.
            CashCheckOutCommand = new RelayCommand((obj) =>
            {
                try
                {
                    // StaffSelected is null only when the employee list was empty at construction.
                    // The later recharge steps read _staffSelected.Id, so this check must come
                    // first.
                    if (StaffSelected == null)
                    {
                        _messageBoxService.Show("请选择操作员！");
                        return;
                    }
                    if (string.IsNullOrEmpty(RechargeValue))
                    {
                        _messageBoxService.Show("充值金额不能为空！", "提示");
                        return;
                    }
                    if (!Util.IsTwoDecimal(RechargeValue))
                    {
                        _messageBoxService.Show("充值金额格式不正确！", "提示");
                        return;
                    }
                    // Only a value of exactly zero is refused here. The WeChat and Alipay commands
                    // refuse anything at or below zero.
                    if (double.Parse(RechargeValue) == 0)
                    {
                        _messageBoxService.Show("充值金额不能为0！", "提示");
                        return;
                    }

                    // The parameter is parsed as an int. A non-numeric parameter throws here and
                    // is only logged by the catch below, so no recharge starts.
                    _customId = int.Parse(obj.ToString());
                    _payType = PayType.cash;
 
                    // The pay type and custom id must be stored before this call, because the
                    // permission path may defer the recharge to a callback that reads them.
                    ValidUserFeature();
                }
                catch (Exception e)
                {
                    LogHelper.Instance.LogError("会员充值错误：", e);
                }
            });
            WxPayCommand = new RelayCommand((obj) =>
            {
                try
                {
                    if (StaffSelected == null)
                    {
                        _messageBoxService.Show("请选择操作员！");
                        return;
                    }
                    if (string.IsNullOrEmpty(RechargeValue))
                    {
                        _messageBoxService.Show("充值金额不能为空！", "提示");
                        return;
                    }
                    if (!Util.IsTwoDecimal(RechargeValue))
                    {
                        _messageBoxService.Show("充值金额格式不正确！", "提示");
                        return;
                    }
                    if (Decimal.Parse(RechargeValue) <= 0)
                    {
                        _messageBoxService.Show("充值金额不能小于等于0！", "提示");
                        return;
                    }


                    _payType = PayType.wxpay;
                    ValidUserFeature();
                }
                catch (Exception e)
                {
                    LogHelper.Instance.LogError("会员充值错误：", e);
                }
            });
            AliPayCommand = new RelayCommand((obj) =>
            {
                if (StaffSelected == null)
                {
                    _messageBoxService.Show("请选择操作员！");
                    return;
                }
                if (string.IsNullOrEmpty(RechargeValue))
                {
                    _messageBoxService.Show("充值金额不能为空！", "提示");
                    return;
                }
                if (!Util.IsTwoDecimal(RechargeValue))
                {
                    _messageBoxService.Show("充值金额格式不正确！", "提示");
                    return;
                }
                if (Decimal.Parse(RechargeValue) <= 0)
                {
                    _messageBoxService.Show("充值金额不能小于等于0！", "提示");
                    return;
                }

                _payType = PayType.alipay;
                ValidUserFeature();
            });

            // The collection is created before PreparePayTypes runs, because that method reads it
            // and its async callback fills it.
            PayViewModelList = new ObservableCollection<PayViewModel>();
            PreparePayTypes();

            StaffList = new ObservableCollection<StaffModel>();
            // Builds the operator list once, at construction. StaffModel.Id is compared as a
            // string, so the numeric LoginStaffId is converted with ToString for the match.
            var list = EmployeeLogic.Instance.GetEmployees();
            if (list.Any())
            {
                list.ForEach(it => StaffList.Add(new StaffModel() { Id = it.Id, Name = it.Name, WorkerNum = it.Worker_num }));
                //显示当前登录用户
                loginStaff = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                // Falls back to the first employee when the logged-in staff id is not in the list.
                StaffSelected = loginStaff != null ? loginStaff : StaffList.First();
            }
            else
            {
                // With no employees no operator can be chosen, and every pay command stops at its
                // operator check.
                StaffSelected = null;
            }
        }

        /// <summary>
        /// 设置选中操作员
        /// </summary>
        public void PrepareSelectStaff()
        {
            if (StaffList.Any())
            {
                StaffSelected = StaffList.First();
            }
        }

        /// <summary>
        /// Reloads the pay methods unless a merchant-defined entry (CustomId above zero) is already
        /// present. With no merchant types configured, every call queries again.
        /// </summary>
        public void PreparePayTypes()
        {
            var obj = PayViewModelList.FirstOrDefault(it => it.CustomId > 0);
            if (obj != null)
            {
                return;
            }

            LoadOtherPayType();
        }

        /// <summary>
        /// The query runs in the background, and the list is rebuilt in the completion callback.
        /// The try/catch wraps only the call that schedules the work.
        /// </summary>
        private void LoadOtherPayType()
        {
            try
            {
                AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                {
                    return this._memberLogic.QueryMerchantPayTypes();
                }, (result) =>
                {
                    // Clearing first means repeated loads never duplicate entries. The three fixed
                    // entries always come first: cash, WeChat, Alipay.
                    PayViewModelList.Clear();
                    PayViewModelList.Add(new PayViewModel()
                    {
                        PayName = "现金+",
                        PayCmd = CashCheckOutCommand,
                        IsEnabled = PayIsEnable,
                        ImageUrl = new BitmapImage(new Uri("pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/icon_01.png", UriKind.RelativeOrAbsolute))
                    });
                    PayViewModelList.Add(new PayViewModel()
                    {
                        PayName = "微信",
                        PayCmd = WxPayCommand,
                        IsEnabled = PayIsEnable,
                        ImageUrl = new BitmapImage(new Uri("pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/icon_03.png", UriKind.RelativeOrAbsolute))
                    });
                    PayViewModelList.Add(new PayViewModel()
                    {
                        PayName = "支付宝",
                        PayCmd = AliPayCommand,
                        IsEnabled = PayIsEnable,
                        ImageUrl = new BitmapImage(new Uri("pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/icon_02.png", UriKind.RelativeOrAbsolute))
                    });

                    // A null result still leaves the three fixed entries. Each merchant type keeps
                    // its Id as CustomId and reuses CashCheckOutCommand, so it goes through the
                    // cash path.
                    if (result != null)
                    {
                        foreach (var item in result)
                        {
                            PayViewModelList.Add(new PayViewModel()
                            {
                                CustomId = item.Id,
                                PayName = item.Name,
                                PayCmd = CashCheckOutCommand,
                                IsEnabled = PayIsEnable,
                                ImageUrl = new BitmapImage(new Uri("pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/icon_08.png", UriKind.RelativeOrAbsolute))
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("加载其它支付类型出错", ex);
            }
        }

        /// <summary>
        /// Opens the modal WeChat or Alipay payment window for the current amount and operator. It
        /// logs and shows the success dialog only when the window reports success through
        /// CloseMemberRechargeWinEvent.
        /// </summary>
        private void MobilePayRecharge(bool isWeiXinPay)
        {
            var rechargeWin = _serviceLocator.GetInstance<RechargeWinView>();
            if (rechargeWin != null)
            {
                var rechargeWinViewModel = rechargeWin.DataContext as RechargeWinViewModel;
                if (rechargeWinViewModel != null)
                {
                    rechargeWinViewModel.MemberId = MemberId;
                    rechargeWinViewModel.MemberSid = MemberSid;
                    rechargeWinViewModel.IsWeiXinPay = isWeiXinPay;
                    rechargeWinViewModel.PayTypeName = isWeiXinPay ? "微信" : "支付宝";
                    rechargeWinViewModel.RechargeValue = RechargeValue;
                    rechargeWinViewModel.MemberName = MemberName;
                    // Safe to dereference here only because every pay command has already refused
                    // a null StaffSelected.
                    rechargeWinViewModel.StaffId = _staffSelected.Id;

                    rechargeWin.DataContext = rechargeWinViewModel;

                    //父窗体添加阴影
                    var groundMainWindow = Application.Current.MainWindow;
                    // The main window template's Part_GRID element is an overlay made visible
                    // while a dialog is open. If it is not found, the dim step is simply skipped.
                    var groundObj = groundMainWindow.Template.FindName("Part_GRID", groundMainWindow);
                    var groundGrid = groundObj as Grid;
                    if (groundGrid != null)
                    {
                        groundGrid.Visibility = Visibility.Visible;
                    }

                    //注册关闭会员充值窗体事件
                    var closeToken = EventAggregatorRepository.Instance.EventAggregator.GetEvent<CloseMemberRechargeWinEvent>().
                        Subscribe((rechargeSuccessVM) =>
                        {
                            //关闭充值表单
                            rechargeWin.Close();
                            if (rechargeSuccessVM != null)
                            {
                                // Captures MemberSid, RechargeValue and Mark as they are when the
                                // event fires, before RechargeValue is cleared below.
                                string txt = string.Format("会员卡号：{0}，充值金额：{1}，付款方式：{2}，备注：{3}", MemberSid, RechargeValue, isWeiXinPay ? "微信" : "支付宝", Mark);
                                OperationLogService.Add(new OperationlogModel()
                                {
                                    GoodsId = 0,
                                    ServerId = 0,
                                    IsSyn = false,
                                    AuthorizerId = UserLoginViewModel == null ? 0 : UserLoginViewModel.StaffId,
                                    ComeFrom = "pc",
                                    Content = txt,
                                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                    MemberId = MemberId,
                                    OrderId = 0,
                                    Type = "hycz",
                                    OperatorId = OperationLogService.GetLoginStuffId()
                                });
                                //启用遮罩
                                if (groundGrid != null)
                                {
                                    groundGrid.Visibility = Visibility.Visible;
                                }

                                //添加充值成功窗体，显示会员信息
                                var rechargeSuccessWin = new RechargeSuccessWinView();

                                // The success window binds straight to the view model published
                                // with the close event.
                                rechargeSuccessWin.DataContext = rechargeSuccessVM;
                                rechargeSuccessWin.ShowDialog();

                                //遮罩层去除
                                if (groundGrid != null)
                                {
                                    groundGrid.Visibility = Visibility.Hidden;
                                }
                                //清空
                                RechargeValue = string.Empty;
                            }
                        });
                    //显示充值窗体
                    rechargeWin.ShowDialog();
                    // Unsubscribing once the dialog returns stops a later recharge from triggering
                    // this member's handler a second time.
                    EventAggregatorRepository.Instance.EventAggregator.GetEvent<CloseMemberRechargeWinEvent>().Unsubscribe(closeToken);

                    //遮罩层去除
                    if (groundGrid != null)
                    {
                        // Hides the overlay again whether or not the payment succeeded.
                        groundGrid.Visibility = Visibility.Hidden;
                    }
                }

            }
        }

        /// <summary>
        /// 权限验证-开始
        /// </summary>
        private void ValidUserFeature()
        {
            // Decides whether the recharge may go ahead at once or needs an authorizing login
            // first. Both immediate paths clear UserLoginViewModel, so the log records
            // AuthorizerId 0.
            string message;
            //指定主管账户登录后，不会弹出登录窗口
            if (SystemValue.LoginAdminerId.ToString() == SystemValue.MasterId)
            {
                UserLoginViewModel = null;
                UserLoginViewModel_Evt_Refresh();
            }
            else
            {
                //判断当前登录用户是否由权限
                var verifyResult = UserService.PermitCheck(SystemValue.LoginAdminerId, MemberFeatureType.hycz.ToString(), out message);
                if (verifyResult.HasValue && verifyResult.Value)
                {
                    UserLoginViewModel = null;
                    UserLoginViewModel_Evt_Refresh();
                }
                else
                {
                    UserLoginViewModel = new UserLoginViewModel
                    {
                        EatingName = "会员充值验证权限",
                        Alias = MemberFeatureType.hycz.ToString()
                    };

                    // The recharge resumes only when the prompt raises Evt_Refresh, which runs the
                    // same dispatcher used on the immediate paths. The pay choice is read from
                    // _payType and _customId at that point.
                    UserLoginViewModel.Evt_Refresh += new Action(UserLoginViewModel_Evt_Refresh);
                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread started by CashRecharge, whose argument is a boxed int. The
        /// submit call blocks this thread, not the UI.
        /// </summary>
        private void RechargeFunc(object paraObj)
        {
            var customId = int.Parse(paraObj.ToString());

            var vm = new RechargeWinViewModel(null, null);
            {
                vm.MemberId = MemberId;
                vm.RechargeValue = RechargeValue;
                vm.StaffId = this._staffSelected.Id;
            }

            // Chooses the pay type from the id. For example, customId 5 submits "custom" with "5",
            // while 0 submits "cash" with "0". The last two arguments are fixed at 0 and an empty
            // string.
            var result = vm.RechargeSubmit(customId > 0 ? PayType.custom.ToString() : PayType.cash.ToString(),
                customId.ToString(), 0, MemberName, "");

            // All window, collection and property work after the submit is sent to the UI thread
            // through Dispatcher.Invoke, and the worker waits for it to finish.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (result.IsSuccess)
                {
                    //显示成功窗口
                    var groundMainWindow = Application.Current.MainWindow;
                    var groundObj = groundMainWindow.Template.FindName("Part_GRID", groundMainWindow);
                    var groundGrid = groundObj as Grid;
                    if (groundGrid != null)
                    {
                        groundGrid.Visibility = Visibility.Visible;
                    }

                    // Defaults to cash. For a custom id, the matching pay entry's name replaces
                    // both the logged pay method and the success window's PayTypeName, for example
                    // "<name>充值成功".
                    var payName = "现金";
                    if (customId > 0)
                    {
                        var modelPayType = PayViewModelList.Where(l => l.CustomId == customId).FirstOrDefault();
                        if (modelPayType != null)
                        {
                            result.Result.PayTypeName = string.Format("{0}充值成功", modelPayType.PayName);
                            payName = modelPayType.PayName;
                        }
                    }

                    string txt = string.Format("会员卡号：{0}，充值金额：{1}，付款方式：{2}，备注：{3}", MemberSid, RechargeValue, payName, Mark);
                    OperationLogService.Add(new OperationlogModel()
                    {
                        GoodsId = 0,
                        ServerId = 0,
                        IsSyn = false,
                        AuthorizerId = UserLoginViewModel == null ? 0 : UserLoginViewModel.StaffId,
                        ComeFrom = "pc",
                        Content = txt,
                        Created = DatetimeHelper.ConvertDateTimeInt(System.DateTime.Now),
                        MemberId = MemberId,
                        OrderId = 0,
                        Type = "hycz",
                        OperatorId = OperationLogService.GetLoginStuffId()
                    });

                    var rechargeSuccess = new RechargeSuccessWinView();
                    rechargeSuccess.DataContext = result.Result;
                    rechargeSuccess.ShowDialog();

                    //遮罩层去除
                    if (groundGrid != null)
                    {
                        groundGrid.Visibility = Visibility.Hidden;
                    }
                    RechargeValue = string.Empty;


                    // Tells other listeners that the member's balance changed. It is published
                    // only on success and only after the success dialog closes.
                    EventAggregatorRepository.Instance.EventAggregator.GetEvent<MemberRechargeEvent>().Publish(result.IsSuccess);
                }
                else
                {
                    // Shows the server's message when there is one, and a generic failure text
                    // otherwise.
                    _messageBoxService.Show(!string.IsNullOrEmpty(result.Message) ? result.Message : "充值失败！", "提示");
                }

                // Clears the busy indicator on both outcomes, since it was raised before the
                // thread started.
                IsShowWaiting = false; Message = "";
            }), new object[0]);
        }

        /// <summary>
        /// Shows the busy message, then starts RechargeFunc on a background thread so the blocking
        /// submit does not freeze the UI. IsBackground keeps the thread from holding the process
        /// open at exit.
        /// </summary>
        private void CashRecharge(int customId = 0)
        {
            Message = "正在充值，请稍等...";
            IsShowWaiting = true;
            Thread th = new Thread(new ParameterizedThreadStart(RechargeFunc));
            th.IsBackground = true;
            th.Start(customId);
        }

        /// <summary>
        /// 充值会员回调
        /// </summary>
        void UserLoginViewModel_Evt_Refresh()
        {
            // The single continuation for both permission paths. Merchant-defined types arrive
            // here as PayType.cash with a non-zero _customId. Any other pay type value does
            // nothing.
            switch (_payType)
            {
                case PayType.cash:
                    CashRecharge(_customId);
                    break;
                case PayType.alipay:
                    MobilePayRecharge(false);
                    break;
                case PayType.wxpay:
                    MobilePayRecharge(true);
                    break;
            }
        }

        /// <summary>
        /// A separate cash recharge path that calls PayLogic.MemberRecharge directly with a token,
        /// device id and amount. Unlike RechargeFunc, it includes Mark and takes the staff id from
        /// the logged-in adminer instead of StaffSelected.
        /// </summary>
        private void CashPay()
        {
            if (string.IsNullOrEmpty(RechargeValue))
            {
                _messageBoxService.Show("充值金额不能为空！");
                return;
            }

            if (!Util.IsTwoDecimal(RechargeValue))
            {
                _messageBoxService.Show("充值金额格式不正确！");
                return;
            }

            var rechargeCond = new BaseCondDto<MemberRechargeCondDto>();
            rechargeCond.Token = SystemValue.Token;
            rechargeCond.DeviceId = ConfigManager.Instance.Config.GUID;

            rechargeCond.Param = new MemberRechargeCondDto();
            rechargeCond.Param.MemberId = MemberId;

            rechargeCond.Param.PayType = LorveZo.Service.Core.Enums.PayType.cash.ToString();
            // Parsed as double here, while the keypad and the mobile commands parse the amount as
            // decimal.
            rechargeCond.Param.Value = double.Parse(RechargeValue);
            rechargeCond.Param.Mark = Mark;
            rechargeCond.Param.From = "pc";

            rechargeCond.Param.StaffId = UserManager.Instance.Adminers.Staff_id;

            IsShowWaiting = true;
            Message = "正在充值，请稍等...";
            AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
            {
                return this._payLogic.MemberRecharge(rechargeCond);
            }, (result) =>
            {
                IsShowWaiting = false;
                // Counts as success only when the response exists, IsSuccess is true and the
                // Result flag is true. Any other case shows the generic failure message.
                if (result != null && result.IsSuccess == true && result.Result == true)
                {
                    _messageBoxService.ShowWin(result.Message, "提示");
                }
                else
                {
                    _messageBoxService.Show("充值失败！");
                }
            });
        }

        /// <summary>
        /// The amount is kept as text so the keypad can hold partial input such as "0." while
        /// typing. It is cleared after each successful recharge on every path.
        /// </summary>
        private string _rechargeValue;
        /// <summary>
        /// 充值金额
        /// </summary>
        public string RechargeValue
        {
            get { return _rechargeValue; }
            set
            {
                // Notifies only on a real change, so assigning the same text raises no
                // PropertyChanged event.
                if (_rechargeValue != value)
                {
                    _rechargeValue = value;
                    RaisePropertyChangedEvent("RechargeValue");
                }
            }
        }

        /// <summary>
        /// Free-text note copied into every operation log entry and into the CashPay request.
        /// </summary>
        private string _mark;
        /// <summary>
        /// 充值备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set
            {
                if (_mark != value)
                {
                    _mark = value;
                    RaisePropertyChangedEvent("Mark");
                }
            }
        }

        /// <summary>
        /// The first three entries are the fixed cash, WeChat and Alipay methods; merchant types
        /// follow with CustomId above zero. PayIsEnable drives every entry's IsEnabled.
        /// </summary>
        private ObservableCollection<PayViewModel> _payViewModelList;
        /// <summary>
        /// 支付方式数据集合
        /// </summary>
        public ObservableCollection<PayViewModel> PayViewModelList
        {
            get { return _payViewModelList; }
            set
            {
                if (_payViewModelList != value)
                {
                    _payViewModelList = value;
                    RaisePropertyChangedEvent("PayViewModelList");
                }
            }
        }

        /// <summary>
        /// 操作员列表
        /// </summary>
        private ObservableCollection<StaffModel> _staffList;
        /// <summary>
        /// Filled once in the constructor from EmployeeLogic; PrepareSelectStaff and the
        /// constructor pick StaffSelected from it.
        /// </summary>
        public ObservableCollection<StaffModel> StaffList
        {
            get { return _staffList; }
            set
            {
                if (_staffList != value)
                {
                    _staffList = value;
                    RaisePropertyChangedEvent("StaffList");
                }
            }
        }

        /// <summary>
        /// 当前登录操作员
        /// </summary>
        private StaffModel loginStaff;

        /// <summary>
        /// Backing field for StaffSelected. MobilePayRecharge and RechargeFunc read it directly for
        /// the operator id sent with each recharge.
        /// </summary>
        private StaffModel _staffSelected;
        /// <summary>
        /// 选中操作员
        /// </summary>
        public StaffModel StaffSelected
        {
            get { return _staffSelected; }
            set
            {
                if (_staffSelected != value)
                {
                    _staffSelected = value;
                    RaisePropertyChangedEvent("StaffSelected");
                }
            }
        }
    }
}
