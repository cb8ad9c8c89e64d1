/*
 * Drives the main shell's bottom navigation and the bindable state around it. BuildMenu creates
 * the tab models for the current user type, hands each one to OnModuleCallBackEvent, and then
 * sorts RibbonToolbarItemList. When a tab is clicked, ExecuteShowView records the current view in
 * SystemValue, loads the matching view into the "ArtMainContentRegion" Prism region through
 * LoadRegionView, and publishes tab-specific messages on the shared event aggregator. The "交班" tab
 * can be held behind a permission check, which puts off the switch until a login dialog succeeds.
 * Change-notifying properties carry visibility and status flags to the view, and two helpers fetch
 * server data: AutoSendRedBag does so synchronously, and DownAdPics does so asynchronously into a
 * local AdPics folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public partial class ArtMainViewModel : ScViewModelBase
    {
        #region Command
        /// <summary>
        /// These command properties have plain auto-setters that raise no change notification, so a
        /// WPF binding does not see a later reassignment; each must be set before the view binds to
        /// it.
        /// </summary>
        public ICommand ReturnBackCommand { get; set; }
        //废单撤销箭头收缩命令
        public ICommand ClosePopupCommand { get; set; }

        //关闭主程序
        public ICommand CloseMainWindowCommand { get; set; }

        //废单撒销
        public ICommand EnsureRollBackCommand { get; set; }

        //废单撒销上一页
        public ICommand RollBackPrePageCommand { get; set; }

        //废单撤销下一页
        public ICommand RollBackNextPageCommand { get; set; }

        //废单撤销页数
        public ICommand PreListCreatDeskCommand { get; set; }

        public ICommand ReturnCommand { get; set; }

        //订单选中
        public ICommand OrderSelectedChangeCommand { get; set; }

        //点击菜单设置按钮
        public ICommand ShowSettingsCommand { get; set; }

        //点击问题反馈按钮
        public ICommand ShowProblemSubmitCommand { get; set; }

        //窗体加载完后执行
        public ICommand LoadedCommand { get; set; }
        #endregion

        #region Property
        /// <summary>
        /// 是否显示订单
        /// </summary>
        public bool IsShowOrder
        {
            get
            {
                return _isShowOrder;
            }
            set
            {
                // Like every property in this region, the setter stores the value and raises
                // PropertyChanged only when it actually differs, so assigning the same value again
                // causes no UI refresh.
                if (_isShowOrder != value)
                {
                    _isShowOrder = value;
                    RaisePropertyChangedEvent("IsShowOrder");
                }
            }
        }

        public Visibility NavShow
        {
            get
            {
                return _navShow;
            }
            set
            {
                // Visibility is an enum, so this is a value comparison; ExecuteShowView switches
                // NavShow and WebShow in opposite directions to swap the native navigation area
                // for the web area.
                if (_navShow != value)
                {
                    _navShow = value;
                    RaisePropertyChangedEvent("NavShow");
                }
            }
        }


        public Visibility WebShow
        {
            get
            {
                return _webShow;
            }
            set
            {
                if (_webShow != value)
                {
                    _webShow = value;
                    RaisePropertyChangedEvent("WebShow");
                }
            }
        }

        /// <summary>
        /// 是否显示客房选择界面
        /// </summary>
        public Visibility IsShowChooseDesk
        {
            get
            {
                return _isShowChooseDesk;
            }
            set
            {
                if (_isShowChooseDesk != value)
                {
                    _isShowChooseDesk = value;
                    RaisePropertyChangedEvent("IsShowChooseDesk");
                }
            }
        }

        public Visibility IsShowKeyboard
        {
            get
            {
                return _isShowKeyboard;
            }
            set
            {
                if (_isShowKeyboard != value)
                {
                    _isShowKeyboard = value;
                    RaisePropertyChangedEvent("IsShowKeyboard");
                }
            }
        }

        public bool IsShowWating
        {
            get { return _isShowWating; }
            set
            {
                if (_isShowWating != value)
                {
                    _isShowWating = value;
                    RaisePropertyChangedEvent("IsShowWating");
                }
            }
        }

        //客房名
        public string DeskName
        {
            get
            {
                return _deskName;
            }
            set
            {
                // String == compares contents, so setting an equal string that was built elsewhere
                // raises no notification.
                if (_deskName != value)
                {
                    _deskName = value;
                    RaisePropertyChangedEvent("DeskName");
                }
            }
        }

        public RespondRollBackDTOViewModel RespondRollBackDTOViewModel
        {
            get
            {
                return _respondRollBackDTOViewModel;
            }
            set
            {
                // This is a reference comparison for a class type unless that type overloads ==,
                // so a new instance with equal content still counts as a change.
                if (_respondRollBackDTOViewModel != value)
                {
                    _respondRollBackDTOViewModel = value;
                    RaisePropertyChangedEvent("RespondRollBackDTOViewModel");
                }
            }
        }

        /// <summary>
        /// 网络状态
        /// </summary>
        public string NetStatus
        {
            get
            {
                return _netStatus;
            }
            set
            {
                // The notification depends on a change, but the online flag below is refreshed on
                // every assignment.
                if (_netStatus != value)
                {
                    _netStatus = value;
                    RaisePropertyChangedEvent("NetStatus");
                }
                // SystemValue.IsOnline becomes true only for the exact text "在线"; any other status
                // text marks the client offline. AutoSendRedBag checks the same text.
                SystemValue.IsOnline = _netStatus.Equals("在线");
            }
        }

        #endregion

        #region Private Function
        /// <summary>
        /// 打开切换窗体
        /// </summary>
        /// <param name="itemModel"></param>
        /// <param name="orderId"></param>
        private void ExecuteShowView(RibbonToolbarItemModel itemModel, string orderId = "")
        {

            // Clicking the tab that is already active only hides the loading overlay.
            // _curentSelTabName holds the last tab whose switch ran, so this check also prevents
            // reloading the region and publishing the messages again.
            if (_curentSelTabName.Equals(itemModel.Name))
            {
                //此时说明切换时使用了同一个导航图标，停止加载动画
                InitOpacityVisible = Visibility.Collapsed;
                return;
            }

            //权限验证  交班
            if (itemModel.Name == "交班")
            {
                // When OperatePermitCheck returns false for MemberFeatureType.jb, the switch to
                // "交班" does not happen now. The same steps as the normal path below are captured
                // in view and run only when the login dialog raises Evt_Refresh, ending with the
                // "ShowCurHandOverUC" message.
                if (!UserService.OperatePermitCheck(MemberFeatureType.jb))
                {
                    Action view = () =>
                    {
                        SetCurrentView(itemModel.Name);
                        SystemValue.CheckoutSource = CheckoutEnum.AllDay;
                        _bolLinkGoTo = false;

                        ClearScreenData();

                        _curentSelTabName = itemModel.Name;
                        itemModel.IsChecked = true;

                        WebShow = Visibility.Collapsed;

                        NavShow = Visibility.Visible;
                        LoadRegionView(itemModel.LoadName);

                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowCurHandOverUC"));
                    };

                    UserLoginViewModel = new UserLoginViewModel {EatingName = "交班验证权限", Alias = "jb"};
                    UserLoginViewModel.Evt_Refresh += view;

                    // When the dialog closes, the tab named by _curentSelTabName is checked again.
                    // Unless view has already run, that is still the previously active tab, so the
                    // toolbar selection returns to it.
                    UserLoginViewModel.ClosedEvent += () =>
                    {
                        var tapItemModel =
                            RibbonToolbarItemList.FirstOrDefault((it) => it.Name == _curentSelTabName);
                        if (tapItemModel != null)
                        {
                            tapItemModel.IsChecked = true;
                        }
                    };

                    // Showing the dialog is the last step: the method returns without touching the
                    // region, so the current view stays on screen until verification.
                    UserLoginViewModel.IsShowCreatOrderWindow = true;

                    return;
                }
            }

            // The normal switch runs in this order: record the view in SystemValue, reset the
            // checkout source to AllDay (the "外卖" branch overrides it later), clear screen data,
            // remember and check the tab, show the native navigation area, and load the region
            // view. The tab-specific messages below are published only after LoadRegionView has
            // returned.
            SetCurrentView(itemModel.Name);
            SystemValue.CheckoutSource = CheckoutEnum.AllDay;
            _bolLinkGoTo = false;

            ClearScreenData();

            _curentSelTabName = itemModel.Name;
            itemModel.IsChecked = true;

            WebShow = Visibility.Collapsed;

            NavShow = Visibility.Visible;
            LoadRegionView(itemModel.LoadName);

            // For snack users, "LoadSnackHistoryGoods" is sent with the passed orderId (empty by
            // default) and isGuaDan set to false; for other users, AllowRefreshSeatEvent is
            // published with false instead.
            if (itemModel.Name == "堂食")
            {
                if (SystemValue.IsSnackUser)
                {
                    WpfClientMessageEventArg snackArg = new WpfClientMessageEventArg("LoadSnackHistoryGoods");
                    snackArg.MessageData.orderId = orderId;
                    snackArg.MessageData.isGuaDan = false;
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(snackArg);
                }
                else
                {
                    _eventAggregator.GetEvent<AllowRefreshSeatEvent>().Publish(false);
                }
            }
            else if (itemModel.Name == "外卖")
            {
                SystemValue.CheckoutSource = CheckoutEnum.Takeaway;
                WpfClientMessageEventArg takeAwayArg = new WpfClientMessageEventArg("TakeAwayMessages");
                // An empty orderId is sent as "0": a plain tab click publishes OrderId "0", while
                // a call with orderId "123" publishes "123".
                takeAwayArg.MessageData.OrderId = (string.IsNullOrEmpty(orderId) ? "0" : orderId);
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(takeAwayArg);
            }
            else if (itemModel.Name == "后台管理")
            {
                // "后台管理" reverses the visibility set above: it shows the web area and hides the
                // native navigation and the back button.
                WebShow = Visibility.Visible;
                NavShow = Visibility.Collapsed;
                IsReturnBackVisible = Visibility.Collapsed;

                // When _bolLinkGoTo is set, the default web page is left alone.
                if (_bolLinkGoTo) return;

                // The "系统设置" entry of WebRibbonToolbarItemList is checked as the default web page;
                // if no such entry exists, nothing more happens.
                RibbonToolbarItemModel item = WebRibbonToolbarItemList.FirstOrDefault((s) => s.Name.Equals("系统设置"));
                if (item == null) return;
                item.IsChecked = true;

                // The URL is sent only when _bolFirstSite is false and HttpBaseHelper reports the
                // address as reachable; the message carries both the URL and the current NetStatus
                // text.
                if (_bolFirstSite) return;

                if (HttpBaseHelper.Instance.IsUrlAccess(item.Url))
                {
                    WpfClientMessageEventArg urlArg = new WpfClientMessageEventArg("ShowMemberUrl");
                    urlArg.MessageData.Url = item.Url;
                    urlArg.MessageData.NetStates = NetStatus;
                    _eventAggregator.GetEvent<WpfClientMessageEvent>()
                            .Publish(urlArg);
                }

            }
            else if (itemModel.Name == "消息")
            {
                _eventAggregator.GetEvent<MsgCenterNotifyEvent>().Publish(true);
            }
            else if (itemModel.Name == "预订")
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CheckPredetermine"));
            }
            else if (itemModel.Name == "交班")
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowCurHandOverUC"));
            }
            else if (itemModel.Name == "订单")
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("InitOrderMgtView"));
            }
            else if (itemModel.Name == "营销")
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("InitCouponView"));
            }
            else if (itemModel.Name == "会员")
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMainMemberView"));
            }
        }

        //设置当前视图
        private void SetCurrentView(string viewName)
        {
            // Maps a tab name onto SystemValue.CurrentView. For "堂食" the result depends on the
            // user type, with IsSnackUser checked before IsHallUser. It falls back to Other when
            // neither flag is set, and also for "后台管理", "交班", "营销" and "排号".
            if (viewName == "外卖") SystemValue.CurrentView = CurrentView.TakeawayView;
            else if (viewName == "堂食" && SystemValue.IsSnackUser) SystemValue.CurrentView = CurrentView.SnackMainView;
            else if (viewName == "堂食" && SystemValue.IsHallUser) SystemValue.CurrentView = CurrentView.HallMainView;
            else if (viewName == "预订") SystemValue.CurrentView = CurrentView.ReservateView;
            else if (viewName == "订单") SystemValue.CurrentView = CurrentView.OrderMgtView;
            else if (viewName == "消息") SystemValue.CurrentView = CurrentView.MsgCenterView;
            else if (viewName == "会员") SystemValue.CurrentView = CurrentView.MemberView;
            else SystemValue.CurrentView = CurrentView.Other;  //默认界面
        }

        //生成底部菜单按钮
        private void BuildMenu()
        {
            // Snack users get one "堂食" tab that loads FastFoodOrderView; other users get "堂食"
            // loading HallView plus "预订" and "排号". Seven shared tabs follow, so 8 or 10 models are
            // built. Each LoadName must match a ViewName in the ModuleServices metadata, or
            // LoadRegionView loads nothing.
            List<RibbonToolbarItemModel> modListMd = new List<RibbonToolbarItemModel>();

            if (SystemValue.IsSnackUser)
            {
                modListMd.Add(new RibbonToolbarItemModel
                { Name = "堂食", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ts1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ts2.png", Index = 1, LoadName = "FastFoodOrderView", IsNewBorder = false });
            }
            else
            {
                modListMd.AddRange(new List<RibbonToolbarItemModel>{
                new RibbonToolbarItemModel { Name = "堂食", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ts1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ts2.png", Index = 1, LoadName = "HallView", IsNewBorder = false },
                new RibbonToolbarItemModel { Name = "预订", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_yd1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_yd2.png", Index = 4, LoadName = "PredetermineMainView", IsNewBorder = false },
                new RibbonToolbarItemModel { Name = "排号", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ph1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_ph2.png", Index = 5, LoadName = "QueueAreaMainUC", IsNewBorder = false } });
            }

            modListMd.AddRange(new List<RibbonToolbarItemModel>{
            new RibbonToolbarItemModel { Name = "会员", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_hy1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_hy3.png", Index = 3, LoadName = "MainMemberView", IsNewBorder = true },
            new RibbonToolbarItemModel { Name = "外卖", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_wm1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_wm2.png", Index = 2, LoadName = "OrderView", IsNewBorder = false },
            new RibbonToolbarItemModel { Name = "订单", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_dd1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_dd2.png", Index = 6, LoadName = "OrderManagementMainUC", IsNewBorder = false },
            new RibbonToolbarItemModel { Name = "消息", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_xx1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_xx2.png", Index = 9, LoadName = "MessageMainUC", IsNewBorder = false },
            new RibbonToolbarItemModel { Name = "交班", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_jj1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_jj2.png", Index = 10, LoadName = "HandOverMainUC", IsNewBorder = false },
            new RibbonToolbarItemModel { Name = "营销", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_xx1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/dh_xx2.png", Index = 10, LoadName = "CouponMainUC", IsNewBorder = false },
            new RibbonToolbarItemModel { Name = "后台管理", Image = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/zhcy_ico_sz1.png", SelectedImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/Images/Order/zhcy_ico_sz2.png", Index = 100, LoadName = "MemberWebView", IsNewBorder = true } });

            // Each model goes to OnModuleCallBackEvent in list order. RibbonToolbarItemList is
            // then sorted with NaviBtnComparer, so the display order comes from that comparer and
            // not from the insertion order here.
            modListMd.ForEach((o) => OnModuleCallBackEvent(o));
            RibbonToolbarItemList.Sort(new NaviBtnComparer());
        }

        /// <summary>
        /// 中秋赏月活动赠送红包
        /// </summary>
        private void AutoSendRedBag()
        {
            // Skipped unless NetStatus is exactly "在线". The request is synchronous, so the calling
            // thread waits for the reply; only a true "result" field publishes InvokePrintEvent
            // with true.
            if (NetStatus != "在线") return;
            JObject item = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.AutoSendRed, "");
            if ((bool)item["result"])
            {
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
        }

        //加载对应的功能视图
        private void LoadRegionView(string viewName)
        {
            // The whole lookup, add and activate sequence runs under regionLock, so two tab
            // switches cannot change the region at the same time. Any exception is logged with the
            // view name and also hides the loading overlay.
            try
            {
                lock (regionLock)
                {
                    IsShowKeyboard = Visibility.Collapsed;
                    if (_region == null)
                    {
                        // The region is looked up only while _region is null and is then cached
                        // for later calls.
                        _region = regionManager.Regions["ArtMainContentRegion"];
                    }
                    if (_region == null) return;

                    // ModuleServices entries are matched on Metadata.ViewName; if the name is
                    // unknown, the method returns quietly.
                    var view = ModuleServices.FirstOrDefault((item) => item.Metadata.ViewName.Equals(viewName));
                    if (view == null) return;
                    // A view is added to the region only the first time, registered under its view
                    // name. Reading view.Value here creates the exported instance if it does not
                    // exist yet.
                    if (!_region.Views.Contains(view.Value))
                    {
                        _region.Add(view.Value, viewName);
                    }

                    //判断view是否创建
                    if (view.IsValueCreated)
                    {
                        _region.Activate(view.Value);
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage("界面加载失败！");
                    }

                    // The on-screen keyboard is hidden on entry and shown again only for
                    // MemberWebView, so every other view ends up with it collapsed.
                    if (viewName == "MemberWebView")
                    {
                        IsShowKeyboard = Visibility.Visible;
                    }
                    InitOpacityVisible = Visibility.Collapsed;   //每次加载视图都停止加载动画
                }
            }
            catch (Exception ex)
            {
                InitOpacityVisible = Visibility.Collapsed;
                //记录异常情况
                SysLogsManager.Instance.AddError(ex, "LoadRegionView:" + viewName);
            }
        }

        //下载首页广告图片
        private void DownAdPics()
        {
            try
            {
                // The URL is built from GlobalConfig's CloudIp, and the query from the session
                // token and this device's configured GUID. The request call returns at once, and
                // the work happens in the two callbacks.
                string updatePicUrl = string.Format("{0}/rest/CMerchants/get_pic", GlobalConfig.Instance.CloudIp);
                string updateParam = string.Format("token={0}&device_sid={1}", SystemValue.Token, ConfigManager.Instance.Config.GUID);
                HttpBaseHelper.Instance.GetRequestJObjectAsync(updatePicUrl, updateParam, new Action<JObject>((s) =>
                {
                    if ((bool)s["result"])
                    {
                        AdPicModel adPicModel = JsonConvert.DeserializeObject<AdPicModel>(s.ToString());
                        if (adPicModel != null && adPicModel.data != null)
                        {
                            string picPath = string.Format(@"{0}\AdPics", Environment.CurrentDirectory);
                            if (!System.IO.Directory.Exists(picPath))
                            {
                                System.IO.Directory.CreateDirectory(picPath);
                            }
                            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(picPath);
                            if (dir != null)
                            {
                                // When IsHaoWaMerchant is true, all picture URLs are kept;
                                // otherwise only entries with oem_show equal to 1 remain.
                                List<string> picUrls = adPicModel.data.Select(p => p.CAdminPic.url).ToList();

                                //非特定商户需要验证是否展示
                                if (!SystemValue.IsHaoWaMerchant)
                                {
                                    picUrls =
                                        adPicModel.data.Where(p => p.CAdminPic.oem_show == 1)
                                                  .Select(p => p.CAdminPic.url)
                                                  .ToList();
                                }

                                // When no URL remains, the callback stops before the cleanup, so
                                // pictures already on disk are kept.
                                if (picUrls == null || !picUrls.Any())
                                {
                                    return;
                                }

                                // A local file counts as old when its name appears as a substring
                                // of none of the remaining URLs. For example, with ".../ad/a1.png"
                                // remaining, "a1.png" stays and "b2.png" is deleted. Each failed
                                // delete is logged on its own, so the other deletes still run.
                                IEnumerable<Tuple<string, string>> enFinfos =
                                    dir.GetFiles().Select(p => new Tuple<string, string>(p.FullName, p.Name));

                                //找出旧图片
                                List<Tuple<string, string>> oldPicFiles =
                                    enFinfos.Where(p => !picUrls.Any(c => c.Contains(p.Item2))).ToList();
                                if (oldPicFiles != null)
                                {
                                    foreach (Tuple<string, string> oldPic in oldPicFiles)
                                    {
                                        try
                                        {
                                            System.IO.File.Delete(oldPic.Item1);
                                        }
                                        catch (Exception ex)
                                        {
                                            SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                                        }
                                    }
                                }

                                foreach (string picUrl in picUrls)
                                {
                                    // The local file name is the last '/'-separated segment of the
                                    // URL, so ".../ad/a1.png" becomes AdPics\a1.png. A picture is
                                    // downloaded only when that file is missing, so a changed
                                    // image under an unchanged name is not fetched again.
                                    var picArr = picUrl.Split('/');
                                    string fileName = picArr.LastOrDefault();

                                    //检测下载最新图片
                                    string downFilePath = string.Format(@"{0}\AdPics\{1}",
                                                                        System.IO.Directory.GetCurrentDirectory(),
                                                                        fileName);
                                    if (!System.IO.File.Exists(downFilePath))
                                    {
                                        try
                                        {
                                            // Download errors are swallowed, and the loop moves on
                                            // to the next URL.
                                            System.Net.WebClient fileDownloader = new System.Net.WebClient();
                                            fileDownloader.DownloadFile(new Uri(picUrl), downFilePath);
                                            fileDownloader.Dispose();
                                        }
                                        catch (Exception)
                                        {
                                            //Nothing To Do
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A false "result" is only logged along with the full response; exceptions
                        // from the request go to the second callback and are logged as errors.
                        SysLogsManager.Instance.AddLogs(string.Format("获取广告图片失败:{0}", s.ToString()));
                    }
                }), new Action<Exception>((ex) =>
                {
                    SysLogsManager.Instance.AddError(ex, "获取广告图片异常");
                }));
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
