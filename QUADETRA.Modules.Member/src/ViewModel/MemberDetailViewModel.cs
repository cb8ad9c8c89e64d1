/*
 * Drives the member detail screen as one shared view model that holds a fixed set of tab view
 * models and reacts to events published elsewhere. When a MemberDetailEvent arrives, it copies the
 * chosen member's id, sid, name and active flag into each tab and may switch the selected tab. It
 * then fetches the live balance and points from the cloud on a background task. Recharge and
 * point-refresh events reload the current member afterwards, and selecting a record tab makes that
 * tab load its data. The member-dependent handlers assume a MemberDetailEvent has already set
 * MemberInfoDetailViewModelObj.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel.Composition;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.Member.ViewModel.Tabs;
using WpfClient.Modules.Member.Events;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.CommonWindow.View;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.Dto;
using LorveZo.Tool.Config;
using LorveZo.Service.Core.BaseDto;
using LorveZo.WpfClient.Business;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Regions;

namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// The shared creation policy makes MEF give every importer the same instance, so the
    /// constructor and its event subscriptions run once and the tab state carries over between
    /// visits to the screen.
    /// </summary>
    [Export][PartCreationPolicy(CreationPolicy.Shared)]
    public class MemberDetailViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Created in the constructor and used for every member lookup, both the local query by Id
        /// and the cloud query by sid.
        /// </summary>
        private MemberLogic _memberLogic;

        public RelayCommand BackCommand { get; set; }

        #region 属性
        private ImageSource _memberQrSource;
        public ImageSource MemberQrSource
        {
            get { return _memberQrSource; }
            set
            {
                if (_memberQrSource != value)
                {
                    _memberQrSource = value;
                    this.RaisePropertyChangedEvent("MemberQrSource");
                }
            }
        }
        /// <summary>
        /// The member being shown. A MemberDetailEvent or a finished recharge replaces it with a
        /// new object, while the point refresh and the cloud query edit its fields in place.
        /// </summary>
        private MemberInfoDetailViewModel _MemberInfoDetailViewModelObj;
        public MemberInfoDetailViewModel MemberInfoDetailViewModelObj
        {
            get
            {
                return _MemberInfoDetailViewModelObj;
            }
            set
            {
                if (_MemberInfoDetailViewModelObj != value)
                {
                    _MemberInfoDetailViewModelObj = value;
                    RaisePropertyChangedEvent("MemberInfoDetailViewModelObj");
                }
            }
        }


        /// <summary>
        /// Filled once in the constructor in a fixed order. The tab navigation in the
        /// MemberDetailEvent handler depends on that order.
        /// </summary>
        private ObservableCollection<TabItemBaseVM> _TabItemVMList;

        public ObservableCollection<TabItemBaseVM> TabItemVmList
        {
            get
            {
                return _TabItemVMList;
            }
            set
            {
                if (_TabItemVMList != value)
                {
                    _TabItemVMList = value;
                    this.RaisePropertyChangedEvent("TabItemVmList");
                }
            }
        }

        private TabItemBaseVM _TabItemVMSelected;
        public TabItemBaseVM TabItemVmSelected
        {
            get
            {
                return _TabItemVMSelected;
            }
            set
            {
                if (_TabItemVMSelected != value)
                {
                    _TabItemVMSelected = value;
                    this.RaisePropertyChangedEvent("TabItemVmSelected");
                    // Runs on every change of selection, including the assignment made in the
                    // constructor, so picking a record tab always reloads it.
                    RefreshRecord();
                }
            }
        }

        /// <summary>
        /// Picks the tab by its Header text and then casts it. If the header matches but the type
        /// does not, nothing loads, and tabs with any other header are not loaded here.
        /// </summary>
        private void RefreshRecord()
        {
            if (TabItemVmSelected.Header == "充值记录")
            {
                var viewModel = TabItemVmSelected as RechargeRecordViewModel;
                if (viewModel != null)
                {
                    viewModel.LoadData();
                }
            }
            else if (TabItemVmSelected.Header == "消费记录")
            {
                var viewModel = TabItemVmSelected as ConsumeViewModel;
                if (viewModel != null)
                {
                    // The consume tab goes back to page 1 with 15 rows each time it is selected,
                    // so the paging from an earlier visit is dropped before LoadData.
                    viewModel.PageViewModel.PageSize = 15;
                    viewModel.PageViewModel.PageIndex = 1;
                    viewModel.LoadData();
                }
            }
            else if (TabItemVmSelected.Header == "积分记录")
            {
                var viewModel = TabItemVmSelected as PointRecordViewModel;
                if (viewModel != null)
                {
                    viewModel.LoadData();
                }
            }
        }
        #endregion
        [ImportingConstructor]
        public MemberDetailViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this._eventAggregator = eventAggregator;

            // Kept so the tab view models built below and the network error alert in
            // QueryCloudMemberInfo can resolve their dependencies.
            this.serviceLocator = serviceLocator;

            this.regionManager = regionManager;

            _memberLogic = new MemberLogic();

            // Resulting positions: 0 recharge, 1 withhold, 2 point adjustment, 3 base info, 4
            // consume records, 5 recharge records, 6 point records.
            TabItemVmList = new ObservableCollection<TabItemBaseVM>();
            //充值tab
            TabItemVmList.Add(new MemberRechargeViewModel(serviceLocator));
            //扣值tab
            TabItemVmList.Add(new MemberWithholdViewModel());
            //积分调节
            TabItemVmList.Add(new PointViewModel());
            //基础Tab数据加载

            TabItemVmSelected = new BaseInfoViewModel(serviceLocator);

            // The same base info instance is both the selected tab and list item 3, so the screen
            // opens on it.
            TabItemVmList.Add(TabItemVmSelected);
            //消费记录
            TabItemVmList.Add(new ConsumeViewModel());
            //充值记录
            TabItemVmList.Add(new RechargeRecordViewModel());
            TabItemVmList.Add(new PointRecordViewModel());

            //显示返回按扭
            this._eventAggregator.GetEvent<NotifyShowReturnBtnEvent>().Publish("会员详细");
            // Acts only when the payload is true. It re-reads the current member by Id off the UI
            // thread, and the callback maps the DTO into a new detail object. Only base info tabs
            // get the new object; the other tabs keep the ids and names they already hold.
            this._eventAggregator.GetEvent<MemberRechargeEvent>().Subscribe(obj =>
            {
                if (obj)
                    AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                                 {
                                     // Needs MemberInfoDetailViewModelObj to have been set by an
                                     // earlier MemberDetailEvent.
                                     var result = _memberLogic.QueryMembersById(MemberInfoDetailViewModelObj.Id);
                                     return result;
                                 },
                                 result =>
                                 {
                                     // A null result leaves the shown member unchanged and, unlike
                                     // the cloud query, shows no alert.
                                     if (result != null)
                                     {
                                         MemberInfoDetailViewModelObj = LorveZo.Service.Core.Helpers.Util.TransSourceToDes<MemberInfoDetailViewModel>(result);
                                         foreach (TabItemBaseVM item in TabItemVmList)
                                         {
                                             var infoModel = item as BaseInfoViewModel;
                                             if (infoModel != null)
                                                 infoModel.MemberInfoDetailViewModelObj = MemberInfoDetailViewModelObj;
                                         }
                                     }
                                 });
            });
            //订阅会员信息
            this._eventAggregator.GetEvent<MemberDetailEvent>().Subscribe(model =>
            {

                // Published again on each event so the return button appears every time a member
                // is opened, not only at construction.
                this._eventAggregator.GetEvent<NotifyShowReturnBtnEvent>().Publish("会员详细");
                try
                {
                    //判断是否选择会员，如果是，使用选中的会员
                    if (model != null)
                    {
                        // A null model skips everything below, so the tabs and the cloud query
                        // keep the previous member.
                        MemberInfoDetailViewModelObj = model;
                        //修改Tab页基础信息
                        foreach (TabItemBaseVM item in TabItemVmList)
                        {
                            //基础信息
                            var infoModel = item as BaseInfoViewModel;

                            if (infoModel != null)
                            {
                                //tab导航
                                if (model.SelectTabIndex == 3)
                                    TabItemVmSelected = infoModel;
                                // This is set after any selection change, so a record refresh
                                // triggered by the setter does not see the new member.
                                infoModel.MemberInfoDetailViewModelObj = model;
                            }
                            else
                            {
                                //积分调节
                                var basePointModel = item as PointViewModel;
                                if (basePointModel != null)
                                {
                                    basePointModel.MemberId = model.Id;
                                    basePointModel.MemberSid = model.Sid;
                                    // Cleared so an amount typed for the previous member does not
                                    // carry over.
                                    basePointModel.PointStr = "";
                                    // Point adjustment is enabled only when Active is 0. Any other
                                    // value disables it, and the recharge and withhold tabs follow
                                    // the same rule.
                                    basePointModel.IsEnabled = model.Active == 0 ? true : false;
                                }
                                else
                                {
                                    //消费记录
                                    var consumeModel = item as ConsumeViewModel;
                                    if (consumeModel != null)
                                    {
                                        // Only the id is passed to the record tabs. Their data
                                        // loads later when the tab is selected, through
                                        // RefreshRecord.
                                        consumeModel.MemberId = model.Id;
                                    }
                                    else
                                    {
                                        //充值Tab
                                        var rechargeModel = item as MemberRechargeViewModel;

                                        if (rechargeModel != null)
                                        {
                                            //tab导航
                                            if (model.SelectTabIndex == 0)
                                                TabItemVmSelected = rechargeModel;
                                            rechargeModel.MemberId = model.Id;
                                            rechargeModel.MemberSid = model.Sid;
                                            rechargeModel.MemberName = model.Name;
                                            //会员禁用充值功能
                                            rechargeModel.PayIsEnable = model.Active == 0 ? true : false;
                                            //清除前次操作
                                            rechargeModel.RechargeValue = "";
                                            // Called after MemberId, MemberSid and MemberName are
                                            // set.
                                            rechargeModel.PrepareSelectStaff();
                                        }
                                        else
                                        {
                                            //扣值Tab
                                            var witndrawModel = item as MemberWithholdViewModel;

                                            if (witndrawModel != null)
                                            {
                                                witndrawModel.MemberId = model.Id;
                                                witndrawModel.MemberSid = model.Sid;
                                                witndrawModel.MemberName = model.Name;
                                                //清除前次操作
                                                witndrawModel.RechargeValue = "";
                                                //会员禁用扣值功能
                                                witndrawModel.PayIsEnable = model.Active == 0 ? true : false;
                                                witndrawModel.PrepareSelectStaff();
                                            }
                                            else
                                            {
                                                //充值记录
                                                var rechargeRecordModel = item as RechargeRecordViewModel;
                                                if (rechargeRecordModel != null)
                                                {
                                                    rechargeRecordModel.MemberId = model.Id;
                                                }
                                                else
                                                {
                                                    //积分记录
                                                    var pointRecordModel = item as PointRecordViewModel;
                                                    if (pointRecordModel != null)
                                                    {
                                                        pointRecordModel.MemberId = model.Id;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Runs only after every tab has been updated. It returns at once and fills
                        // in the balance when the background call completes.
                        QueryCloudMemberInfo(model.Sid);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the tab updates is logged and swallowed. Tabs handled
                    // before the failure keep the new member, and the cloud query is skipped.
                    LogHelper.Instance.LogError("会员充值tab导航出错", ex);
                }
            });

            //刷新会员积分
            this._eventAggregator.GetEvent<MemberPointRefreshEvent>().Subscribe(obj =>
            {
                // Runs on the thread that delivers the event, with no waiting overlay. The points
                // are copied into the existing object, so the base info tab, which holds the same
                // reference, sees them.
                MemberDto temp = _memberLogic.QueryMembersById(MemberInfoDetailViewModelObj.Id);
                if (temp != null)
                {
                    // Only the two point totals are copied here; the account balance is refreshed
                    // only by the cloud query.
                    MemberInfoDetailViewModelObj.Count_point = temp.Count_point;
                    MemberInfoDetailViewModelObj.Total_point = temp.Total_point;
                }
            });

            InitCommand();
        }

        /// <summary>
        /// Asks the cloud service for the member with this sid and merges its balance and total
        /// points into the shown member, showing a waiting message while the request runs.
        /// </summary>
        private void QueryCloudMemberInfo(string sid)
        {
            Message = "正在查询会员实时资料，请稍等...";
            IsShowWaiting = true;
            AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
            {
                // The request carries the session token, the device GUID from the local config,
                // and the sid as its parameter.
                BaseCondDto<string> cond = new BaseCondDto<string>
                {
                    Token = SystemValue.Token,
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    Param = sid,
                };

                var result = _memberLogic.GetCloudMember(cond);

                return result;
            }, result =>
            {
                // The overlay is cleared before the result is checked, so it hides on both success
                // and failure.
                IsShowWaiting = false;
                var rsp = result;
                if (rsp != null)
                {
                    // If another member was opened while the request was running, the sids differ
                    // and the response is dropped, so one member's balance is never written onto
                    // another.
                    if (MemberInfoDetailViewModelObj.Sid == sid)
                    {
                        // Only Account_amount and Total_point come from the cloud; Count_point
                        // keeps its local value.
                        MemberInfoDetailViewModelObj.Account_amount = rsp.Account_amount;
                        MemberInfoDetailViewModelObj.Total_point = rsp.Total_point;
                    }
                }
                else
                {
                    // A null result opens a modal network error dialog, which blocks this callback
                    // until it is closed.
                    NetErrorAlert alert = serviceLocator.GetInstance<NetErrorAlert>();
                    alert.Row2Info = "查询失败…";
                    bool rnt = alert.ShowDialog().Value;
                }
            });
        }

        private void InitCommand()
        {

            // Only asks for the member list view to be shown. The tabs and the current member stay
            // in this shared instance until the next MemberDetailEvent.
            BackCommand = new RelayCommand(() =>
            {
                this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMemberListView"));
            });
        }
    }
}
