/*
 * Backs a paged, keyword-searchable member list. LoadData builds a query from the current page
 * index, page size and Key, runs it through AsyncInvokingHelper, and refills the shared
 * MemberInfoDetailViewModelList with formatted dates, a registration-method label and level
 * fields. The detail, recharge, edit and loss commands find their row by matching the command
 * parameter's string to Sid in that list. Detail and recharge reload the detail view in a region
 * and publish the row. Add and edit open a modal dialog behind a dimming grid, and loss toggles a
 * member's active state through the service. Paging events, QueryCmd, successful dialogs and the
 * refresh event all lead back to LoadData.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using System.Collections.ObjectModel;
using WpfClient.Modules.Member.Model;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core;
using LorveZo.Tool.TraceManager;
using LorveZo.Service.Core.Dto;
using LorveZo.WpfClient.Business;
using LorveZo.Service.Core.Condto;
using WpfClient.Modules.Member.Events;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.MefTool;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Tool.Config;
using WpfClient.Modules.Member.View;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Service.Core.Enums;


namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// Shared creation policy makes MEF hand out a single instance, so the list, paging state and
    /// event subscriptions made in the constructor are shared by every importer.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MemberListViewModel : ScViewModelBase
    {

        IEventAggregator _eventAggregator;
        PageViewModel _pageViewModel;
        /// <summary>
        /// One MemberLogic instance serves the page query, the per-row level lookups and the
        /// loss/activate call.
        /// </summary>
        MemberLogic _memberLogic = new MemberLogic();
        string _key;
        /// <summary>
        /// Created once in the constructor and then only cleared and refilled by LoadData in the
        /// shown code, so views bound to it keep the same collection.
        /// </summary>
        ObservableCollection<MemberInfoDetailViewModel> _MemberInfoDetailViewModelList;
        ObservableCollection<MemberLevelIdViewModel> _memberLevelIdViewModelList;
        /// <summary>
        /// 查询按钮的命令
        /// </summary>
        public ICommand QueryCmd { get; set; }

        /// <summary>
        /// 会员详细命令
        /// </summary>
        public ICommand MemberDetailCmd { get; set; }

        /// <summary>
        /// 编辑会员命令
        /// </summary>
        public ICommand EditMemberCmd { get; set; }

        /// <summary>
        /// 会员挂失命令
        /// </summary>
        public ICommand LossMemberCmd { get; set; }

        /// <summary>
        /// 添加会员命令
        /// </summary>
        public ICommand AddMemberCmd { get; set; }

        /// <summary>
        /// 会员充值命令
        /// </summary>
        public ICommand MemberRechargeCmd { get; set; }

        /// <summary>
        /// 分页数据
        /// </summary>
        public PageViewModel PageViewModel
        {
            get
            {
                return _pageViewModel;
            }
            set
            {
                // The reference check skips the change notification when the same PageViewModel is
                // assigned again.
                if (_pageViewModel != value)
                {
                    _pageViewModel = value;
                    this.RaisePropertyChangedEvent("PageViewModel");
                }
            }
        }

        /// <summary>
        /// 查询的关键字，可以查询卡号，姓名，手机号
        /// </summary>
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                // Unlike the other setters this notifies on every assignment; the new value takes
                // effect only when the next LoadData query reads it.
                _key = value;
                this.RaisePropertyChangedEvent("Key");
            }
        }

        /// <summary>
        /// 读取到的数据
        /// </summary>
        public ObservableCollection<MemberInfoDetailViewModel> MemberInfoDetailViewModelList
        {
            get
            {
                return _MemberInfoDetailViewModelList;
            }
            set
            {
                if (_MemberInfoDetailViewModelList != value)
                {
                    _MemberInfoDetailViewModelList = value;
                    this.RaisePropertyChangedEvent("MemberInfoDetailViewModelList");
                }
            }
        }

        /// <summary>
        /// 会员等级存储
        /// </summary>
        public ObservableCollection<MemberLevelIdViewModel> MemberLevelIdViewModelList
        {
            get
            {
                return _memberLevelIdViewModelList;
            }
            set
            {
                if (_memberLevelIdViewModelList != value)
                {
                    _memberLevelIdViewModelList = value;
                    this.RaisePropertyChangedEvent("MemberLevelIdViewModelList");
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        /// <param name="regionManager"></param>
        [ImportingConstructor]
        public MemberListViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            // The collection must exist before LoadData runs, because its completion callback
            // calls Clear on it without a null check.
            MemberInfoDetailViewModelList = new ObservableCollection<MemberInfoDetailViewModel>();
            PageViewModel = new PageViewModel();
            // The list starts on page 1 with 15 rows per page; PageCount stays 0 until a query
            // result overwrites it.
            PageViewModel.PageIndex = 1;
            PageViewModel.PageSize = 15;
            PageViewModel.PageCount = 0;
            // The first query starts before the paging handlers and commands are assigned; its
            // result arrives later through the callback.
            LoadData();
            // Both paging handlers only reload, so PageIndex must already hold the target page
            // when the event fires, because the query reads it then.
            PageViewModel.OnNextPageCmdHandler += new EventHandler(PageViewModel_OnNextPageCmdHandler);
            PageViewModel.OnUpPageCmdHandler += new EventHandler(PageViewModel_OnUpPageCmdHandler);
            QueryCmd = new RelayCommand(() =>
            {
                LoadData();
            });
            MemberDetailCmd = new RelayCommand((s) =>
            {
                // A parameter with no matching Sid leaves vm null and the command does nothing.
                var vm = MemberInfoDetailViewModelList.Where(m => m.Sid == s.ToString()).FirstOrDefault();
                if (vm != null)
                {
                    // Removing and then loading the view again gives the region a fresh detail
                    // view before the row is published to it.
                    RegionManage.RemoveRegionView("MemberDetailView", "MemberContentRegion");
                    RegionManage.LoadRegionView("MemberDetailView", "MemberContentRegion");
                    // The detail command selects tab 3, while the recharge command below publishes
                    // the same event with tab 0.
                    vm.SelectTabIndex = 3;
                    _eventAggregator.GetEvent<MemberDetailEvent>().Publish(vm);
                }
            });
            AddMemberCmd = new RelayCommand(() =>
            {
                try
                {
                    MemberAddView memberAddView = new MemberAddView();
                    // The true flag with a null model puts the shared add/edit dialog into add
                    // mode; the edit command passes false and an existing row.
                    MemberAddViewModel memberAddViewModel = new MemberAddViewModel(true, null);
                    memberAddViewModel._MemberAddView = memberAddView;
                    memberAddViewModel._EventAggregator = this._eventAggregator;
                    memberAddView.DataContext = memberAddViewModel;
                    // The dimming grid is looked up by name in the main window template; if the
                    // lookup does not yield a Grid, the dialog still opens without dimming.
                    object futureGrid = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
                    Grid grid = futureGrid as Grid;
                    if (grid != null)
                    {
                        grid.Visibility = Visibility.Visible;//启用蒙灰
                    }
                    // ShowDialog blocks until the dialog closes, so the grid is hidden and
                    // IsAddSucess is read only after the user is done.
                    memberAddView.ShowDialog();
                    if (grid != null)
                    {
                        grid.Visibility = Visibility.Collapsed;//关闭蒙灰
                    }
                    if (memberAddViewModel.IsAddSucess)
                        LoadData();
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so the user sees no message when opening the add
                    // dialog throws.
                    LogHelper.Instance.LogError("", ex);
                }

            });
            MemberRechargeCmd = new RelayCommand((s) =>
            {
                try
                {
                    var vm = MemberInfoDetailViewModelList.Where(m => m.Sid == s.ToString()).FirstOrDefault();
                    if (vm != null)
                    {
                        RegionManage.RemoveRegionView("MemberDetailView", "MemberContentRegion");
                        RegionManage.LoadRegionView("MemberDetailView", "MemberContentRegion");
                        vm.SelectTabIndex = 0;
                        _eventAggregator.GetEvent<MemberDetailEvent>().Publish(vm);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.LogError("打开会员充值错误", ex);
                }
            });
            EditMemberCmd = new RelayCommand((s) =>
            {
                // The permission check runs before the row lookup, so an unauthorized user gets
                // the message even for an unknown Sid.
                if (!UserService.OperatePermitCheck(MemberFeatureType.bjhy))
                {
                    messageBoxService.Show("当前登录用户没有权限");
                    return;
                }

                var vm = MemberInfoDetailViewModelList.Where(m => m.Sid == s.ToString()).FirstOrDefault();
                if (vm != null)
                {
                    // The root administrator id is cached in SystemValue and fetched from
                    // UserService only while it is not positive.
                    if (SystemValue.RootAdminerId <= 0)
                    {
                        SystemValue.RootAdminerId = UserService.GetRootAdminerId();
                    }
                    // Only members whose User_id equals the root administrator id may be edited;
                    // the others get a message and no dialog.
                    if (vm.User_id != SystemValue.RootAdminerId)
                    {
                        messageBoxService.Show("非本店会员，不允许修改");
                        return;
                    }
                    MemberAddView memberAddView = new MemberAddView();
                    // The dialog receives the result of TransSourceToDes rather than the list row
                    // itself, and the list is reloaded only when the dialog reports success.
                    MemberInfoDetailViewModel oldvm = Util.TransSourceToDes<MemberInfoDetailViewModel>(vm);
                    MemberAddViewModel memberAddViewModel = new MemberAddViewModel(false, oldvm);

                    memberAddViewModel._MemberAddView = memberAddView;
                    memberAddViewModel._EventAggregator = this._eventAggregator;
                    memberAddView.DataContext = memberAddViewModel;
                    object futureGrid = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
                    Grid grid = futureGrid as Grid;
                    if (grid != null)
                    {
                        grid.Visibility = Visibility.Visible;//启用蒙灰
                    }
                    memberAddView.ShowDialog();
                    if (grid != null)
                    {
                        grid.Visibility = Visibility.Collapsed;//关闭蒙灰
                    }

                    if (memberAddViewModel.IsAddSucess)
                        LoadData();
                }

            });
            LossMemberCmd = new RelayCommand((s) =>
           {
               // Loss and activation share this command and one permission feature, checked before
               // anything else.
               if (!UserService.OperatePermitCheck(MemberFeatureType.jyhy))
               {
                   messageBoxService.Show("当前登录用户没有权限");
                   return;
               }
               var model = MemberInfoDetailViewModelList.Where(m => m.Sid == s.ToString()).FirstOrDefault();
               if (model != null)
               {
                   BaseCondDto<MemberLossCondDto> cond = new BaseCondDto<MemberLossCondDto>();
                   cond.Token = SystemValue.Token;
                   cond.DeviceId = ConfigManager.Instance.Config.GUID;
                   cond.Param = new MemberLossCondDto();
                   // Active 0 means the member is currently active, so the request is "loss"; any
                   // other value, such as -1, requests "activate".
                   cond.Param.Act = (model.Active == 0) ? MemberStatusType.loss.ToString() : MemberStatusType.activate.ToString();
                   cond.Param.Mark = "";
                   cond.Param.MemberId = model.Id;
                   // The waiting overlay stays up until the callback clears it on either outcome.
                   Message = "正在设置会员状态，请稍等...";
                   IsShowWaiting = true;
                   AsyncInvokingHelper.Instance.AsyncTaskCall<bool>(() =>
                   {
                       // Runs the state change off the calling thread; its bool result decides the
                       // branch below.
                       return _memberLogic.ChangeMemberState(cond);
                   }, (result) =>
                   {
                       if (result)
                       {
                           // The log text and Type are computed from Active before it is flipped,
                           // so they describe the action just taken; for Active 0 this logs "hygs"
                           // and the loss text.
                           string contentDesc = string.Format("会员卡号:{0},{1}", model.Sid, model.Active == 0 ? "挂失了" : "激活了");
                           OperationLogService.Add(new LorveZo.SqlServiceHelper.Model.OperationlogModel()
                           {
                               GoodsId = 0,
                               ServerId = 0,
                               IsSyn = false,
                               AuthorizerId = 0,
                               ComeFrom = "pc",
                               Content =contentDesc,
                               Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                               MemberId = model.Id,
                               OrderId = 0,
                               Type = model.Active == 0 ? "hygs" : "hyjh",
                               OperatorId = OperationLogService.GetLoginStuffId()
                           });
                           // Flips between 0 and -1 only after a successful call, so the next
                           // invocation sends the opposite action; for example, 0 becomes -1 and
                           // the loss success message is shown.
                           model.Active = model.Active == 0 ? -1 : 0;
                           messageBoxService.Show(model.Active == 0 ? "启用设置成功!" : "挂失设置成功!");
                       }
                       else
                       {
                           // A failed call triggers a connection attempt, and only a false result
                           // from it adds the network hint to the failure message.
                           var ret = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                           string failorCode = model.Active == 0 ? "挂失设置失败" : "激活设置失败";
                           if (!ret)
                               failorCode += "，当前网络不可用，请检查你的网络设置";
                           messageBoxService.Show(failorCode);
                       }
                       IsShowWaiting = false;
                   });
               }
           });

            // Any publisher of NotifyMemberListRefresh causes a full reload of the current page
            // with the current Key.
            _eventAggregator.GetEvent<NotifyMemberListRefresh>().Subscribe((obj) =>
            {
                LoadData();
            });
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PageViewModel_OnUpPageCmdHandler(object sender, EventArgs e)
        {
            // The handler only reloads; the previous page comes from whatever PageIndex holds when
            // the query runs.
            LoadData();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PageViewModel_OnNextPageCmdHandler(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public void LoadData()
        {
            // The waiting overlay set here is cleared at the start of the completion callback.
            Message = "正在查询，请稍等...";
            IsShowWaiting = true;
            AsyncInvokingHelper.Instance.AsyncTaskCall<PageDto<MemberDto>>(() =>
            {
                // The condition is built inside the background delegate, so PageSize, PageIndex
                // and Key are read when the task runs, not when LoadData is called.
                MemberCondDto cond = new MemberCondDto();
                cond.PageSize = PageViewModel.PageSize;
                cond.CurrentPageIndex = PageViewModel.PageIndex;
                cond.Token = SystemValue.Token;
                cond.DeviceId = ConfigManager.Instance.Config.GUID;
                cond.Key = Key;
                return _memberLogic.QueryMember(cond);
            }, (result) =>
            {
                IsShowWaiting = false;
                // The list is cleared before the result is checked, so a null result or null Items
                // leaves an empty list while PageCount and TotalCont keep their previous values.
                MemberInfoDetailViewModelList.Clear();
                if (result != null)
                {
                    if (result.Items != null)
                    {
                        try
                        {
                            foreach (var item in result.Items)
                            {
                                var memberVm = Util.TransSourceToDes<MemberInfoDetailViewModel>(item);
                                // A Last_consume_time of 0 is replaced by Updated, so a member
                                // with no consumption time still shows a date.
                                if (item.Last_consume_time == 0)
                                {
                                    memberVm.Last_consume_time = Util.ConvertIntDateTime(item.Updated).ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                else
                                {
                                    memberVm.Last_consume_time = Util.ConvertIntDateTime(item.Last_consume_time).ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                // Birthday keeps only its date part; Created, like the times
                                // above, is converted from an integer timestamp.
                                memberVm.Birthday = item.Birthday.Date.ToString("yyyy-MM-dd");
                                memberVm.Created = Util.ConvertIntDateTime(item.Created).ToString("yyyy-MM-dd HH:mm:ss");
                                // Only codes 1 and 10 have their own labels; every other value,
                                // including 0, falls to the counter label.
                                switch (item.Method)
                                {
                                    case 1:
                                        {
                                            memberVm.Method = "微信";
                                        }
                                        break;
                                    case 10:
                                        {
                                            memberVm.Method = "批量导入";
                                        } break;
                                    default:
                                        {
                                            memberVm.Method = "柜台";
                                        } break;

                                }
                                //添加会员等级对应字符串
                                var result1 = _memberLogic.GetMemberLevelPointList(memberVm.Member_level_id);
                                // The level name comes from the first entry returned for the
                                // member's level id, not from a match on Id.
                                if (result1 != null && result1.Count > 0)
                                    memberVm.LevelPointName = result1[0].Name;
                                //显示过期时间，如果是有交钱并且不是免费会员等级
                                if (result1 != null && result1.Any(it => it.Is_Pay > 0 && it.Id == item.Member_level_id))
                                {
                                    // The expiry date appears only when the returned list holds a
                                    // level with this member's level id and a positive Is_Pay;
                                    // otherwise it is blanked and hidden.
                                    memberVm.ExpiryDate = item.member_level_expired.Date.ToString("yyyy-MM-dd");
                                    memberVm.ShowExpireDate = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    memberVm.ExpiryDate = "";
                                    memberVm.ShowExpireDate = System.Windows.Visibility.Collapsed;
                                }
                                MemberInfoDetailViewModelList.Add(memberVm);
                            }
                            // Page totals update only after every item converts; an exception
                            // midway leaves the rows added so far and the old totals.
                            PageViewModel.PageCount = result.ToalPage;
                            PageViewModel.TotalCont = result.TotalItem;
                        }
                        catch (Exception ex)
                        {
                            // Conversion errors go to SysLog with the exception message only, and
                            // the user is not notified.
                            SysLog.AddLog(EnumLogType.Error, "会员列表查询失败!" + ex.Message);

                        }
                    }
                }
            });
        }
    }
}
