/*
 * Backs a window that changes a member's password, with two save paths that share the bound
 * password fields and the member held in MemberInfoDetailViewModelObj. SaveCmd validates input in
 * one of two ways, chosen by IsChecketSelf (self type: old password, confirmation and note
 * required; staff type: only the new password). It then sends a password-edit request through
 * AsyncInvokingHelper and, on success, updates the detail view model, publishes
 * EditMemberWinEvent, writes an operation log entry and closes the window. SavePwdCmd checks only
 * the new password, then saves the whole member record with that password set. IsChecketSelf's
 * setter and NextStepCmd only switch which panels are visible.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.Service.Core;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport;

using WpfClient.Modules.Member.Events;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.Member.View;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using System.Security.Cryptography;

namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// NonShared gives each import its own instance, so typed passwords and the target member are
    /// never shared between two open windows.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EditPwdWinViewModel : ScViewModelBase
    {
        #region
        /// <summary>
        /// Window that both save paths close after success; if it is left null, a successful save
        /// keeps the window open.
        /// </summary>
        public EditPwdWinView _EditPwdWinView
        {
            set;
            get;
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// Created in the constructor and used for the old-password lookup and for both save
        /// requests.
        /// </summary>
        private MemberLogic _memberLogic;
        /// <summary>
        /// Stored here, but SaveCmd publishes its success event through
        /// EventAggregatorRepository.Instance rather than through this field.
        /// </summary>
        private IEventAggregator _eventAggregator;
        #endregion

        #region 其他变量
        /// <summary>
        /// Member being edited: the save paths read its Id and Sid and write its Password, so the
        /// owner must assign it before either save command runs.
        /// </summary>
        public MemberInfoDetailViewModel MemberInfoDetailViewModelObj;
        #endregion

        #region
        public ICommand SaveCmd
        {
            set;
            get;
        }

        public ICommand NextStepCmd
        {
            set;
            get;
        }

        public ICommand SavePwdCmd
        {
            set;
            get;
        }
        #endregion

        #region 绑定字段

        private string _validCode;
        public string ValidCode
        {
            set
            {
                if (_validCode != value)
                {
                    _validCode = value;
                    RaisePropertyChangedEvent("ValidCode");
                }
            }
            get { return _validCode; }
        }

        private bool _isReadOnlyValidCode;
        public bool IsReadOnlyValidCode
        {
            set
            {
                if (_isReadOnlyValidCode != value)
                {
                    _isReadOnlyValidCode = value;
                    RaisePropertyChangedEvent("IsReadOnlyValidCode");
                }
            }
            get { return _isReadOnlyValidCode; }
        }

        private Visibility _isStaffTypeVisible;
        public Visibility IsStaffTypeVisible
        {
            set
            {
                if (_isStaffTypeVisible != value)
                {
                    _isStaffTypeVisible = value;
                    RaisePropertyChangedEvent("IsStaffTypeVisible");
                }
            }
            get { return _isStaffTypeVisible; }
        }

        private Visibility _isSelfTypeVisible;
        public Visibility IsSelfTypeVisible
        {
            set
            {
                if (_isSelfTypeVisible != value)
                {
                    _isSelfTypeVisible = value;
                    RaisePropertyChangedEvent("IsSelfTypeVisible");
                }
            }
            get { return _isSelfTypeVisible; }
        }

        private Visibility _nextStepVisibility;
        public Visibility NextStepVisibility
        {
            set
            {
                if (_nextStepVisibility != value)
                {
                    _nextStepVisibility = value;
                    RaisePropertyChangedEvent("NextStepVisibility");
                }
            }
            get { return _nextStepVisibility; }
        }

        private string _oldPassword;
        public string OldPassword
        {
            set
            {
                if (_oldPassword != value)
                {
                    _oldPassword = value;
                    RaisePropertyChangedEvent("OldPassword");
                }
            }
            get { return _oldPassword; }
        }

        private string _password;
        public string Password
        {
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChangedEvent("Password");
                }
            }
            get { return _password; }
        }

        private string _rePassword;
        public string RePassword
        {
            set
            {
                if (_rePassword != value)
                {
                    _rePassword = value;
                    RaisePropertyChangedEvent("RePassword");
                }
            }
            get { return _rePassword; }
        }

        private string _mark;
        public string Mark
        {
            set
            {
                if (_mark != value)
                {
                    _mark = value;
                    RaisePropertyChangedEvent("Mark");
                }
            }
            get { return _mark; }
        }

        private bool _isChecketSelf;
        /// <summary>
        /// Switches SaveCmd between self-type and staff-type validation and request fields; any
        /// change, in either direction, also resets the panels through ChangeVisible.
        /// </summary>
        public bool IsChecketSelf
        {
            set
            {
                if (_isChecketSelf != value)
                {
                    _isChecketSelf = value;
                    RaisePropertyChangedEvent("IsChecketSelf");
                    ChangeVisible();
                }
            }
            get { return _isChecketSelf; }
        }

        /// <summary>
        /// Sets the same layout whatever the new IsChecketSelf value is: self panel shown, staff
        /// and next-step panels collapsed.
        /// </summary>
        private void ChangeVisible()
        {
            IsStaffTypeVisible = System.Windows.Visibility.Collapsed;
            IsSelfTypeVisible = System.Windows.Visibility.Visible;
            NextStepVisibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        [ImportingConstructor]
        public EditPwdWinViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            #region
            // The field is already false, so the setter sees no change and ChangeVisible does not
            // run. Visibility fields default to Visible, so after these lines the self panel is
            // visible and the staff and next-step panels are collapsed.
            IsChecketSelf = false;
            IsStaffTypeVisible = Visibility.Collapsed;
            NextStepVisibility = Visibility.Collapsed;
            #endregion

            #region
            this.serviceLocator = serviceLocator;
            _eventAggregator = eventAggregator;
            _memberLogic = new MemberLogic();
            #endregion

            NextStepCmd = new RelayCommand(() =>
            {
                IsStaffTypeVisible = Visibility.Collapsed;
                IsSelfTypeVisible = Visibility.Visible;
            });

            #region 保存按钮
            SaveCmd = new RelayCommand(() =>
            {
                try
                {
                    #region
                    // Checks run in a fixed order, and each failure shows a message and returns
                    // before anything is sent. For the staff type only the empty check, the length
                    // check and the old-equals-new check apply.
                    if (IsChecketSelf && string.IsNullOrEmpty(OldPassword))
                    {
                        messageBoxService.Show("旧密码不能为空！", "提示");
                        return;
                    }

                    if (string.IsNullOrEmpty(Password))
                    {
                        messageBoxService.Show("密码不能为空！", "提示");
                        return;
                    }

                    if (IsChecketSelf)
                    {
                        if (string.IsNullOrEmpty(RePassword))
                        {
                            messageBoxService.Show("确认密码不能为空！", "提示");
                            return;
                        }
                    }

                    // Bounds are inclusive: a 5-character password fails, "abcdef" (6) passes, 12
                    // passes, 13 fails.
                    if (Password.Length < 6 || Password.Length > 12)
                    {
                        messageBoxService.Show("密码长度不正确！", "提示");
                        return;
                    }

                    if (IsChecketSelf)
                    {
                        // Runs synchronously before the waiting indicator appears, and is skipped
                        // when no member is set.
                        if (MemberInfoDetailViewModelObj != null)
                        {
                            string oldpwd = OldPassword;
                            MemberDto memberdto = _memberLogic.QueryMembersById(MemberInfoDetailViewModelObj.Id);
                            // Hashes the typed old password with Util.Md5 and compares it with the
                            // Password of the member just queried; a mismatch stops the save.
                            if (Util.Md5(oldpwd) != memberdto.Password)
                            {
                                messageBoxService.Show("旧密码不正确，如果忘记，请用忘记密码方式修改！", "提示");
                                return;
                            }
                        }
                    }
                    // Applies to both types. For the staff type OldPassword is whatever the field
                    // holds, and because Password is non-empty by this point, a null or empty
                    // OldPassword never matches it.
                    if (OldPassword == Password)
                    {
                        messageBoxService.Show("新密码与旧密码不能相同！", "提示");
                        return;
                    }
                    if (IsChecketSelf)
                    {
                        if (Password != RePassword)
                        {
                            messageBoxService.Show("确认密码不正确！", "提示");
                            return;
                        }
                    }
                    // Only the self type needs a note; the staff type sends a fixed note in the
                    // request instead.
                    if (IsChecketSelf)
                    {
                        if (string.IsNullOrEmpty(Mark))
                        {
                            messageBoxService.Show("备注不能为空！", "提示");
                            return;
                        }
                    }
                    #endregion

                    // The waiting indicator stays on until the result callback below turns it off.
                    this.Message = "正在修改密码，请稍等...";
                    this.IsShowWaiting = true;
                    // Declared outside the delegate so that the result callback can read
                    // Param.password after the request returns.
                    BaseCondDto<EditMemberPwdCondDto> _condDto = new BaseCondDto<EditMemberPwdCondDto>();

                    // The first delegate builds the request and returns the success flag from
                    // EditMemberPwdDto; the second lambda receives that flag.
                    AsyncInvokingHelper.Instance.AsyncTaskCall<bool>(delegate()
                    {
                        _condDto.Token = SystemValue.Token;
                        _condDto.DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID;
                        _condDto.Param = new EditMemberPwdCondDto();
                        // For the staff type the request carries an empty old password, repeats
                        // Password as the confirmation and uses the fixed note. The type field is
                        // the enum member's name.
                        _condDto.Param.old_password = IsChecketSelf ? OldPassword : "";
                        _condDto.Param.password = Password;
                        _condDto.Param.c_password = IsChecketSelf ? RePassword : Password;
                        _condDto.Param.mark = IsChecketSelf ? Mark : "忘记密码，需要重新设置";
                        _condDto.Param.type = IsChecketSelf ? MemberPwdEditType.self.ToString() : MemberPwdEditType.staff.ToString();
                        _condDto.Param.member_id = MemberInfoDetailViewModelObj.Id.ToString();
                        return _memberLogic.EditMemberPwdDto(_condDto);
                    },
                        (bool result) =>
                        {
                            this.IsShowWaiting = false;
                            // Cleared after both success and failure, so a retry needs the
                            // passwords typed again. Mark is kept, so the log entry below can
                            // still include it.
                            this.RePassword = this.Password = this.OldPassword = "";
                            if (result)
                            {
                                // Copies the password value sent in the request into the detail
                                // view model so that it reflects the change.
                                MemberInfoDetailViewModelObj.Password = _condDto.Param.password;
                                messageBoxService.Show("修改密码成功！", "提示");
                                // Tells EditMemberWinEvent subscribers, with true, that the member
                                // was edited.
                                EventAggregatorRepository.Instance.EventAggregator.GetEvent<EditMemberWinEvent>().Publish(true);
                                var content = string.Format("会员卡号:{0},修改了会员密码,备注:{1}", MemberInfoDetailViewModelObj.Sid, Mark);
                                // Local log entry holding the card number Sid and the Mark text,
                                // the member Id and the logged-in staff id, with the time from
                                // ConvertDateTimeInt of now; the other ids are zero and IsSyn is
                                // false.
                                OperationLogService.Add(new OperationlogModel
                                {
                                    GoodsId = 0,
                                    ServerId = 0,
                                    IsSyn = false,
                                    AuthorizerId = 0,
                                    ComeFrom = "pc",
                                    Content = content,
                                    Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                    MemberId = MemberInfoDetailViewModelObj.Id,
                                    OrderId = 0,
                                    Type = "mmbg",
                                    OperatorId = OperationLogService.GetLoginStuffId()
                                });
                                if (_EditPwdWinView != null)
                                    _EditPwdWinView.Close();
                            }
                            else
                            {
                                // Calls ConnectToWorkMan only to choose between a plain failure
                                // message and one that reports the network as unavailable.
                                bool isconnected = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                                messageBoxService.Show(isconnected ? "修改密码失败" : "修改密码失败，当前网络不可用，请检查你的网络设置", "提示");
                            }
                        }
                        );
                }
                catch (Exception ex)
                {
                    // Exceptions thrown in this block are only logged; the user sees no message.
                    LorveZo.Service.Core.LogHelper.Instance.LogError("会员修改密码出错", ex);
                }
            });
            #endregion

            // Collapses the self and staff panels and shows the next-step panel.
            NextStepCmd = new RelayCommand(() =>
            {
                IsSelfTypeVisible = Visibility.Collapsed;
                IsStaffTypeVisible = Visibility.Collapsed;
                NextStepVisibility = Visibility.Visible;
            });

            #region 保存按钮
            // Separate save path that checks only that the new password is non-empty and 6 to 12
            // characters long. It has no old-password, confirmation or note checks, publishes no
            // event and writes no operation log.
            SavePwdCmd = new RelayCommand(() =>
            {
                try
                {
                    #region
                    if (string.IsNullOrEmpty(Password))
                    {
                        messageBoxService.Show("密码不能为空！", "提示");
                        return;
                    }

                    if (Password.Length < 6 || Password.Length > 12)
                    {
                        messageBoxService.Show("密码长度不正确！", "提示");
                        return;
                    }
                    #endregion

                    // Builds a full member DTO: Util.TransSourceToDes2 fills it from the detail
                    // view model, then Password is replaced with the new value, and EditMember
                    // sends the whole record.
                    BaseCondDto<MemberDto> memberDto = new BaseCondDto<MemberDto>();
                    memberDto.Token = SystemValue.Token;
                    memberDto.DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID;
                    memberDto.Param = new MemberDto();
                    Util.TransSourceToDes2<MemberInfoDetailViewModel, MemberDto>(MemberInfoDetailViewModelObj, memberDto.Param);
                    memberDto.Param.Password = Password;

                    this.Message = "正在修改密码，请稍等...";
                    this.IsShowWaiting = true;
                    AsyncInvokingHelper.Instance.AsyncTaskCall<bool>(delegate()
                    {
                        return _memberLogic.EditMember(memberDto);
                    },
                        (bool result) =>
                        {
                            // Unlike SaveCmd, this path leaves the password fields as typed; the
                            // window closes only on success and only when a view is set.
                            this.IsShowWaiting = false;
                            if (result)
                            {
                                messageBoxService.Show("密码修改成功！", "提示");

                                if (_EditPwdWinView != null)
                                    _EditPwdWinView.Close();
                            }
                            else
                            {
                                messageBoxService.Show("密码修改失败！", "提示");
                            }
                        }
                        );
                }
                catch (Exception ex)
                {
                    // Exceptions from validation or from building the request are logged without
                    // any message to the user.
                    LorveZo.Service.Core.LogHelper.Instance.LogError("修改会员密码出错", ex);
                }
            });
            #endregion
        }
    }
}
