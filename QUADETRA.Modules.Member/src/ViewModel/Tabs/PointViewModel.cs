/*
 * Drives the tab where an operator gives or deducts a member's points. The constructor loads the
 * staff list and preselects the logged-in staff member. It also wires a keypad command that edits
 * PointStr and a save command that validates input before calling ValidUserFeature. That method
 * continues at once when the logged-in admin holds the permission for the chosen direction, or
 * else opens an authorization window whose Evt_Refresh leads to the same step.
 * UserLoginViewModel_Evt_Refresh sends the change in the background and, on success, logs it,
 * prints a slip, clears the input and publishes MemberPointRefreshEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.Member.Events;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.Member.ViewModel.Tabs;
using LorveZo.DataTransportObject;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;
using MiviDor.PrintHelper;
using WpfClient.Modules.Coupon;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    /// <summary>
    /// 积分相关接口
    /// </summary>
    public class PointViewModel : TabItemBaseVM
    {
        #region log
        //赠送记录文本
        private string _givePointLogText = "操作人：{4}\n会员卡号：{0}\n赠送积分：{1}\n当前可用积分：{2}\n备注：{3}\n赠送时间：{5}";

        //扣除记录文本
        private string _deductPointLogText = "操作人：{4}\n会员卡号：{0}\n扣除积分：{1}\n当前可用积分：{2}\n备注：{3}\n扣除时间：{5}";
        #endregion

        #region 员工
        /// <summary>
        /// Filled once in the constructor from EmployeeLogic; nothing in this class reloads it
        /// later.
        /// </summary>
        private ObservableCollection<StaffModel> _staffList;
        /// <summary>
        /// 员工列表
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

        //当前员工
        StaffModel loginStaff;
        /// <summary>
        /// Must be non-null to save; its Id goes into the update request and its Name into the log
        /// and printed slip.
        /// </summary>
        private StaffModel _staffSelected;
        /// <summary>
        /// 员工选择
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
        #endregion

        #region 成员
        MessageBoxService _messageBoxService;

        MemberLogic _memberLogic;

        /// <summary>
        /// 数字按钮命令
        /// </summary>
        public ICommand BtnCmd { get; set; }

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCmd { get; set; }

        /// <summary>
        /// 会员id
        /// </summary>
        public int MemberId { get; set; }

        /// <summary>
        /// 会员编号Sid
        /// </summary>
        public string MemberSid { get; set; }

        /// <summary>
        /// Non-null only after a permission check was refused and an authorization window was
        /// opened; the success callback reads its StaffId as the authorizer, and 0 is logged when
        /// it is null.
        /// </summary>
        private UserLoginViewModel userLoginViewModel;
        /// <summary>
        /// 当前登录用户的权限管理对象
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set
            {
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }
        #endregion

        #region Propertys
        /// <summary>
        /// Built by BtnCmd key presses or direct binding, and parsed with int.Parse when the update
        /// is sent, so it must hold a whole number by then.
        /// </summary>
        private string _pointStr;
        /// <summary>
        /// 更新积分
        /// </summary>
        public string PointStr
        {
            get { return _pointStr; }
            set
            {
                if (_pointStr != value)
                {
                    _pointStr = value;
                    RaisePropertyChangedEvent("PointStr");
                }
            }
        }

        private string _mark;
        /// <summary>
        /// 备注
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
        /// Chooses the direction throughout this class: permission alias, sign of the sent value,
        /// log text, log type and slip title all follow it. IsSubPoint is not read by this code.
        /// </summary>
        private bool _isAddPoint;
        /// <summary>
        /// 是否增加积分
        /// </summary>
        public bool IsAddPoint
        {
            get { return _isAddPoint; }
            set
            {
                if (_isAddPoint != value)
                {
                    _isAddPoint = value;
                    RaisePropertyChangedEvent("IsAddPoint");
                }
            }
        }

        public bool _isSubPoint;
        /// <summary>
        /// 是否扣除积分
        /// </summary>
        public bool IsSubPoint
        {
            get { return _isSubPoint; }
            set
            {
                if (_isSubPoint != value)
                {
                    _isSubPoint = value;
                    RaisePropertyChangedEvent("IsSubPoint");
                }
            }
        }

        private bool _isEnabled = true;
        /// <summary>
        /// IsEnabled
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChangedEvent("IsEnabled");
                }
            }
        }


        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        public PointViewModel()
        {
            this.Header = "赠扣积分";
            IsAddPoint = true;
            IsSubPoint = false;
            _memberLogic = new MemberLogic();
            _messageBoxService = new MessageBoxService();

            // The command parameter is the key's caption and must be non-null because ToString is
            // called on it. The three named captions edit the text, and any other caption is
            // appended as is.
            BtnCmd = new RelayCommand(obj =>
                {
                    string n = obj.ToString();
                    switch (n)
                    {
                        case "清空":
                            {
                                PointStr = "";
                                break;
                            }
                        case "退格":
                            {
                                if (!string.IsNullOrEmpty(PointStr))
                                {
                                    // Removes the last character, e.g. "125" becomes "12"; on
                                    // empty text nothing happens.
                                    PointStr = PointStr.Substring(0, PointStr.Length - 1);
                                }
                                break;
                            }
                        case ".":
                            {
                                // A dot on empty input yields "0." so keypad input does not start
                                // with a bare dot.
                                if (string.IsNullOrEmpty(PointStr))
                                {
                                    PointStr = "0.";
                                }
                                else if (PointStr.IndexOf('.') > 0)
                                {
                                }
                                else
                                {
                                    // Appends the dot only when IndexOf finds none past the first
                                    // position; "12" becomes "12." while "12." stays unchanged.
                                    PointStr += n;
                                }
                                break;
                            }
                        default:
                            {
                                // Digit keys append their caption, so pressing 1 then 2 on empty
                                // text gives "12".
                                PointStr += n;
                                break;
                            }

                    }

                });

            // Checks run in order and stop at the first failure with a message box: operator
            // chosen, text present, text accepted by Util.IsInteger, member set. Only then is the
            // permission step reached.
            SaveCmd = new RelayCommand(() =>
               {

                   //数据验证            
                   if (StaffSelected == null)
                   {
                       _messageBoxService.Show("请选择操作员！");
                       return;
                   }

                   if (string.IsNullOrEmpty(PointStr))
                   {
                       _messageBoxService.Show("积分不能为空！");
                       return;
                   }

                   if (Util.IsInteger(PointStr) == false)
                   {
                       _messageBoxService.Show("积分请输入数字！");
                       return;

                   }

                   // A MemberId of 0 is rejected here, so the caller must set it before saving.
                   if (MemberId == 0)
                   {
                       _messageBoxService.Show("该会员id不存在！");
                       return;
                   }

                   //验证权限
                   this.ValidUserFeature();
               });

            #region 员工
            this.StaffList = new ObservableCollection<StaffModel>();
            // Each employee is copied into a StaffModel; Any() requires GetEmployees to return a
            // non-null list.
            var staffTo = EmployeeLogic.Instance.GetEmployees();
            if (staffTo.Any())
            {
                staffTo.ForEach(it =>
                    StaffList.Add(new StaffModel()
                    {
                        Id = it.Id,
                        Name = it.Name,
                        WorkerNum = it.Worker_num
                    }));

                // StaffModel.Id is a string, so the login staff id is converted to text for the
                // match; if no employee matches, the first one in the list is preselected.
                loginStaff = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                StaffSelected = loginStaff != null ? loginStaff : StaffList.First();
            }
            else
            {
                // With no employees StaffSelected stays null and SaveCmd stops at its first check.
                StaffSelected = null;
            }

            #endregion
        }

        /// <summary>
        /// 验证用户权限
        /// </summary>
        private void ValidUserFeature()
        {
            string errorInfo;//验证错误返回信息
            // The feature alias is zjjf when adding and kcjf when deducting; a null result counts
            // as a refusal, the same as false.
            bool? isFeature = UserService.PermitCheck(SystemValue.LoginAdminerId, IsAddPoint ? MemberFeatureType.zjjf.ToString() : MemberFeatureType.kcjf.ToString(), out errorInfo);
            if (!(isFeature.HasValue && isFeature.Value))
            {
                // On refusal a fresh authorization window model is created for the same alias; its
                // Evt_Refresh is wired to the update, so the change runs only after that window
                // raises the event.
                UserLoginViewModel = new UserLoginViewModel()
                {
                    EatingName = "会员增/扣积分验证权限"
                };
                UserLoginViewModel.Alias = IsAddPoint ? MemberFeatureType.zjjf.ToString() : MemberFeatureType.kcjf.ToString();
                UserLoginViewModel.Evt_Refresh += UserLoginViewModel_Evt_Refresh;
                UserLoginViewModel.IsShowCreatOrderWindow = true;
            }
            else
            {
                // Cleared so the log records AuthorizerId 0 when the logged-in admin already had
                // the permission, then the update runs immediately.
                UserLoginViewModel = null;
                UserLoginViewModel_Evt_Refresh();
            }
        }

        /// <summary>
        /// 用户登录成功事件触发时执行操作
        /// </summary>
        private void UserLoginViewModel_Evt_Refresh()
        {
            // The waiting overlay is raised before the background call and lowered only in the
            // result callback, whatever the outcome.
            Message = "正在更新积分，请稍等...";
            IsShowWaiting = true;
            AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
            {
                BaseCondDto<UpdateMemberPointCondDto> condDto = new BaseCondDto<UpdateMemberPointCondDto>();
                condDto.Token = SystemValue.Token;
                condDto.DeviceId = ConfigManager.Instance.Config.GUID;
                condDto.Param = new UpdateMemberPointCondDto();
                condDto.Param.MemberId = MemberId;
                condDto.Param.Mark = Mark;
                // The sign carries the direction: PointStr "50" sends 50 when adding and -50 when
                // deducting.
                condDto.Param.Value = IsAddPoint ? int.Parse(PointStr) : -int.Parse(PointStr);
                condDto.Param.StaffId = _staffSelected.Id;
                string errorInfo = "";
                // A null MemberDto marks failure, and errorInfo is filled through ref with the
                // reason.
                MemberDto memberDto = _memberLogic.UpdateMemberPointDto(condDto, ref errorInfo);

                if (memberDto == null)
                {
                    // Messages are shown through the application Dispatcher because this code runs
                    // inside the background lambda.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // A failed WorkMan connection replaces the text with a network warning for
                        // the chosen direction; otherwise the service's own errorInfo is shown.
                        var isNewWork = WorkerManClient.Instance.ConnectToWorkMan();
                        if (!isNewWork)
                        {
                            errorInfo = IsAddPoint ? "赠送积分失败，当前网络不可用，请检查你的网络设置" : "扣减积分失败，当前网络不可用，请检查你的网络设置";
                            _messageBoxService.Show(errorInfo);
                        }
                        else
                        {

                            //网络可用，显示其他错误信息
                            _messageBoxService.Show(errorInfo);

                        }
                    }));
                }

                // A null return makes the result callback skip logging, printing and refreshing.
                return memberDto;
            }, result =>
             {

                 IsShowWaiting = false;

                 if (result != null)
                 {
                     // Log type defaults to kcjf for a deduction and becomes zsjf when adding.
                     string type = "kcjf";
                     // Placeholders map as {0} MemberSid, {1} PointStr, {2} the Total_point
                     // returned by the server, {3} Mark, {4} operator name, {5} current time; the
                     // text lists the operator first, so {4} appears at the top.
                     string stringLog = string.Format(_deductPointLogText, MemberSid, PointStr, result.Total_point, Mark, _staffSelected.Name, DateTime.Now.ToString());
                     if (IsAddPoint)
                     {
                         type = "zsjf";
                         stringLog = string.Format(_givePointLogText, MemberSid, PointStr, result.Total_point, Mark, _staffSelected.Name, DateTime.Now.ToString());
                     }

                     // The entry is stored with IsSyn false and ServerId 0, and records the change
                     // under MemberId with the type code chosen above.
                     OperationLogService.Add(new OperationlogModel()
                     {
                         GoodsId = 0,
                         ServerId = 0,
                         IsSyn = false,
                         AuthorizerId = UserLoginViewModel == null ? 0 : UserLoginViewModel.StaffId,
                         ComeFrom = "pc",
                         Content = stringLog,
                         Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                         MemberId = MemberId,
                         OrderId = 0,
                         Type = type,
                         OperatorId = OperationLogService.GetLoginStuffId()
                     });

                     //打印积分变更小票
                     PrintManager.Instance.PrintPointUpdate(stringLog, IsAddPoint ? "赠送积分" : "扣除积分");

                     // PointStr is cleared only after the log and slip have used it, so both show
                     // the entered amount.
                     _messageBoxService.Show("积分更新成功！");
                     PointStr = "";
                     // Publishing MemberPointRefreshEvent with true lets other subscribers reload
                     // the member's points after the change.
                     EventAggregatorRepository.Instance.EventAggregator.GetEvent<MemberPointRefreshEvent>().Publish(true);
                 }

             }
             );
        }
    }
}
