/*
 * Runs the main shell screen as one shared view model. The constructor builds the local and tip
 * menus and wires events. It then starts one background task that loads the web menu, starts XMPP,
 * the sockets and their timers, checks red packets, prepares waiter relations, subscribes the
 * auto-checkout channel and downloads ad pictures. It also starts a two-hour update loop and
 * queues the second-screen setup. Shared state links these steps: DownloadHwbVideo sets
 * SystemValue.HwbVideoName before ShowSecondScreen reads it, StartSocketConnect sets NetStatus for
 * the timer and LoadSiteLink, and BuildTipMenu must fill _dictTips before LoadWebNav rewrites it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using System.Threading.Tasks;
using LorveZo.WpfClient.Booter.Shell.View;
using System.Collections.ObjectModel;
using global::WpfClient.Modules.CommonWindow.View;
using global::WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.WpfClient.Booter.Shell.SystemMessage;
using BackStageService = BackStageProcess.BackStageService;
using System.Windows;
using LorveZo.Tool.Common;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.WpfClient.Transport;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.Hall;
using DtoMapDtoModel;
using LorveZo.Tool.JsonConvertTool;
using System.IO;
using System.Net;
using LorveZo.WpfClient.Booter.Shell.MiniProgram;


namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class ArtMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Stamped when RunXmppAndSocket starts; the 20-second timer restarts XMPP once 70 seconds
        /// or more have passed since this stamp.
        /// </summary>
        private DateTime _lastCheckNetTime;
        private int _ipPrintId = 0;
        /// <summary>
        /// Maps a tip key to a relative path; BuildTipMenu fills it and LoadWebNav replaces each
        /// value using the last web menu URL.
        /// </summary>
        private Dictionary<string, string> _dictTips = new Dictionary<string, string>();
        private string _curentSelTabName = string.Empty;
        private bool _bolFirstSite;
        /// <summary>
        /// When true, every web toolbar command returns without opening its link; the flag is read
        /// at click time, not when the menu is built.
        /// </summary>
        private bool _bolLinkGoTo = false;
        private string _rollbackParam = string.Empty;
        private string _rollbackOrderId = string.Empty;
        private int _rollBackPageIndex = 1;
        private ReservationRecordModel _tmpSelectViewModel;
        private IEventAggregator _eventAggregator;
        private string _error = "";
        private string _seatId;
        private System.Windows.Visibility _isShowChooseDesk = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _isShowKeyboard = System.Windows.Visibility.Collapsed;
        private bool _isShowWating = true;
        /// <summary>
        /// Starts as the online text; StartSocketConnect sets it to online or offline from the
        /// WorkerMan connect result.
        /// </summary>
        private string _netStatus = "在线";
        private string _serverStatus = "";
        private bool _isEnableProplem = true;
        private System.Windows.Visibility _IsReturnBackVisible = System.Windows.Visibility.Collapsed;
        private IRegion _region;
        /// <summary>
        /// 退菜
        /// </summary>
        private FoodGiveCancelWin giveCancelWin = null;
        /// <summary>
        /// 订金选择
        /// </summary>
        private EarnestChooseWin earnestChooseWin = null;
        /// <summary>
        /// 未处理订单窗体
        /// </summary>
        private ShowOrderInfoWin showOrderInfoWin = null;
        /// <summary>
        /// Shown as the badge count of the toolbar item named 订单 by
        /// RecalculateUnprocessedOrderCount.
        /// </summary>
        private int _otherUnprocessedOrderCount = 0;
        private bool _isShowOrder = false;


        /// <summary>
        /// MEF fills this with every exported INavigatorView plus its IViewInfo metadata; Lazy
        /// means a view is only created when its Value is read.
        /// </summary>
        [ImportMany]
        IEnumerable<Lazy<INavigatorView, IViewInfo>> ModuleServices { get; set; }


        private System.Windows.Visibility _navShow = System.Windows.Visibility.Visible;

        private System.Windows.Visibility _webShow;

        private string _deskName;

        private RespondRollBackDTOViewModel _respondRollBackDTOViewModel;

        private string _printerStatus;

        private List<RibbonToolbarItemModel> _ribbonToolbarItemList;

        /// <summary>
        /// Rebuilt by LoadWebNav from the server menu; the local RibbonToolbarItemList is filled by
        /// BuildMenu instead.
        /// </summary>
        private List<RibbonToolbarItemModel> _webRibbonToolbarItemList;

        private List<ReservationRecordModel> _preArrayDTOList;

        private ObservableCollection<RollBackGoodsArrayDTOViewModel> _rollBackGoodsArrayDTOList;

        private UserLoginViewModel _userLoginViewModel;

        private bool _isShowPopup;

        /// <summary>
        /// MEF calls this once per container because the class is exported as Shared, so the timers
        /// and subscriptions started here exist once.
        /// </summary>
        [ImportingConstructor]
        public ArtMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this.regionManager = regionManager;
            WebShow = System.Windows.Visibility.Collapsed;
            NavShow = System.Windows.Visibility.Visible;
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            RibbonToolbarItemList = new List<RibbonToolbarItemModel>();
            WebRibbonToolbarItemList = new List<RibbonToolbarItemModel>();
            BlackOpacityVisible = System.Windows.Visibility.Collapsed;
            IsShowPopup = false;//弹出提示默认不显示
            // BuildMenu must run before LoadWebNav, which looks up the 会员 item in
            // RibbonToolbarItemList; BuildTipMenu must run only once because Dictionary.Add throws
            // on a repeated key.
            BuildMenu();
            BuildTipMenu();
            InitEventAggregator();

            // These steps run in order on a pool thread; if one throws, the exception is stored in
            // the task and every later step in this block is skipped.
            Task.Factory.StartNew(() => 
            {
                //系统消息订阅
                MiviDor.SystemMessage.SystemMessageHandler.Instance.SystemMessageCommands = new SystemMessageCommands() { EventAggregator = this._eventAggregator, serviceLocator = this.serviceLocator };
                // Runs off the UI thread, so WebRibbonToolbarItemList is cleared and refilled from
                // a background thread.
                LoadWebNav();
                RunXmppAndSocket();

                //查询红包状态
                QueryRedEnveloppe();

                //关联营业员
                RelateWaiterService.InitRelationTable();

                InitFengNiaoCheckout();

                #region 图片广告
                DownAdPics();
                #endregion
            });

            //更新App
            UpdateApplication();

            // Queued on the constructing thread's dispatcher so the second screen is set up after
            // construction completes. Note SetSecondScreen runs DownloadHwbVideo on a background
            // task and then shows the window on the UI thread.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(SetSecondScreen));

        }

        /// <summary>
        /// 下载好哇帮视频
        /// </summary>
        private void DownloadHwbVideo()
        {
            // Asks the service for video URLs and uses only the first one. It reuses an existing
            // local copy, or downloads it and deletes the other files. It sets
            // SystemValue.HwbVideoName to the file name, to an older file, or to empty depending
            // on the outcome.
            try
            {
                HwbVideoModel model = new HwbVideoModel()
                {
                    Token = SystemValue.Token,
                    DeviceSid = ConfigManager.Instance.Config.GUID
                };

                string json = SingleJsonConvertHelper.Instance.ConvertToString(model);
                bool ok = false;
                string msg = "";
                // The ok flag is not read; when the list is null or empty, msg decides how the
                // existing videos are treated.
                List<string> urlList = HwbDnldService.GetDownloadUrl(json, out ok, out msg);
                if (urlList != null && urlList.Any())
                {
                    //创建结效果视频本地路径
                    string localDirPath = string.Format("{0}\\HwbVideo", Environment.CurrentDirectory);
                    if (!Directory.Exists(localDirPath))
                    {
                        Directory.CreateDirectory(localDirPath);
                    }
                    // Registers the folder with ConFileWithTime so it is included in the file
                    // clean-up list.
                    ConFileWithTime.AddConfig(localDirPath);//加入清除文件列表

                    // vlast must be above 0; -1 (no slash) and 0 both skip the download. For a URL
                    // ending in /v/a.mp4 the name taken is a.mp4.
                    int vlast = urlList[0].LastIndexOf('/');
                    if (vlast > 0)
                    {
                        //获取文件名称
                        string shortName = urlList[0].Substring(vlast + 1, urlList[0].Length - vlast - 1);
                        string localFullName = string.Format("{0}\\HwbVideo\\{1}", Environment.CurrentDirectory, shortName);
                        //已存在文件功能
                        if (File.Exists(localFullName))
                        {
                            SystemValue.HwbVideoName = shortName;
                            return;
                        }
                        else
                        {
                            try
                            {
                                SysLogsManager.Instance.AddLogs("正在下载好哇帮视频");
                                WebClient wc = new WebClient();
                                // The download is synchronous, so this background task blocks
                                // until the whole file is written.
                                wc.DownloadFile(new Uri(urlList[0]), localFullName);
                                wc.Dispose();
                                SystemValue.HwbVideoName = shortName;
                                SysLogsManager.Instance.AddLogs("【好哇帮视频下载成功】");


                                //删除旧文件
                                string[] files = Directory.GetFiles(localDirPath, "*.*");
                                foreach (string file in files)
                                {
                                    if (file != localFullName)
                                    {
                                        File.Delete(file);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // On a failed download, playback falls back to whatever file is
                                // already in the folder, or empty if there is none.
                                SystemValue.HwbVideoName = GetExistVideoName();
                                SysLogsManager.Instance.AddError("DownloadHwbVideo_a：" + e.Message, "");
                            }
                        }
                    }
                    else
                    {
                        SysLogsManager.Instance.AddLogs("获取好哇帮视频相关结果：视频下载地址有误");
                    }
                }
                else
                {
                    // This reply means the account no longer qualifies, so all local videos are
                    // deleted and the name is cleared; if the folder is missing, GetFiles throws
                    // and the outer catch only logs.
                    if (msg.Contains("不是好哇帮用户"))
                    {
                        //删除旧文件
                        string localDirPath = string.Format("{0}\\HwbVideo", Environment.CurrentDirectory);
                        string[] files = Directory.GetFiles(localDirPath, "*.*");
                        foreach (string file in files)
                        {
                            File.Delete(file);
                        }

                        SystemValue.HwbVideoName = "";
                    }
                    else if (msg.Contains("无法连接到远程服务器") || msg.Contains("远程服务器返回错误"))
                    {
                        // Connection failures keep using a video already on disk; any other
                        // message leaves HwbVideoName unchanged.
                        SystemValue.HwbVideoName = GetExistVideoName();
                    }
                    if (msg.Length > 0) SysLogsManager.Instance.AddLogs("获取好哇帮视频相关结果：" + msg);
                }
            }
            catch (Exception e)
            {
                SysLogsManager.Instance.AddLogs("DownloadHwbVideo：" + e.Message);
            }
        }

        /// <summary>
        ///  获取已存在视频的路径
        /// </summary>
        /// <returns></returns>
        private string GetExistVideoName()
        {
            // Returns the first entry that Directory.GetFiles lists, which is a full path. It
            // returns empty when the folder is empty or cannot be read, for example when it does
            // not exist yet.
            try
            {
                string localDirPath = string.Format("{0}\\HwbVideo", Environment.CurrentDirectory);
                string[] files = Directory.GetFiles(localDirPath, "*.*");
                if (files != null && files.Length > 0)
                {
                    return files[0];
                }
                else
                {
                    return "";
                }
            }
            catch (Exception e)
            {
                SysLogsManager.Instance.AddLogs("GetExistVideoName：" + e.Message);
                return "";
            }
        }

        /// <summary>
        /// 蜂鸟自动结账通道
        /// </summary>
        private void InitFengNiaoCheckout()
        {
            //蜂鸟自动结账
            _eventAggregator.GetEvent<LorveZo.Tool.MefTool.FengNiaoCheckoutRequest>().Subscribe((object model) =>
            {
                if (model == null)
                {
                    return;
                }
                // Only FengNiaoPushMsg payloads are handled; any other object type is silently
                // ignored.
                FengNiaoPushMsg pushData = model as FengNiaoPushMsg;
                if (pushData != null)
                {
                    // Runs on a pool thread so the publisher is not blocked by the synchronous
                    // HTTP checkout call.
                    Observable.Start(() => {
                        // An empty or null PayType is sent as cash.
                        CheckoutThirdpartOrder(pushData.LocalOrderId, 
                            string.IsNullOrEmpty(pushData.PayType) ? "cash" : pushData.PayType);
                        //通知刷新订单列表
                        _eventAggregator.GetEvent<FengNiaoRefreshOrderList>().Publish(true);
                    });
                }
            }, true);
        }

        /// <summary>
        /// 结账
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="checkType"></param>
        private void CheckoutThirdpartOrder(int orderId, string checkType)
        {
            // Builds the query for order 15 with cash as
            // order_id=15&seat_id=…&checkType=cash…&is_use_member=F, so the seat is cleared and
            // nothing is wiped or discounted.
            string url = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            string param = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice=0&customPayId=", orderId);
            param += string.Format("&checkType={0}&privilegeBeans=&clearSeat=1", checkType);
            param += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", orderId);
            //是否使用会员
            param += string.Format("&is_use_member={0}&is_use_privilege_beans=F&is_use_voucher=F&from='mobile'",
                OrderService.IsOrderUsedMember(orderId) ? "T" : "F");

            JObject resultmsg = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param, 0);
            // The server's bool result decides success; on failure the msg is logged and shown,
            // and the list refresh below is published in both cases.
            if (!(bool)resultmsg["result"])
            {
                string msg = resultmsg["msg"].ToString();
                SysLogsManager.Instance.AddLogs("蜂鸟自动结账失败：" + msg);
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + msg, "提示");
            }

            //通知刷新订单列表
            _eventAggregator.GetEvent<FengNiaoRefreshOrderList>().Publish(true);
            
        }


        /// <summary>
        /// 查询用户是否有红包
        /// </summary>
        private void QueryRedEnveloppe()
        {
            // MasterId must parse as an int; otherwise int.Parse throws and, inside the
            // constructor's task, the later startup steps do not run.
            RedEnveloppeModel model = new RedEnveloppeModel
            {
                Method = "liquidation.PubActivityRedPacketController.redPacketStatus",
                OldUserId = int.Parse(SystemValue.MasterId),
                From = "pc_client",//推送客户端
                Version = "0.0.1"
            };

            string json = JsonConvert.SerializeObject(model);
            // The gateway endpoint is picked by SystemValue.IsTestEnvironment.
            var url = SystemValue.IsTestEnvironment ? "https://test-api.redpacket-gateway.example/Gateway/api" : "https://api.redpacket-gateway.example/Gateway/api";
            var httpResult = HttpService.GetHttpData(url, json, "post");

            EnveloppeResult obj = JsonConvert.DeserializeObject<EnveloppeResult>(httpResult); ;
            // Only an exact, case-sensitive SUCCESS counts. Data is turned back into text and
            // deserialized again as EnveloppeResultDetail.
            if (obj != null && obj.Result != null && obj.Result.Equals("SUCCESS"))
            {
                if (obj.Data != null && !string.IsNullOrEmpty(obj.Data.ToString()))
                {
                    EnveloppeResultDetail data = JsonConvert.DeserializeObject<EnveloppeResultDetail>(obj.Data.ToString()); ;
                    if (data != null && data.HasRedPacket)
                    {
                        //弹框提示
                        Application.Current.Dispatcher.Invoke(new Action(() => { 

                            var win = serviceLocator.GetInstance<EnveloppeNoteWin>();
                            win.Show();

                        }));

                    }
                }
            }

        }

        /// <summary>
        /// 设置第二屏幕内容
        /// </summary>
        private void SetSecondScreen()
        {
            //启动视频
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            // The dispatcher is captured first because this runs on the UI thread. Inside the
            // continuation, CurrentDispatcher would belong to a pool thread. ContinueWith runs
            // whether or not the download succeeded.
            Task.Factory.StartNew(DownloadHwbVideo).ContinueWith(t =>
            {
                dispatcher.BeginInvoke(new Action(ShowSecondScreen));
            });
        }

        /// <summary>
        /// Returns early unless at least two screens exist. It then fills the working area of
        /// AllScreens[1] with a borderless window, 10 pixels shorter than that area, and starts the
        /// video if a name is set.
        /// </summary>
        private void ShowSecondScreen()
        {
            //展示第二屏
            if (System.Windows.Forms.Screen.AllScreens.Length < 2) return;
            SecondScreenWin win = SecondScreenWin.Instance;
            var rect = System.Windows.Forms.Screen.AllScreens[1].WorkingArea;
            win.Top = rect.Top;
            win.Left = rect.Left;
            win.Width = rect.Width;
            win.Height = rect.Height - 10;
            win.WindowStyle = WindowStyle.None;
            win.ResizeMode = ResizeMode.NoResize;
            win.ShowInTaskbar = false;

            // A new view model is attached on each call, while the window itself is the single
            // SecondScreenWin.Instance.
            win.DataContext = new SecondScreenWinViewModel(_eventAggregator);
            win.Show();
            try
            {
                // HwbVideoName was already set by DownloadHwbVideo, because this runs in that
                // task's continuation.
                if (!string.IsNullOrEmpty(SystemValue.HwbVideoName))
                {
                    win.PlayMedia();
                }
                
            }
           
            catch (Exception e) { SysLogsManager.Instance.AddLogs("好哇帮视频播放异常：" + e.Message); }
        }


        /// <summary>
        /// Copies the count to the first local toolbar item named 订单; if there is no such item,
        /// nothing changes.
        /// </summary>
        private void RecalculateUnprocessedOrderCount()
        {
            RibbonToolbarItemModel modelOrder =
                   RibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("订单"));
            if (modelOrder != null)
            {
                modelOrder.MessageCount = _otherUnprocessedOrderCount.ToString();
            }
        }

        /// <summary>
        /// 更新app
        /// </summary>
        private void UpdateApplication()
        {
            // Calling checkUpdate starts UpgradeAppPackage on the pool at once and returns an
            // observable that completes when it ends.
            Func<IObservable<Unit>> checkUpdate = Observable.ToAsync(() => {
                CheckUpdate update = new CheckUpdate();
                update.UpgradeAppPackage();
            });

            // The first check starts right away; once Start yields, the repeating loop is set up
            // without waiting for that first upgrade to finish.
            Observable.Start(checkUpdate).Subscribe(p =>
            {
                // Each round waits two hours before calling checkUpdate again, and Repeat
                // resubscribes only after that round completes, so rounds never overlap.
                Observable.Repeat(Observable.Defer(checkUpdate)   //相当于闭包，实现定时器效果
                    .DelaySubscription(TimeSpan.FromHours(2))).Subscribe();
            });
        }


        /// <summary>
        /// Adds ten fixed keys; the constructor calls it once, before LoadWebNav rewrites the
        /// values.
        /// </summary>
        private void BuildTipMenu()
        {
            _dictTips.Add("room", "/CRoomTypes/block_list2");
            _dictTips.Add("desk", "/CSeats/index2");
            _dictTips.Add("food", "/CGoods/index2");
            _dictTips.Add("queue", "/CQueues");
            _dictTips.Add("wxpay", "/NewUser/paySign");
            _dictTips.Add("alipay", "/NewUser/paySign");
            _dictTips.Add("meituan", "/MTPlatform/bind_goods/2");
            _dictTips.Add("ele", "/ELEPlatform/bind_goods/2");
            _dictTips.Add("baidu", "/BDPlatform/bind_goods/2");
            _dictTips.Add("thirdpart_buy", "/COpenServer/buy/open_third_platform");
        }

        /// <summary>
        /// Backs BlackOpacityVisible, the dim overlay that ClosePopupTip collapses.
        /// </summary>
        private System.Windows.Visibility _blackOpacityVisible;

        private System.Windows.Visibility _InitOpacityVisible;

        /// <summary>
        /// 关闭提示窗口
        /// </summary>
        private void ClosePopupTip()
        {
            // The overlay, the local popup flag and the global SystemValue.IsShowTipPopup are
            // reset together so all three agree.
            BlackOpacityVisible = System.Windows.Visibility.Collapsed;
            IsShowPopup = false;
            SystemValue.IsShowTipPopup = false;
        }
        /// <summary>
        /// 加载web菜单
        /// </summary>
        private void LoadWebNav()
        {
            // Cleared first so reloading does not duplicate items; if Menus is null, the list
            // stays empty and the tips keep their old values.
            WebRibbonToolbarItemList.Clear();
            RespondURLMenuDTO respondURLMenuDTO = new RespondURLMenuDTO();
            respondURLMenuDTO = ExcuteExtenssion.Excute(respondURLMenuDTO, respondURLMenuDTO, UrlPathInfo.Instance.ScreenToolBarInit);
            if (respondURLMenuDTO.Menus == null) return;


            // Icon paths from the server are relative and are appended to this configured host and
            // port.
            string urlBasePath = string.Format("http://{0}:{1}", ConfigManager.Instance.Config.Server.Address, ConfigManager.Instance.Config.Server.Port);

            string strUrl = string.Empty;

            //调整菜单位置
            var index = respondURLMenuDTO.Menus.FindIndex(it => it.Menu == "会员管理");
            if (index >= 0 && index != 2)
            {
                var menu = respondURLMenuDTO.Menus[index];
                respondURLMenuDTO.Menus.RemoveAt(index);
                respondURLMenuDTO.Menus.Insert(2, menu);
            }
            respondURLMenuDTO.Menus.ForEach(

                X =>
                {
                    // Any menu whose name starts with 会员 copies its URL onto the local 会员 toolbar
                    // item built by BuildMenu.
                    if (X.Menu.StartsWith("会员"))
                    {
                        var model = RibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("会员"));
                        if (model != null)
                        {
                            model.Url = X.Url;
                            strUrl = X.Url;
                        }
                    }



                    //被调整为会议详情位置的菜单
                    var newBorder = false;
                    if (X.Menu == "营销活动" || X.Menu == "应用中心")
                    {
                        newBorder = true;
                    }

                    RibbonToolbarItemModel itemModelM = new RibbonToolbarItemModel()
                    {
                        Name = X.Menu.StartsWith("员工") ? SystemValue.IsSingleStore ? X.Menu : "员工管理" : X.Menu,
                        Command = new RelayCommand(() =>
                        {
                            if (_bolLinkGoTo)
                                return;
                            LoadSiteLink(X);
                        }),
                        Image = urlBasePath + X.IconUp,
                        SelectedImage = urlBasePath + X.IconDown,
                        Url = X.Url,
                        IsNewBorder = newBorder,
                    };
                    // Set for every menu, including hidden ones, so after the loop it holds the
                    // last menu's URL.
                    strUrl = X.Url;
                    // Sub shops hide 门店管理; every other menu is added for every shop type.
                    if (!SystemValue.ShopType.Equals("sub") || !X.Menu.Equals("门店管理"))
                    {
                        WebRibbonToolbarItemList.Add(itemModelM);
                    }
                });


            // An empty URL, or one of 20 characters or fewer, leaves the tip paths unchanged.
            if (string.IsNullOrEmpty(strUrl) || strUrl.Length <= 20)
                return;
            // Goes by index with ElementAt instead of foreach, because assigning through the
            // indexer inside a foreach would break the enumeration.
            for (int i = _dictTips.Count - 1; i >= 0; i--)
            {
                string strTmp = StringHelper.ReplaceUrlParamValue(strUrl, _dictTips.ElementAt(i).Value);
                _dictTips[_dictTips.ElementAt(i).Key] = strTmp;
            }
        }
        /// <summary>
        /// Marks the web item whose name equals the menu name as checked; a renamed 员工 item does
        /// not match. It then publishes ShowMemberUrl with the URL and the current NetStatus.
        /// </summary>
        public void LoadSiteLink(MenuDTO itemModel)
        {
            var model = WebRibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals(itemModel.Menu));
            if (model != null)
            {
                model.IsChecked = true;
            }
            WpfClientMessageEvent messageEvent = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg messageEventArg = new WpfClientMessageEventArg("ShowMemberUrl");
            messageEventArg.MessageData.Url = itemModel.Url;
            messageEventArg.MessageData.NetStates = NetStatus;
            messageEvent.Publish(messageEventArg);

        }

        private void RunXmppAndSocket()
        {
            // XMPP is started only if setting DeviceSid succeeded; otherwise the error is logged
            // and the timer never restarts XMPP.
            bool xmppOk = false;
            try
            {
                MiviDor.XMPP.XmppHandler.Instance.DeviceSid = ConfigManager.Instance.Config.GUID;
                xmppOk = true;
            }
            catch (Exception e)
            {
                SysLogsManager.Instance.AddLogs("Xmpp启动异常：" + e.Message);
            }

            _lastCheckNetTime = DateTime.Now;
           

            #region 注册网络socket监听
            if (xmppOk)
            {
                MiviDor.XMPP.XmppHandler.Instance.Start();
            }
                   

            // WorkerMan host chosen by a case-insensitive comparison of the configured domain
            // name.
            MiviDor.Client.WorkerManClient.Instance.IP = (BackStageService.SystemConfig.CurrentConfig.DomainName.ToLower() == "test.backoffice.example") ? "test.backoffice.example" : "workerman.pushhub.example";

            //连接本地Worker
            StartSocketConnect();

            

            //排号socket
            if (SystemValue.IsPayedUser && SystemValue.IsHallUser)
            {
                // The queue server starts only for users who are both paid and hall users.
                new MiviDor.Client.SmartTvServer(_eventAggregator).Start();
            }
            else
            {
                SysLogsManager.Instance.AddLogs("免费用户或快餐用户不开启排号服务");
            }

            //注册账单及套单等刷新消息
            Action action1 = () =>
            {
                if (!SystemValue.IsSnackUser)//快餐用户暂时不需要
                {
                    //刷新桌台
                    _eventAggregator.GetEvent<TimerRefreshSeatEvent>().Publish(0);
                }

                //网络状态
                if ((DateTime.Now - _lastCheckNetTime).TotalSeconds >= 70 || NetStatus == "离线")
                {
                    if (xmppOk)
                    {
                        MiviDor.XMPP.XmppHandler.Instance.Start();
                    }
                }

                //端口检查
                StartSocketConnect();
               
                //消息数量检查
                RefreshMsgNum();
                

            };

            // Each round waits 20 seconds, runs action1 on the pool and resubscribes only after it
            // finishes, so the period is 20 seconds plus run time. An exception ends the loop.
            Observable.Repeat(Observable.Defer(action1.ToAsync())   //相当于闭包，实现定时器效果
                .DelaySubscription(TimeSpan.FromSeconds(20))).Subscribe();

            Action action3 = () =>
            {
                MiviDor.Client.WorkerManClient.Instance.SentPingCmdToWorkerMan();
            };

            // Same pattern, pinging WorkerMan roughly every 10 seconds plus the time each ping
            // takes.
            Observable.Repeat(Observable.Defer(action3.ToAsync())   //相当于闭包，实现定时器效果
                .DelaySubscription(TimeSpan.FromSeconds(10))).Subscribe();

            #endregion

            //饿了么：加载配置，开放平台接单模式下轮询新订单
            serviceLocator.GetInstance<ElemeLib.Init.ElemeInit>().Init();
        }

        private void StartSocketConnect()
        {
            // The main host runs the local socket server and the mini-program client; any other
            // machine connects to it as a sub machine.
            if (SystemValue.IsMainHost)
            {
                MiviDor.Client.SocketServer.Instance.StartServer();

                //启动小程序socket服务
                MiviDor.Client.WXSocketClient.Instance.Connect(new MiniProgramCommand());

            }
            else
            {
                MiviDor.Client.SubMachineSocket.Instance.Connect();
            }

            //endWorker
            var isConnect = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
            // NetStatus reflects only the WorkerMan connection result, not the other sockets.
            NetStatus = isConnect ? "在线" : "离线";

            MiviDor.Client.SocketClient.Instance.Connect();
        }

        /// <summary>
        /// True when any order in the rollback list has COrder.IsSelected set; an empty list gives
        /// false.
        /// </summary>
        private bool CanAntiCheckout()
        {
            return
                RespondRollBackDTOViewModel.Orders.List.ToList().Any(
                    s => s.COrder.IsSelected);
        }
    }
}
