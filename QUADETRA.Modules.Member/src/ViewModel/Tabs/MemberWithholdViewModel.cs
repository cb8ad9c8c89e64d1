/*
 * Runs the member deduction tab. An on-screen keypad builds the amount as text, and a single pay
 * button bound to SaveCmd checks the operator and amount before taking the deduction. SaveCmd
 * stores the button's parameter in _customId and checks the logged-in admin's permission. Without
 * that permission, a UserLoginViewModel is raised for authorisation, and its refresh event
 * continues the flow. CashWithhold then submits a negative recharge through RechargeWinViewModel
 * on a background thread. The result is handled on the UI dispatcher: on success a dialog, a log
 * entry, a cleared amount and a published MemberRechargeEvent; on failure an error message.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LorveZo.Tool.DataTool;
using System.Windows;
using LorveZo.WpfClient.Business;
using System.Windows.Input;
using LorveZo.Tool.Config;
using WpfClient.Modules.Member.Model;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using System.Threading;
using LorveZo.Tool.ViewTool;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core.Enums;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.Tool.Common;
using LorveZo.SqlServiceHelper.Model;
using WpfClient.Modules.Member.View;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using WpfClient.Modules.Coupon;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    public class MemberWithholdViewModel : TabItemBaseVM
    {
        PayLogic _payLogic;
        MemberLogic _memberLogic;
        IMessageBoxService _messageBoxService;
        
        public ICommand SaveCmd { get; set; }

        /// <summary>
        /// 数字等按钮命令
        /// </summary>
        public ICommand BtnCmd { get; set; }

        public int MemberId { get; set; }

        public string MemberName { get; set; }
        public string MemberSid { get; set; }

        private bool _payIsEnable;
        /// <summary>
        /// Passes the flag on to every pay button in PayViewModelList, so the buttons stay in step
        /// with it. The list is created in the constructor, so it exists once construction has
        /// finished.
        /// </summary>
        public bool PayIsEnable
        {
            get { return _payIsEnable; }
            set
            {
                if (_payIsEnable != value)
                {
                    _payIsEnable = value;
                    this.RaisePropertyChangedEvent("PayIsEnable");
                    foreach (var payVM in PayViewModelList)
                    { payVM.IsEnabled = value; }
                }
            }
        }

        UserLoginViewModel userLoginViewModel;
        /// <summary>
        /// Set only when the permission check fails and an authorisation prompt is raised, and set
        /// to null when the check passes. WithholdFunc reads its StaffId as the log's authoriser,
        /// or logs 0 when this is null.
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set
            {
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        /// <summary>
        /// Held as text because the keypad builds it one character at a time. SaveCmd checks that
        /// it passes Util.IsTwoDecimal and is not zero before it is used.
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
                if (_rechargeValue != value)
                {
                    _rechargeValue = value;
                    RaisePropertyChangedEvent("RechargeValue");
                }
            }
        }

        private ObservableCollection<PayViewModel> _payViewModelList;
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

        private ObservableCollection<StaffModel> _staffList;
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
        /// The staff entry whose Id matches SystemValue.LoginStaffId as text, found in the
        /// constructor. It is null when there is no match.
        /// </summary>
        StaffModel loginStaff;
        StaffModel _staffSelected;
        public StaffModel StaffSelected
        {
            get
            {
                return _staffSelected;
            }
            set
            {
                if (_staffSelected != value)
                {
                    _staffSelected = value;
                    RaisePropertyChangedEvent("StaffSelected");
                }
            }
        }

        public MemberWithholdViewModel()
        {
            Header = "会员扣款";
            _payLogic = new PayLogic();
            _memberLogic = new MemberLogic();
            _messageBoxService = new MessageBoxService();
            // The parameter is the key's text. "清空" clears the amount, "退格" drops the last
            // character, "." adds a decimal point, and any other key is appended as it is.
            // Example: keys 1, ., 5 give "1.5", and a backspace then gives "1.".
            BtnCmd = new RelayCommand(obj =>
            {
                string vaule = obj.ToString();
                switch (vaule)
                {
                    case "清空":
                        RechargeValue = "";
                        break;
                    case "退格":
                        if (!string.IsNullOrEmpty(RechargeValue))
                            RechargeValue = RechargeValue.Substring(0, RechargeValue.Length - 1);
                        break;
                    case "."://判断小数点
                        if (!string.IsNullOrEmpty(RechargeValue))
                        {
                            // A point pressed on an empty value gets a leading "0", so it never
                            // sits at index 0. A positive index therefore means the value already
                            // has a point, and the key is ignored.
                            if (RechargeValue.IndexOf('.') > 0)
                                return;
                            RechargeValue += vaule;
                        }
                        else
                        {
                            // A point pressed first becomes "0.", so the text always starts with a
                            // digit.
                            RechargeValue = "0" + vaule;
                        }
                        break;
                    default:
                        RechargeValue += vaule;
                        break;
                }
            });

            // The checks run in order: an operator is chosen, the amount is not empty, it passes
            // Util.IsTwoDecimal, and it is not zero. The first check that fails shows a message
            // and stops the command.
            SaveCmd = new RelayCommand(obj =>
            {
                try
                {    
                    //验证操作人员
                    if (StaffSelected == null)
                    {
                        _messageBoxService.Show("请选择操作员！");
                        return;
                    }

                    if (string.IsNullOrEmpty(RechargeValue))
                    {
                        _messageBoxService.Show("扣款金额不能为空！", "提示");
                        return;
                    }

                    if (!Util.IsTwoDecimal(RechargeValue))
                    {
                        _messageBoxService.Show("扣款金额格式不正确！", "提示");
                        return;
                    }
                    if (decimal.Parse(RechargeValue)==0m)
                    {
                        _messageBoxService.Show("扣款金额不能为0！", "提示");
                        return;
                    }

                    // The command parameter must be an integer in text form. WithholdFunc reads
                    // it: above zero selects a custom pay type, anything else selects cash. A
                    // non-numeric parameter throws here, and the catch below only logs it.
                    _customId= int.Parse(obj.ToString());
                    ValidUserFeature();
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.LogError("会员扣款错误", ex);
                }
            });

            // The list must exist before LoadOtherPayType runs. SaveCmd is assigned above this
            // point because the pay button takes the command reference when it is created.
            PayViewModelList = new ObservableCollection<PayViewModel>();

            LoadOtherPayType();

            StaffList = new ObservableCollection<StaffModel>();
            // Each employee becomes a selectable StaffModel, with Worker_num mapped to WorkerNum.
            var employeesDtoList = EmployeeLogic.Instance.GetEmployees();
            if (employeesDtoList.Any())
            {
                employeesDtoList.ForEach(it => StaffList.Add(new StaffModel
                {
                    Id = it.Id,
                    Name = it.Name,
                    WorkerNum = it.Worker_num
                }));

                loginStaff = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                // The fallback to the first entry is possible because the list is known to be
                // non-empty in this branch.
                StaffSelected = loginStaff != null ? loginStaff : StaffList.First();
            }
            else
            {
                // With no employees, no operator can be chosen, so SaveCmd stops at its first
                // check.
                StaffSelected = null;
            }
        }

        /// <summary>
        /// 准备选择操作员
        /// </summary>
        public void PrepareSelectStaff()
        {
            // Resets the choice to the first staff entry, which may differ from the logged-in
            // staff chosen in the constructor. An empty list leaves the selection unchanged.
            if (StaffList.Any())
            {
                StaffSelected = StaffList.First();
            }
        }

        /// <summary>
        /// 准备支付方式
        /// </summary>
        public void PreparePayTypes()
        {
            // The list is left alone if it holds any entry with CustomId above zero. Otherwise it
            // is rebuilt with the single deduction button.
            var payType = PayViewModelList.FirstOrDefault(it => it.CustomId > 0);
            if (payType != null)
            {

            }
            else
            {
                LoadOtherPayType();
            }
        }
        /// <summary>
        /// 加载其它支付类型
        /// </summary>
        private void LoadOtherPayType()
        {
            try
            {
                // Clearing first means repeated calls leave one button, not duplicates. The
                // button's IsEnabled starts from PayIsEnable, and the PayIsEnable setter updates
                // it afterwards. Any exception is logged and leaves whatever was added before it.
                PayViewModelList.Clear();
                //添加其他扣款方式按钮
                PayViewModelList.Add(new PayViewModel
                {
                    PayName = "扣款",
                    PayCmd = SaveCmd,
                    IsEnabled = PayIsEnable,
                    ImageUrl = new BitmapImage(new Uri("pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/icon_01.png", UriKind.RelativeOrAbsolute))
                });
            }

            catch (Exception ex)
            {
                LogHelper.Instance.LogError("加载其它支付类型出错", ex);
            }
        }

        private void ValidUserFeature()
        {
            var msg = string.Empty;
            // PermitCheck returns a nullable result, and only an explicit true counts as
            // permission, so null or false raises the authorisation prompt. Both paths end in
            // UserLoginViewModel_Evt_Refresh: directly when permission is granted, or when the
            // prompt raises Evt_Refresh.
            var permitIsSuccess = UserService.PermitCheck(SystemValue.LoginAdminerId, MemberFeatureType.kcye.ToString(), out msg);
            if (!(permitIsSuccess.HasValue && permitIsSuccess.Value == true))
            {
                UserLoginViewModel = new UserLoginViewModel
                {
                    EatingName = "会员增/扣积分验证权限",
                    Alias = MemberFeatureType.kcye.ToString()
                };
                // Each prompt is a new UserLoginViewModel, so the handler is attached to that new
                // instance only.
                UserLoginViewModel.Evt_Refresh += UserLoginViewModel_Evt_Refresh;
                UserLoginViewModel.IsShowCreatOrderWindow = true;
            }
            else
            {
                UserLoginViewModel = null;
                UserLoginViewModel_Evt_Refresh();
            }
        }

        /// <summary>
        /// Uses the _customId stored by SaveCmd, so it relies on SaveCmd having run its checks
        /// first.
        /// </summary>
        void UserLoginViewModel_Evt_Refresh()
        {
            CashWithhold(_customId);
        }

        /// <summary>
        /// if(customId>0)则为其它扣款方式
        /// </summary>
        /// <param name="customId"></param>
        void CashWithhold(int customId = 0)
        {
            // The waiting indicator is cleared only in WithholdFunc's dispatcher callback, which
            // runs on both success and failure.
            Message = "正在扣款，请稍等...";
            IsShowWaiting = true;
            // The submit runs off the UI thread. As a background thread, it does not keep the
            // process alive when the application exits.
            Thread th = new Thread(new ParameterizedThreadStart(WithholdFunc));
            th.IsBackground = true;
            th.Start(customId);
        }

        /// <summary>
        /// The placeholders are card number, amount, pay type name and remark; the remark is always
        /// passed empty here.
        /// </summary>
        string _withholdLogText = "会员卡号：{0}，扣款金额：{1}，扣款方式：{2}，备注：{3}";
        private int _customId=0;

        void WithholdFunc(object paraObj)
        {
            int customId = int.Parse(paraObj.ToString());
            RechargeWinViewModel rewin = new RechargeWinViewModel(null, null);
            rewin.MemberId = MemberId;
            // A deduction is sent as a negative recharge. For example, an entered "12.50" is
            // submitted as "-12.50".
            rewin.RechargeValue = "-" + RechargeValue;
            rewin.StaffId = _staffSelected.Id;
            // The pay type comes from the _customId field. Above zero gives custom with that id,
            // and anything else gives cash, with the id sent as text in both cases.
            BaseDto<RechargeSuccessWinViewModel> result = rewin.RechargeSubmit(_customId > 0 ? PayType.custom.ToString() : PayType.cash.ToString(),_customId.ToString(), memberRechargeRecordId: 0, memberName: MemberName, vcode: "");
            
            // Invoke blocks the worker thread until this UI work has finished, including the modal
            // dialog below.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (result.IsSuccess)
                {
                    // Part_GRID from the main window template is shown while the dialog is open
                    // and collapsed after it closes. If it is not found, the dialog still shows.
                    object gridobj = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
                    Grid mainGrid = gridobj as Grid;
                    if (mainGrid != null)
                    {
                        mainGrid.Visibility = System.Windows.Visibility.Visible;
                    }
                    Modules.Member.View.RechargeSuccessWinView recharge = new RechargeSuccessWinView();
                    string payTypeName = "现金";
                    // For a custom pay type, the matching button's name replaces "现金" in the log
                    // and sets the dialog's title text. With no matching button, the cash naming
                    // is kept.
                    if (_customId > 0)
                    {
                        PayViewModel pvm = PayViewModelList.Where(p => p.CustomId == _customId).FirstOrDefault();
                        if (pvm != null)
                        {
                            result.Result.PayTypeName = string.Format("{0}扣款成功", pvm.PayName);
                            payTypeName = pvm.PayName;
                        }
                    }
                    string withholdLog = string.Format(_withholdLogText, MemberSid, RechargeValue, payTypeName, "");
                    OperationLogService.Add(new OperationlogModel()
                    {
                        GoodsId = 0,
                        ServerId = 0,
                        IsSyn = false,
                        AuthorizerId = (this.UserLoginViewModel == null) ? 0 : this.UserLoginViewModel.StaffId,
                        ComeFrom = "pc",
                        Content = withholdLog,
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                        MemberId = MemberId,
                        OrderId = 0,
                        Type = "hykk",
                        OperatorId = OperationLogService.GetLoginStuffId()
                    });
                    recharge.DataContext = result.Result;
                    recharge.ShowDialog();
                    if (mainGrid != null)
                    {
                        mainGrid.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // The amount is cleared only after a success, so the next deduction starts
                    // from an empty keypad.
                    RechargeValue = string.Empty;
                     //充值成功发布消息(到客户端同步数据)
                    EventAggregatorRepository.Instance.EventAggregator.GetEvent<Events.MemberRechargeEvent>().Publish(result.IsSuccess);
                }
                else
                {
                    // Shows the server's message if there is one, or a generic failure text
                    // otherwise. The amount is kept, so the user can retry without retyping it.
                    _messageBoxService.Show((!string.IsNullOrEmpty(result.Message) ? result.Message : "扣款失败！"), "提示");
                }
                IsShowWaiting = false;
                Message = "";
            }));

        }
    }
}
