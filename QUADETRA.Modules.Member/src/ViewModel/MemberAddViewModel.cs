/*
 * Drives the window that either registers a new member or edits an existing one, chosen by the
 * constructor's isAddMember flag. The constructor fills the lookup lists in InitalData and, in
 * edit mode, loads the stored record through InitialEditMember. It then builds AddMemberCmd, which
 * validates the form and checks mobile, card number and serial number for uniqueness through
 * MemberLogic. After that it builds a BaseCondDto<MemberDto> and runs AddMember or EditMember
 * through AsyncInvokingHelper. On success it closes _MemberAddView if that was set and publishes
 * NotifyMemberListRefresh through _EventAggregator, which the creator must assign before the
 * command runs.
 */
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Business;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.Member.View;
using System.Windows;
using LorveZo.Tool;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.ViewTool;
using LorveZo.Tool.MefTool;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Config;
using LorveZo.Service.Core.BaseDto;
using MiviDor.Client;
using WpfClient.Modules.Coupon;

namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// Members used but not declared here, such as Message, IsShowWaiting and
    /// RaisePropertyChangedEvent, come through ScViewModelBase.
    /// </summary>
    public class MemberAddViewModel : ScViewModelBase
    {
        //创建一个事件聚合对象  
       public  IEventAggregator _EventAggregator;

        /// <summary>
        /// 会员业务逻辑层
        /// </summary>
        private MemberLogic _memberLogic;

        /// <summary>
        /// 传递共享的消息盒子
        /// </summary>
        public IMessageBoxService _messageBoxService;

        /// <summary>
        /// 是否验证成功并关闭窗口
        /// </summary>
        public bool IsAddSucess { get; set; }

        /// <summary>
        /// 当前窗口
        /// </summary>
        public MemberAddView _MemberAddView { get; set; }

        /// <summary>
        /// 会员主列表信息
        /// </summary>
        private MemberInfoDetailViewModel _memberInfoDetailViewModelObj;

        /// <summary>
        /// 加载等级列表
        /// </summary>
        private ObservableCollection<MemberLevelIdViewModel> _memberLevelIdViewModelList;

        /// <summary>
        /// 当前选中的等级项
        /// </summary>
        private MemberLevelIdViewModel _memberLevelIdViewModelSelected;

        /// <summary>
        /// 会员等级有效期列表
        /// </summary>
        private ObservableCollection<string> _memberLevelValidYears;

        /// <summary>
        /// 会员等级有效期
        /// </summary>
        private string _memberLevelSelectYear;

        /// <summary>
        /// 是否显示会员等级有效期下拉框
        /// </summary>
        private Visibility showValidYears;

        /// <summary>
        /// 办卡员工姓名
        /// </summary>
        private ObservableCollection<StaffModel> _staffList;

        /// <summary>
        /// 办卡员工选中项
        /// </summary>
        private StaffModel _staffSelected;

        /// <summary>
        /// 性别列表
        /// </summary>
        private ObservableCollection<SexModel> _sexList;

        /// <summary>
        /// 选中的性别项
        /// </summary>
        private SexModel _sexSelected;
        
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 添加会员页面初始化
        /// </summary>
        /// <param name="isAddMember">是否新增会员</param>
        public MemberAddViewModel(bool isAddMember = true,MemberInfoDetailViewModel memberInfoDetailViewModel = null)
        {
            // Any exception during construction is logged at the catch and swallowed, so the
            // object can come back partly built; for example, AddMemberCmd stays null if
            // InitalData throws.
            try
            {
                // Created first because both InitalData and InitialEditMember query MemberLogic.
                _memberLogic = new MemberLogic();
                // Must be set before InitalData, which fills the staff list differently for add
                // and edit.
                _isAddMember = isAddMember;
                Title = _isAddMember ? "新增会员" : "修改资料";
                // IsEnable and IsLoss are always opposite: adding gives IsEnable true and IsLoss
                // false, editing gives the reverse.
                IsEnable = _isAddMember;
                IsLoss = !isAddMember;
                // A null argument gives the form a fresh empty record; otherwise the caller's
                // instance is bound and edited in place, so the caller sees the typed changes in
                // that same object.
                if (memberInfoDetailViewModel == null)
                {
                    MemberInfoDetailViewModelObj = new MemberInfoDetailViewModel();
                }
                else
                {
                    MemberInfoDetailViewModelObj = memberInfoDetailViewModel;
                }
                //数据初始化
                _messageBoxService = new MessageBoxService();
                // Stays false until a save succeeds; failed attempts set it back to false.
                IsAddSucess = false;
                // Must run before InitialEditMember, which indexes into SexList and
                // MemberLevelValidYears. In edit mode, InitalData's staff lookup reads Staff_id
                // from the passed object, not from the record InitialEditMember reloads.
                InitalData();
                if (!_isAddMember)//修改会员资料
                {
                    // Edit mode reloads the member and decides CanModifyPayMemberLevel there.
                    InitialEditMember();
                }
                else
                {
                    // A new member may always pick any level, including a paid one.
                    CanModifyPayMemberLevel = true;
                }

                // The lambda runs later, when the command executes, so the constructor's try/catch
                // does not cover exceptions thrown here. The checks run in a fixed order and stop
                // at the first failure, showing one message.
                AddMemberCmd = new RelayCommand(() =>
                {                   
                    // The staff check applies only when adding; in edit mode StaffSelected may
                    // legitimately be null when the member's staff was not found.
                    if (_isAddMember && StaffSelected==null)
                    {
                       //选择会员卡办理人
                       _messageBoxService.Show("请选择办卡员工！");
                    }
                    else if (string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Mobile))
                    {
                        //手机号不能为空
                        _messageBoxService.Show("手机号不能为空！");
                    }
                    else if (!LorveZo.Service.Core.Helpers.Util.IsMobile(MemberInfoDetailViewModelObj.Mobile))
                    {
                        // Util.IsMobile from Service.Core.Helpers decides what counts as a valid
                        // mobile number.
                        _messageBoxService.Show("手机号格式不正确！");                       
                    }
                    else if (string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Name))
                    {
                        //姓名不能为空
                        _messageBoxService.Show("姓名不能为空！");
                    }
                    else if (string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Sid))
                    {
                        //会员卡号不能为空
                        _messageBoxService.Show("会员卡号不能为空！");
                    }                   
                    else
                    {                       
                       // The two modes check uniqueness differently. Adding rejects any existing
                       // match. Editing checks only fields whose value changed and ignores a match
                       // that is the member itself.
                       if (isAddMember)
                        {
                            //根据手机号码判断是否已存在该会员存在则提示
                            var mem = _memberLogic.GetMemberByMobile(MemberInfoDetailViewModelObj.Mobile);
                            // Example: typing a mobile already stored for another member stops
                            // here with a message and sends nothing.
                            if (mem != null)
                            {
                                _messageBoxService.Show("该电话号码已存在！");
                                return;
                            }

                            // The card number (Sid) must also be unused by any stored member.
                            var mem1 = _memberLogic.QueryMembersBySid(MemberInfoDetailViewModelObj.Sid);
                            if (mem1 != null)
                            {
                                _messageBoxService.Show("该会员卡已经存在！");
                                return;
                            }
                            // The serial number is optional; an empty one is never checked for
                            // duplicates.
                            if (!string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Serial_number))
                            {
                                var mem2 = _memberLogic.QueryMembersBySerialNum(MemberInfoDetailViewModelObj.Serial_number);
                                if (mem2 != null)
                                {
                                    _messageBoxService.Show("该会员的序列号已存在");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Editing also requires a payment password; adding does not check it
                            // here.
                            if (string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Password))
                            {
                                 //会员卡支付密码不能为空
                                 _messageBoxService.Show("会员卡支付密码不能为空！");
                                 return;
                            }
                            if (string.IsNullOrEmpty(this.MemberInfoDetailViewModelObj.Sid))//会员卡号为空
                            {
                                _messageBoxService.Show("会员卡号不能为空");
                                return;
                            }

                            // The stored record is reloaded by Id so its current values can be
                            // compared with the edited ones.
                            var dbmemberInfo = _memberLogic.QueryMembersById(MemberInfoDetailViewModelObj.Id);
                            if (dbmemberInfo!=null)
                            {
                                // Example: editing member 5 and changing the mobile to one held by
                                // member 7 is rejected. If the lookup returns member 5 itself, the
                                // change is allowed.
                                if (dbmemberInfo.Mobile!=MemberInfoDetailViewModelObj.Mobile)
                                {
                                    //当手机号更改时，需要判断手机号是否被占用
                                    var mem1 = _memberLogic.GetMemberByMobile(MemberInfoDetailViewModelObj.Mobile);
                                    if (mem1!=null)
                                    {
                                        if (dbmemberInfo.Id!=mem1.Id)
                                        {
                                            _messageBoxService.Show("电话号码已被其它会员中占用");
                                            return;
                                        }
                                    }
                                }

                                // Same rule as the mobile check, applied to the card number.
                                if (dbmemberInfo.Sid != MemberInfoDetailViewModelObj.Sid)
                                {
                                    //当会员卡号更改时，需要判断会员卡号是否被占用
                                    var dbmem2 =  _memberLogic.QueryMembersBySid(MemberInfoDetailViewModelObj.Sid);
                                    if (dbmem2!=null)
                                    {
                                        if (dbmemberInfo.Id != dbmem2.Id)
                                        {
                                            _messageBoxService.Show("会员卡号已被其它会员中占用");
                                            return;
                                        }
                                    }
                                }

                                // Clearing the serial number skips its check entirely; only a
                                // non-empty, changed value is looked up.
                                if (!string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Serial_number))
                                {
                                    if (dbmemberInfo.Serial_number!= MemberInfoDetailViewModelObj.Serial_number)
                                    {
                                        //当自编号更改时，需要判断是否被占用
                                        var dbmem3 = _memberLogic.QueryMembersBySerialNum(MemberInfoDetailViewModelObj.Serial_number);
                                        if (dbmem3 != null)
                                        {
                                            if (dbmemberInfo.Id != dbmem3.Id)
                                            {
                                                _messageBoxService.Show("会员卡序列号已被其它会员中占用");
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the stored record cannot be found, the command logs the Id
                                // and returns without any message to the user, before the waiting
                                // indicator is shown.
                                LogHelper.Instance.LogError(string.Format("会员挂失时，根据会员id：{0}查询会员不存在",MemberInfoDetailViewModelObj.Id));
                                return;
                            }                           
                        }
                       
                        // The waiting text and indicator are set before the background call; both
                        // result callbacks set IsShowWaiting back to false at their end.
                        Message = isAddMember ? "正在添加会员，请稍等..." : "正在修改会员，请稍等...";
                        IsShowWaiting = true;

                        var memberDto = new BaseCondDto<MemberDto>();
                        // Every request carries the session token from SystemValue and the device
                        // GUID from ConfigManager.
                        memberDto.Token = SystemValue.Token;
                        //添加请求设备唯一编号
                        memberDto.DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID;
                        // TransSourceToDes builds the MemberDto from the bound view model; the
                        // lines below then set the fields sent, so those hold the form's values
                        // whatever that mapping produced.
                        memberDto.Param = Util.TransSourceToDes<MemberDto>(MemberInfoDetailViewModelObj);
                        memberDto.Param.Name = MemberInfoDetailViewModelObj.Name;
                        memberDto.Param.Mobile = MemberInfoDetailViewModelObj.Mobile;
                        // Both timestamps come from ConvertDateTimeInt on the current time and are
                        // narrowed to int.
                        memberDto.Param.Created = (int)LorveZo.Service.Core.Helpers.Util.ConvertDateTimeInt(DateTime.Now);
                        memberDto.Param.Updated = (int)LorveZo.Service.Core.Helpers.Util.ConvertDateTimeInt(DateTime.Now); 
                        memberDto.Param.Active = 0;
                        memberDto.Param.Password = MemberInfoDetailViewModelObj.Password;
                        memberDto.Param.Sid = MemberInfoDetailViewModelObj.Sid;  
                        // A selected staff member's string Id is parsed with int.Parse, which
                        // throws on non-numeric text. With no selection, as in edit mode when the
                        // staff was not found, the stored Staff_id is kept.
                        memberDto.Param.Staff_id = this.StaffSelected==null? MemberInfoDetailViewModelObj.Staff_id:int.Parse(this.StaffSelected.Id);
                        // An empty birthday falls back to a fixed default date; anything else goes
                        // through DateTime.Parse with the current culture.
                        memberDto.Param.Birthday = !string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Birthday)?DateTime.Parse(MemberInfoDetailViewModelObj.Birthday):DateTime.Parse("2001-01-01");
                        // A null or empty value falls back to now. Anything else is passed to
                        // DateTime.Parse.
                        memberDto.Param.Lunar_birthday = string.IsNullOrEmpty(MemberInfoDetailViewModelObj.Lunar_birthday) ? DateTime.Now : DateTime.Parse(MemberInfoDetailViewModelObj.Lunar_birthday);
                        memberDto.Param.Is_lunar_birthday = MemberInfoDetailViewModelObj.Is_lunar_birthday;                        
                        memberDto.Param.Serial_number = MemberInfoDetailViewModelObj.Serial_number;
                        // No selected level sends level id 0.
                        memberDto.Param.Member_level_id = this.MemberLevelIdViewModelSelected!=null?this.MemberLevelIdViewModelSelected.Id:0;
                        // The range is 0 when no level is selected, the level is not paid (Is_pay
                        // 0) or no period is chosen. Otherwise it is the period's 1-based position
                        // in MemberLevelValidYears, e.g. the second entry gives 1 + 1 = 2.
                        memberDto.Param.member_level_valid_range = this.MemberLevelIdViewModelSelected==null || this.MemberLevelIdViewModelSelected.Is_pay==0 || this.MemberLevelSelectYear==null ? 0 : MemberLevelValidYears.IndexOf(MemberLevelSelectYear)+1;
                        // Sends SexModel.Name, the "male"/"female" code from InitalData, not the
                        // display text.
                        memberDto.Param.Gender = SexSelected.Name;                     
                       if (isAddMember)
                       {
                         // The first lambda runs AddMember through AsyncInvokingHelper; the second
                         // receives its result.
                         AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                            {
                                return _memberLogic.AddMember(memberDto);
                            }, (resultVal) =>
                            {
                                // A null result or IsSuccess false shows no message; only the
                                // waiting indicator is hidden.
                                if (resultVal != null)
                                {
                                    if (resultVal.IsSuccess)
                                    {
                                        // A positive Result counts as success, and its value is
                                        // parsed as the new member's Id for the log entry.
                                        if (resultVal.Result>0)
                                        {
                                            _messageBoxService.Show("添加成功！");
                                            IsAddSucess = true;

                                            //记录会员操作日志
                                            var msg = string.Format("新增会员卡号:{0}", memberDto.Param.Sid);
                                            // The add log is written separately through
                                            // OperationLogService with IsSyn false, unlike the
                                            // edit path, which sends its log inside the DTO.
                                            var memberOperationLogModel = new LorveZo.SqlServiceHelper.Model.OperationlogModel
                                            {
                                                GoodsId = 0,
                                                ServerId = 0,
                                                IsSyn = false,
                                                AuthorizerId = 0,
                                                ComeFrom = "pc",
                                                Content = msg,
                                                Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                                MemberId = int.Parse(resultVal.Result.ToString()),
                                                OrderId = 0,
                                                Type = "xzhy",
                                                OperatorId = LorveZo.SqlServiceHelper.Services.OperationLogService.GetLoginStuffId(),///当前操作员ID是当前系统登录用户ID
                                            };
                                            LorveZo.SqlServiceHelper.Services.OperationLogService.Add(memberOperationLogModel);


                                            // The window closes only if the creator assigned
                                            // _MemberAddView.
                                            if (_MemberAddView != null)
                                            {
                                                _MemberAddView.Close();
                                            }

                                            //通知会员列表刷新页面
                                            _EventAggregator.GetEvent<NotifyMemberListRefresh>().Publish("刷新会员列表");
                                        }
                                        else
                                        {
                                            // ConnectToWorkMan decides whether to show the
                                            // service's message or a network-unavailable message.
                                            var isNet = WorkerManClient.Instance.ConnectToWorkMan();
                                            _messageBoxService.Show(string.Format("添加失败:{0}", isNet ? resultVal.Message : "当前网络不可用，请检测你的网络设置"));
                                            IsAddSucess = false;
                                        }
                                    }
                                }
                                IsShowWaiting = false;
                            });
                        }
                       else
                       {
                           // In edit mode, the log entry is built inside the background lambda and
                           // attached to the DTO as MemberEditLog, so it travels with the
                           // EditMember request.
                           AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                           {
                               //记录会员日志信息
                               if (EditMemberInfo!=null)
                               {
                                   // The text compares the EditMemberInfo snapshot taken in
                                   // InitialEditMember with the new values. The password is never
                                   // written, only whether it changed.
                                   var msg = string.Format("会员卡号:{0},修改会员信息，姓名：{1}->{2}、手机：{3}->{4}、卡序列号：{5}->{6}、支付密码：{7}",
                                   memberDto.Param.Sid, EditMemberInfo.Name, memberDto.Param.Name, EditMemberInfo.Mobile, memberDto.Param.Mobile,
                                   EditMemberInfo.Serial_number, memberDto.Param.Serial_number, EditMemberInfo.Password != memberDto.Param.Password ? "已修改" : "未修改");

                                   // OperatorId here is parsed from SystemValue.OperatorUserId,
                                   // while the add path asks OperationLogService.GetLoginStuffId.
                                   var memberOperationLogModel = new LorveZo.SqlServiceHelper.Model.OperationlogModel
                                   {
                                       GoodsId = 0,
                                       ServerId = 0,
                                       IsSyn = false,
                                       AuthorizerId = 0,
                                       ComeFrom = "pc",
                                       Content = msg,
                                       Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                       MemberId = MemberInfoDetailViewModelObj.Id,
                                       OrderId = 0,
                                       Type = "hyxg",
                                       OperatorId = int.Parse(SystemValue.OperatorUserId),///会员操作人ID为当前操作员ID
                                   };
                                   memberDto.Param.MemberEditLog = memberOperationLogModel;
                               }                              
                            
                               // Set explicitly so EditMember targets the record whose Id was
                               // checked above.
                               memberDto.Param.Id = MemberInfoDetailViewModelObj.Id;
                               return _memberLogic.EditMember(memberDto);
                           }, (resultVal) =>
                            {
                                // EditMember returns only a bool, so a failure has no service
                                // message to show.
                                if (resultVal)
                                {
                                    _messageBoxService.Show("修改成功！");
                                    IsAddSucess = true;


                                    if (_MemberAddView != null)
                                    {
                                        _MemberAddView.Close();
                                    }

                                    //通知会员列表刷新页面
                                    _EventAggregator.GetEvent<NotifyMemberListRefresh>().Publish("刷新会员列表");
                                }
                                else
                                {
                                    // Same network check as the add path, picking between two
                                    // failure texts.
                                    var isNet = WorkerManClient.Instance.ConnectToWorkMan();
                                    _messageBoxService.Show(isNet ? "修改失败" : "修改失败，当前网络不可用，请检测你的网络设置");
                                    IsAddSucess = false;
                                }
                                // Runs on both outcomes so the waiting indicator never stays
                                // visible after a reply.
                                IsShowWaiting = false;
                            });
                       }
                    }
                });
            }
            catch(Exception ex)
            {
                // Only construction errors reach this log; command errors happen later, outside
                // this try.
                LorveZo.Service.Core.LogHelper.Instance.LogError("初始化添加会员出错：", ex);
            }
        }

        /// <summary>
        /// 是否添加会员,false：修改会员资料
        /// </summary>
        public bool _isAddMember { get; set; }

        /// <summary>
        /// 只有在能修改等级时可以修改支付等级(已是付费等级的会员修改资料时不能修改)
        /// </summary>
        public bool CanModifyPayMemberLevel { get; set; }
        /// <summary>
        /// 会员的部分属性是否允许修改
        /// </summary>
        public bool IsEnable { get; set; }
        /// <summary>
        /// 会员是否已经挂失过（true：会员已经挂失过，false：没有挂失过)
        /// </summary>
        public bool IsLoss { get; set; }
        /// <summary>
        /// 会员主列表信息
        /// </summary>
        public MemberInfoDetailViewModel MemberInfoDetailViewModelObj
        {
            get { return _memberInfoDetailViewModelObj; }
            set
            {
                // Like the other setters below, it raises PropertyChanged only when the new value
                // differs from the stored one.
                if (_memberInfoDetailViewModelObj != value)
                {
                    _memberInfoDetailViewModelObj = value;
                    RaisePropertyChangedEvent("MemberInfoDetailViewModelObj");
                }
            }
        }

        /// <summary>
        /// 修改会员前的会员信息
        /// </summary>
        public MemberInfoDetailViewModel EditMemberInfo { get; set; }

        /// <summary>
        /// 加载等级列表
        /// </summary>
        public ObservableCollection<MemberLevelIdViewModel> MemberLevelIdViewModelList
        {
            get { return _memberLevelIdViewModelList; }
            set
            {
                if (_memberLevelIdViewModelList != value)
                {
                    _memberLevelIdViewModelList= value;
                    RaisePropertyChangedEvent("MemberLevelIdViewModelList");
                }
            }
        }

        /// <summary>
        /// 当前选中的等级项
        /// </summary>
        public MemberLevelIdViewModel MemberLevelIdViewModelSelected
        {
            get { return _memberLevelIdViewModelSelected; }
            set
            {
                if (_memberLevelIdViewModelSelected != value)
                {
                    // Selecting a level also drives ShowValidYears: Visible only for a non-null
                    // level with Is_pay 1, otherwise Collapsed.
                    _memberLevelIdViewModelSelected = value;
                    RaisePropertyChangedEvent("MemberLevelIdViewModelSelected");
                    //根据是否有有效期判定是否显示会员等级有效期下拉框
                    this.ShowValidYears = value != null && value.Is_pay == 1 ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// 会员等级有效期列表
        /// </summary>
        public ObservableCollection<string> MemberLevelValidYears
        {
            get { return _memberLevelValidYears; }
            set
            {
                if (_memberLevelValidYears != value)
                {
                    _memberLevelValidYears= value;
                    RaisePropertyChangedEvent("MemberLevelValidYears");
                }
            }
        }
        /// <summary>
        /// 会员等级有效期
        /// </summary>
        public string MemberLevelSelectYear
        {
            get { return _memberLevelSelectYear; }
            set 
            {
                // Holds one of the MemberLevelValidYears strings; the command turns it into a
                // 1-based index. A value not in the list gives IndexOf -1, so 0 is sent.
                if(_memberLevelSelectYear!=value)
                {
                    _memberLevelSelectYear=value;
                    RaisePropertyChangedEvent("MemberLevelSelectYear");
                }
            }
        }
        /// <summary>
        /// 是否显示会员等级有效期下拉框
        /// </summary>
        public Visibility ShowValidYears
        {
            get { return showValidYears; }
            set 
            {
                if (showValidYears != value)
                {
                    showValidYears = value;
                    RaisePropertyChangedEvent("ShowValidYears");
                }
            }
        }
        /// <summary>
        /// 员工姓名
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
        /// 办卡员工选中项
        /// </summary>
        public StaffModel StaffSelected
        {
            get { return _staffSelected; }
            set
            {
                // In add mode the command refuses to save while this is null.
                if(_staffSelected!=value)
                {
                    _staffSelected=value;
                    RaisePropertyChangedEvent("StaffSelected");
                }
            }
        } 
        /// <summary>
        /// 性别列表
        /// </summary>
        public ObservableCollection<SexModel> SexList
        {
            get { return _sexList; }
            set
            {
                // SexList is replaced only in InitalData; its item order matters to
                // InitialEditMember.
                if (_sexList != value)
                {
                    _sexList = value;
                    RaisePropertyChangedEvent("SexList");
                }
            }
        }
        /// <summary>
        /// 选中的性别项
        /// </summary>
        public SexModel SexSelected
        {
            get { return _sexSelected; }
            set
            {
                // Defaults to the first SexList entry and is overwritten from the stored gender
                // when editing.
                if(_sexSelected!=value)
                {
                    _sexSelected=value;
                    RaisePropertyChangedEvent("SexSelected");
                }
            }
        }     
        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand AddMemberCmd { get; set; }

        #region 数据初始化

        /// <summary>
        /// 加载页面需要的新增数据
        /// </summary>
        private void InitalData()
        {
            //加载性别列表
            SexList = new ObservableCollection<SexModel>();
            // Index 0 is male and index 1 female; InitialEditMember relies on this order.
            SexList.Add(new SexModel { DisplayName = "男",Name="male"});
            SexList.Add(new SexModel { DisplayName = "女",Name="female"});
            SexSelected = SexList[0];

            //加载会员等级有效期
            MemberLevelValidYears = new ObservableCollection<string>();
            // List order defines the range sent, so "一年" maps to 1, "两年" to 2 and "三年" to 3.
            MemberLevelValidYears.Add("一年");
            MemberLevelValidYears.Add("两年");
            MemberLevelValidYears.Add("三年");
            // The first period is preselected; it is sent only when the selected level is paid.
            MemberLevelSelectYear = MemberLevelValidYears[0];

            //加载等级
            ShowValidYears = Visibility.Collapsed;
            // A null result from GetMemberLevelPointList leaves the list empty and no level
            // selected.
            MemberLevelIdViewModelList = new ObservableCollection<MemberLevelIdViewModel>();
            var memberLevelIds = _memberLogic.GetMemberLevelPointList(0);//充值大于等于0的会员级别
            if (memberLevelIds!=null)
            {
                foreach (var item in memberLevelIds)
                {
                    // Each returned level is converted into a MemberLevelIdViewModel for binding.
                    var newMemberLevelIdViewModel = Util.TransSourceToDes<MemberLevelIdViewModel>(item);
                    MemberLevelIdViewModelList.Add(newMemberLevelIdViewModel);
                }
                // Selecting the first level goes through the setter, so ShowValidYears follows
                // that level's Is_pay.
                if (MemberLevelIdViewModelList.Count>0)
                {
                    //选中第一个等级项
                    MemberLevelIdViewModelSelected = MemberLevelIdViewModelList[0];
                }
            }          

            // One employee query serves both modes.
            var employeeList = LorveZo.WpfClient.Business.EmployeeLogic.Instance.GetEmployees();
            StaffList = new ObservableCollection<StaffModel>();
            // In add mode, every employee is offered. The logged-in staff member is preselected by
            // comparing string Ids with LoginStaffId.ToString(), with the first employee used
            // otherwise.
            if (_isAddMember)
            {
                //当内容不为空时
                if (employeeList.Any())
                {
                    //将员工灌入员工集合
                    employeeList.ForEach(it => StaffList.Add(new StaffModel { Id = it.Id, Name = it.Name, WorkerNum = it.Worker_num }));
                    //默认选中登录操作员
                    StaffModel matchStaff = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                    //选择登录用户，否则默认员工第一条
                    StaffSelected = matchStaff != null ? matchStaff : StaffList.First();
                }
                else
                {
                    // With no employees, nothing is selected and the command refuses to save.
                    StaffSelected = null;
                }
            }
            else//编辑会员信息时
            {
                // In edit mode the list holds at most the member's own staff member, so the choice
                // cannot be changed here.
                EmployeeDto staff = null;

                //会员所属员工ID为默认值0时，取工号为"000"的员工
                if (MemberInfoDetailViewModelObj.Staff_id == 0)//获取销售员Worker_num==000
                {
                    // A Staff_id of 0 falls back to the employee whose Worker_num is "000".
                    staff = employeeList.FirstOrDefault(it => it.Worker_num == "000");
                }
                else
                {
                    staff = employeeList.FirstOrDefault(it => it.Id == MemberInfoDetailViewModelObj.Staff_id.ToString());
                }
                // If no employee matches, the list stays empty, StaffSelected stays null and the
                // command keeps the stored Staff_id.
                if (staff != null)
                {
                    StaffList.Add(new StaffModel { Id = staff.Id, Name = staff.Name, WorkerNum = staff.Worker_num });
                    StaffSelected = StaffList[0];
                }
            }
        }

        #endregion

        #region 编辑加载会员信息

        /// <summary>
        /// 编辑会员信息
        /// </summary>
        private void InitialEditMember()
        {
            //编辑时加载基本信息
            if (!string.IsNullOrEmpty(this.MemberInfoDetailViewModelObj.Mobile))
            {
                //根据会员id查询会员
                var member = _memberLogic.QueryMembersById(MemberInfoDetailViewModelObj.Id);
                // Nothing is loaded when the passed object has an empty Mobile or no record
                // matches its Id. EditMemberInfo then stays null, and the edit path sends no
                // MemberEditLog.
                if (member != null)
                {
                    // Birthdays earlier than 1900-01-01 are replaced with a fixed 1985 date before
                    // being copied into the form.
                    if (member.Birthday < new DateTime(1900, 1, 1, 0, 0, 0))
                    {
                        member.Birthday = new DateTime(1985, 1, 1, 0, 0, 0);
                    }

                    // The stored record is copied into both the bound object and the separate
                    // EditMemberInfo snapshot, so the edit log can compare old and new values.
                    Util.TransSourceToDes2(member, this.MemberInfoDetailViewModelObj);
                    if (this.EditMemberInfo==null)
                    {
                        EditMemberInfo = new MemberInfoDetailViewModel();
                    }
                    Util.TransSourceToDes2(member, EditMemberInfo);
                    //赋值性别
                    if (this.MemberInfoDetailViewModelObj.Gender == "male")
                    {
                        // Any gender value other than "male", including empty, selects the female
                        // entry.
                        SexSelected = SexList[0];
                    }
                    else
                    {
                        SexSelected = SexList[1];
                    }

                    //赋值会员等级
                    this.MemberLevelIdViewModelSelected = MemberLevelIdViewModelList.Where(s => s.Id == this.MemberInfoDetailViewModelObj.Member_level_id).FirstOrDefault();
                    // The stored level is matched by Id. No match leaves the selection null, hides
                    // the period box and allows level changes.
                    if (this.MemberLevelIdViewModelSelected!=null && this.MemberLevelIdViewModelSelected.Is_pay==1)//当前会员等级为付费等级
                    {
                        //赋值有效期
                        var valid = member.member_level_expired;//计算赋值有效期：到期日在1年以内，设置为1年；在1-2年之间，设置为2年；在2年之后，设置为3年
                        // Example: an expiry 8 months ahead, or already past, selects the first
                        // period. One 18 months ahead selects the second, and one 30 months ahead
                        // the third. Each comparison reads DateTime.Now again.
                        if (valid <= DateTime.Now.AddYears(1))
                        {
                            this.MemberLevelSelectYear = MemberLevelValidYears[0];
                        }
                        else if (DateTime.Now.AddYears(1) < valid && valid <= DateTime.Now.AddYears(2))
                        {
                            this.MemberLevelSelectYear = MemberLevelValidYears[1];
                        }
                        else if (DateTime.Now.AddYears(2) < valid)
                        {
                            this.MemberLevelSelectYear = MemberLevelValidYears[2];
                        }

                        // A member already on a paid level cannot change it through this form;
                        // non-paid or unmatched levels stay changeable.
                        this.CanModifyPayMemberLevel = false;
                    }
                    else
                    {
                        this.CanModifyPayMemberLevel = true;
                    }
                }
            }
        }
        #endregion
    }
}
