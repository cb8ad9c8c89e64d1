/*
 * These are the main shell view model's message handlers and bindable properties. The handlers
 * react to aggregator messages by picking a ribbon toolbar tab, opening a view or modal window, or
 * publishing a follow-up message; the properties raise change notifications for the UI. Most
 * navigation handlers find a toolbar entry by its display name in RibbonToolbarItemList, so that
 * list must be filled and hold the named entries before those messages arrive. Work is started
 * with Observable.Start and anything touching the UI is posted back through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using WpfClient;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Booter.Shell.View;
using LorveZo.WpfClient.Business;
using DtoMapDtoModel;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// 主界面的ViewModel
    /// </summary>
    public partial class ArtMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Static lock objects, so a single instance of each is shared by every ArtMainViewModel.
        /// </summary>
        private static readonly object PrintLock = new object();
        private static readonly object regionLock = new object();
        /// <summary>
        /// 站点菜单改加载
        /// </summary>
        /// <param name="s"></param>
        private void HandlerChangeWebNav(WpfClientMessageEventArg s)
        {
            // The message payload is ignored; any arrival of this message reloads the web
            // navigation menu.
            LoadWebNav();
        }
        /// <summary>
        /// 订阅激活主界面上的Tab，跳转到堂食面板上
        /// </summary>
        /// <param name="s"></param>
        private void HandlerShowComboTab(WpfClientMessageEventArg s)
        {
            // The overlay is shown before the tab switch, and nothing in this method hides it
            // again.
            InitOpacityVisible = Visibility.Visible;
            Observable.Start(() =>
            {
                // Observable.Start runs this lookup off the UI thread; if no entry has Index 1 the
                // method ends here and the overlay stays visible.
                var firstModel = RibbonToolbarItemList.FirstOrDefault(x => x.Index == 1);
                if (firstModel == null) return;
                
                // ExecuteShowView touches UI state, so it is posted to the dispatcher at Send, its
                // highest priority.
                Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Send,
                    (Action)(() =>
                            {
                                ExecuteShowView(firstModel,"");
                            }));
                
            }).Subscribe(prop =>
            {
            });
           
        }

        /// <summary>
        /// 服务器状态
        /// </summary>
        public string ServerStatus
        {
            // Unlike PrinterStatus, this setter raises a notification even when the same value is
            // assigned again.
            set
            {
                _serverStatus = value;
                RaisePropertyChangedEvent("ServerStatus");
            }
            get
            {
                return _serverStatus;
            }
        }

        /// <summary>
        /// 设置面板提示
        /// </summary>
        public string PrinterStatus
        {
            set
            {
                // String != compares by value, so assigning equal text raises no notification.
                if (_printerStatus != value)
                {
                    _printerStatus = value;
                    RaisePropertyChangedEvent("PrinterStatus");
                }
            }
            get { return _printerStatus; }
        }

        /// <summary>
        /// 右侧快捷按钮集合
        /// </summary>
        public List<RibbonToolbarItemModel> RibbonToolbarItemList
        {
            // The setter raises no change notification, so a replaced list is not pushed to
            // bindings; the navigation handlers below read whatever list is current.
            get
            {
                return _ribbonToolbarItemList;
            }
            set
            {
                _ribbonToolbarItemList = value;
            }

        }
        /// <summary>
        /// 右侧快捷按钮集合
        /// </summary>
        public List<RibbonToolbarItemModel> WebRibbonToolbarItemList
        {
            // As with RibbonToolbarItemList, replacing this list raises no notification.
            get
            {
                return _webRibbonToolbarItemList;
            }
            set
            {
                _webRibbonToolbarItemList = value;
            }

        }
        /// <summary>
        /// 服务器预约信息
        /// </summary>
        public List<ReservationRecordModel> PreArrayDTOList
        {
            get
            {
                return _preArrayDTOList;
            }
            set
            {
                // List != compares references: assigning the same instance is ignored, while a new
                // list with identical contents still raises the event.
                if (_preArrayDTOList != value)
                {
                    _preArrayDTOList = value;
                    RaisePropertyChangedEvent("PreArrayDTOList");
                }
            }
        }
        

        /// <summary>
        /// 退菜数据
        /// </summary>
        public ObservableCollection<RollBackGoodsArrayDTOViewModel> RollBackGoodsArrayDTOList
        {
            get { return _rollBackGoodsArrayDTOList; }
            set
            {
                // Reference comparison here too, so assigning a fresh collection always notifies.
                if (_rollBackGoodsArrayDTOList != value)
                {
                    _rollBackGoodsArrayDTOList = value;
                    RaisePropertyChangedEvent("RollBackGoodsArrayDTOList");
                }
            }
        }

        /// <summary>
        /// 是否能显示问题反馈
        /// </summary>
        public bool IsEnableProplem
        {
            // ShowProblemView sets this to false while opening feedback and back to true five
            // seconds later.
            set
            {
                _isEnableProplem = value;
                RaisePropertyChangedEvent("IsEnableProplem");
            }
            get
            {
                return _isEnableProplem;
            }
        }

        /// <summary>
        /// 用户登录界面
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return _userLoginViewModel; }
            set { this.SetProperty(ref _userLoginViewModel, value, "UserLoginViewModel"); }
        }

        /// <summary>
        /// 设置指定菜单中的状态
        /// </summary>
        public void SetSelectOrder(ReservationRecordModel padViewModel)
        {
            // Only stores the reservation for later use; no property change is raised.
            _tmpSelectViewModel = padViewModel;
        }

        /// <summary>
        /// 显示弹出窗口
        /// </summary>
        public bool IsShowPopup
        {
            set { this.SetProperty(ref _isShowPopup, value, "IsShowPopup"); }
            get { return _isShowPopup; }
        }

        /// <summary>
        /// 遮罩层显示
        /// </summary>
        public System.Windows.Visibility BlackOpacityVisible
        {
            get { return _blackOpacityVisible; }
            set
            {
                // Visibility is an enum, so equal values are skipped and only real changes notify.
                if (_blackOpacityVisible != value)
                {
                    _blackOpacityVisible = value;
                    this.RaisePropertyChangedEvent("BlackOpacityVisible");
                }
            }
        }

        /// <summary>
        /// 遮罩层显示
        /// </summary>
        public System.Windows.Visibility InitOpacityVisible
        {
            get { return _InitOpacityVisible; }
            set
            {
                if (_InitOpacityVisible != value)
                {
                    _InitOpacityVisible = value;
                    this.RaisePropertyChangedEvent("InitOpacityVisible");
                }
            }
        }

        /// <summary>
        /// 返回按钮显示
        /// </summary>
        public System.Windows.Visibility IsReturnBackVisible
        {
            get { return _IsReturnBackVisible; }
            set
            {
                if (_IsReturnBackVisible != value)
                {
                    _IsReturnBackVisible = value;
                    this.RaisePropertyChangedEvent("IsReturnBackVisible");
                }
            }
        }

        /// <summary>
        /// 退菜请求的方法
        /// </summary>
        private void HandlerAntiCheckOutBindData(WpfClientMessageEventArg s)
        {
            //显示面板之前先加载数据
            RollBackGoodsArrayDTOList = new ObservableCollection<RollBackGoodsArrayDTOViewModel>();
            // The seat id is kept in a field and also sent as the request data, so later refund
            // actions can reuse it.
            _seatId = s.MessageData.SeatId;
            // The list is replaced before the request so the window never shows the previous
            // seat's rows.
            var asyncTask = AsyncInitRollBackData(new RequestCommonDTO()
            {
                Data = _seatId,
            });
            // In the completion callback the page index goes back to 1 and AM.Data is cast to
            // RespondRollBackDTOViewModel, which throws if the data is another type. When orders
            // exist, the first is selected through the command so its details load. Then the
            // AntiCheckoutList window is resolved and ShowDialog blocks until the user closes it.
            this.ExecuteRequest(asyncTask, AM =>
            {
                _rollBackPageIndex = 1;
                RespondRollBackDTOViewModel = (DtoMapDtoModel.RespondRollBackDTOViewModel)AM.Data;
                if (RespondRollBackDTOViewModel.Orders.List.Count > 0)
                {
                    OrderSelectedChangeCommand.Execute(RespondRollBackDTOViewModel.Orders.List[0]);
                }
                //显示退菜WINDOWS
                var viewModel = serviceLocator.GetInstance<LorveZo.WpfClient.Booter.Shell.View.AntiCheckoutList>();
                viewModel.ShowDialog();
            });
        }


        /// <summary>
        /// 从后台管理界面返回
        /// </summary>
        private void HandlerReturnBack()
        {
            // Clearing this flag hides the waiting indicator when leaving the back-stage screen.
            IsShowWating = false;
        }


        /// <summary>
        /// 默认打印界面自动打开
        /// </summary>
        private void HandlerAutoOpenTalbeIndex()
        {
            _bolFirstSite = true;


            //默认加载时打开时打开第一个菜单
            NavShow = Visibility.Visible;
            // The native navigation panel is shown and the web panel collapsed before the tab is
            // chosen.
            WebShow = Visibility.Collapsed;
            var s = RibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("堂食"));
            if (s == null)
            {
                return;
            }
            // Setting false first makes the final assignment a false-to-true change even if the
            // tab was already checked, and the tab name is set in between so it is already in
            // place at that change.
            s.IsChecked = false;
            _curentSelTabName = "后台管理";
            s.IsChecked = true;
        }

        /// <summary>
        /// 显示打印界面
        /// </summary>
        /// <param name="p"></param>
        private void ShowPrintView(object p)
        {
            // A p of "setting" publishes ShowSettingsView and any other text publishes
            // ShowPrintMgtView; a null p throws on ToString.
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(p.ToString().Equals("setting")
                    ? new WpfClientMessageEventArg("ShowSettingsView")
                    : new WpfClientMessageEventArg("ShowPrintMgtView"));
        }

        /// <summary>
        /// 显示意见反馈
        /// </summary>
        private void ShowProblemView()
        {
            // The URL is opened with Process.Start on the UI thread, and a failure is only logged
            // with its stack trace, message and URL, not rethrown. The feedback button is disabled
            // right after the post and Delay holds the completion for five seconds: clicked at
            // t=0, it is usable again at about t=5s.
            Observable.Start(new Action(() =>
            {
                base.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var url = string.Format("http://oms.example/operateApi/goOperateSystem/{0}", SystemValue.MasterId);
                    try
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                    catch (Exception ex)
                    {
                        SysLogsManager.Instance.AddError(string.Format("StackTrace:{0};Message:{1}；url:{2}",
                            ex.StackTrace, ex.Message, url), "显示问题反馈窗口");
                    }
                }));
                IsEnableProplem = false;
            })).Delay(TimeSpan.FromSeconds(5))
                .Subscribe(p =>
                {
                    IsEnableProplem = true;
                });
        }

        /// <summary>
        /// 关闭系统
        /// </summary>
        /// <param name="A"></param>
        private void CloseSystem(WpfClientMessageEventArg A)
        {
            // Forwards the string form of the message data to the CloseSystem(string) overload.
            CloseSystem(A.MessageData.ToString());
        }



        /// <summary>
        /// 会员管理，打开后台管理，并门定位到会员管理界面上面
        /// </summary>
        /// <param name="A"></param>
        private void LocatToBackStageMember(WpfClientMessageEventArg A)
        {
            // First throws if no tab is named "会员"; otherwise that tab is checked before the
            // member URL is built.
            var a = RibbonToolbarItemList.First(s => s.Name == "会员");
            a.IsChecked = true;
            string url;
            // Type "member" picks the manager path and any other type the order list path. For
            // example, Type "member" with MemberId 42 gives "/CMembers/manager/42", which
            // ReplaceUrlParamValue combines with the tab's Url.
            url = string.Format(
                (A.MessageData.Type == "member"
                    ? "/CMembers/manager/{0}"
                    : "/CMembers/view_orders/{0}"), A.MessageData.MemberId);
            var tmpMemberUrl = StringHelper.ReplaceUrlParamValue(a.Url,
                url);
            // The built URL and current NetStatus travel in a ShowMemberUrl message for whatever
            // subscriber displays the page.
            var evt = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var arg1 = new WpfClientMessageEventArg("ShowMemberUrl");
            arg1.MessageData.Url = tmpMemberUrl;
            arg1.MessageData.NetStates = NetStatus;
            evt.Publish(arg1);
        }
        /// <summary>
        /// 切换到预订界面上面
        /// </summary>
        /// <param name="A"></param>
        private void CutoverToReservation(WpfClientMessageEventArg A)
        {
            // Only the tab is checked; the message argument is not read, and First throws if no
            // "预订" tab exists.
            var a = RibbonToolbarItemList.First(X => X.Name == "预订");
            a.IsChecked = true;
        }

        /// <summary>
        /// 跳转到排号界面上
        /// </summary>
        /// <param name="A"></param>
        private void LocatToBackStageCutQueue(WpfClientMessageEventArg A)
        {
            // Same pattern as reservations: check the "排号" tab, ignoring the message data.
            var a = RibbonToolbarItemList.First(X => X.Name == "排号");
            a.IsChecked = true;
        }

        /// <summary>
        /// 跳转到外卖界面上去
        /// </summary>
        /// <param name="A"></param>
        private void LocatToBackStageTakeout(WpfClientMessageEventArg A)
        {
            // Unlike the other handlers this opens the takeout view directly through
            // ExecuteShowView, passing the order id as text instead of setting IsChecked.
            ExecuteShowView(RibbonToolbarItemList.First(X => X.Name == "外卖"), A.MessageData.order_id.ToString());
        }

    }
}
