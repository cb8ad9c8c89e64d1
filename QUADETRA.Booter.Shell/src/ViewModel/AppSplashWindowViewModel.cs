/*
 * Drives a splash screen while a background loading process runs, then hands over to the login
 * view. The constructor optionally loads a shuffled set of local advert images, starts the loader
 * on a background thread and adds firewall rules in parallel. Loader progress arrives through
 * Instance_LoadStateEvent, which copies each message to Message. On success it moves to
 * ShowLoginWindow on the UI dispatcher, and on error the process exits. ShowLoginWindow wires up
 * the restart, logout, exit and unobserved task exception handlers, so those handlers exist only
 * after a successful load.
 */
using BackStageProcess.BackStageService;
using BackStageProcess.BackStageService.BackStageProcessBase;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using System.Threading;
using drawingBitmap = System.Drawing.Bitmap;
using drawingBitmapData = System.Drawing.Imaging.BitmapData;
using drawingGraphics = System.Drawing.Image;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using drawImage = System.Drawing.Image;
using System.Drawing.Imaging;
using System.Windows.Resources;
using System.Windows.Controls;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AppSplashWindowViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        [ImportingConstructor]
        public AppSplashWindowViewModel(IEventAggregator eventAggregator)
        {
            // Assigned before the loader starts, because a successful load reaches
            // ShowLoginWindow, which uses the aggregator.
            _eventAggregator = eventAggregator;
            //如果是主机才展示轮播图
            if (SystemValue.IsMainHost)
            {
                // Runs synchronously in the constructor; when no images are found it turns
                // _isMainHost off, so the carousel flag is cleared even on a main host.
                LoadAdPics();
            }
            //显示后台加载进程
            System.Reactive.Linq.Observable.ToAsync(LoadProcess)();
            //加载防火墙策略
            System.Reactive.Linq.Observable.Start(() => { SysFirewallManager.AddFirewall(); });
        }

        #region 服务相关

        private void LoadProcess()
        {
            // Subscribing before BeginLoadProcess lets messages raised as soon as loading begins
            // reach the handler.
            BackStageLoadManager.Instance.ShowMsgEvent += Instance_LoadStateEvent;
            BackStageLoadManager.Instance.BeginLoadProcess();
        }

        /// <summary>
        /// Called for each loader state change, possibly off the UI thread; every call updates
        /// Message, but only the Success and Error states end the splash phase, while other states
        /// just show their text.
        /// </summary>
        private void Instance_LoadStateEvent(object sender, LoadStateEventArgs e)
        {
            Message = e.OutputMsg;
            if (e.RuningState == BackStageProcessRuningState.Success)
            {
                SysLogsManager.Instance.AddLogs("运行成功...");
                ShowLoginWindow();
            }
            else if (e.RuningState == BackStageProcessRuningState.Error)
            {
                SysLogsManager.Instance.AddLogs("系统出现错误：" + Message);
                // Blocks the raising thread for five seconds with the error text left in Message,
                // then ends the process with exit code 0.
                Thread.Sleep(5000);
                Environment.Exit(0);
            }
        }

        #endregion

        #region 属性相关
        private bool _isCloseWindow;
        /// <summary>
        /// 是否关闭窗口
        /// </summary>
        public bool IsCloseWindow
        {
            get { return _isCloseWindow; }
            set
            {
                if (_isCloseWindow == value) return;
                _isCloseWindow = value;
                RaisePropertyChangedEvent("IsCloseWindow");
            }
        }

        /// <summary>
        /// Initialised from SystemValue.IsMainHost before the constructor body runs; LoadAdPics
        /// writes this field directly, so its change raises no property notification.
        /// </summary>
        private bool _isMainHost = SystemValue.IsMainHost;
        /// <summary>
        /// 是否显示轮播图（只有主机模式才显示）
        /// </summary>
        public bool IsMainHost
        {
            get { return _isMainHost; }
            set
            {
                if (_isMainHost == value) return;
                _isMainHost = value;
                RaisePropertyChangedEvent("IsMainHost");
            }
        }

        private List<ImageSource> _SourceList;
        /// <summary>
        /// 轮播图图片
        /// </summary>
        public List<ImageSource> SourceList
        {
            get { return _SourceList; }
            set
            {
                // Unlike the other setters, this raises a change every time, even when the same
                // list is assigned again.
                _SourceList = value;
                RaisePropertyChangedEvent("SourceList");
            }
        }



        #endregion

        #region 委托事件

        /// <summary>
        /// 显示登陆窗口
        /// </summary>
        private void ShowLoginWindow()
        {
            // Marshals to the UI thread at Send priority, since the load event may arrive on a
            // background thread and the handlers below touch Application state.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
            {
                Application.Current.Exit += Current_Exit;
                TaskScheduler.UnobservedTaskException += (sender, args) =>
                {
                    foreach (var err in args.Exception.InnerExceptions)
                    {
                        SysLogsManager.Instance.AddLogs(err.Message);
                    }
                    // Each inner exception is logged, then the exception is marked observed so the
                    // runtime treats it as handled instead of escalating it.
                    args.SetObserved();
                };
                IsCloseWindow = true;
                SystemValue.IsRestartApp = false;
                //订阅程序重启的消息
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("RestartApplication", RestartApp, true);
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ClientLogoutEvent", (A) =>
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
                    {
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowLoginView"));
                        ServiceOperation.Instance.ClearProcess();
                        // Shutdown happens only after the user confirms the logout message;
                        // Shutdown raises Application.Exit, which runs Current_Exit hooked above.
                        if (new MessageBoxService().Show(A.MessageData.ToString(), "提示", MessageBoxButton.OK) == MessageBoxResult.OK)
                        {

                            Application.Current.Shutdown();
                        }
                    }));
                }, true);
                //释放轮播图片
                if (SourceList != null)
                {
                    SourceList.Clear();
                }

                // Published last, after the restart and logout subscriptions are in place and the
                // carousel list has been emptied.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowLoginView"));
            }));

        }

        private void RestartApp(object obj)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
            {
                // Set before publishing, so subscribers handling ShowLoginView can tell a restart
                // from the first login, for which ShowLoginWindow set it to false.
                SystemValue.IsRestartApp = true;
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowLoginView"));
            }));
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Teardown runs in a fixed order: configuration is saved, background processes are
            // cleared, the shutdown is logged before the log is closed, container disposables are
            // released, other processes are killed and finally this process is killed. An
            // exception at any step skips every later step, including the final kill.
            try//关闭服务
            {
                //写入配置文件
                ConfigManager.Instance.SaveConfig();
                //关闭服务
                ServiceOperation.Instance.ClearProcess();
                SysLogsManager.Instance.AddLogs("关闭后台服务进程...");
                //关闭日志
                SysLogsManager.Instance.Close();
                //释放Container里面实现了IDisposable的类
                var gp = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetAllInstances<IDisposable>();
                foreach (var i in gp)
                {
                    i.Dispose();
                }
                //杀死其他进程
                StartProgram.KillOtherProcess();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError("关闭系统报错：" + ex.Message + "\r\n" + ex.StackTrace, "");
            }

        }
        #endregion

        #region 
        /// <summary>
        /// 加载轮播图
        /// </summary>
        private void LoadAdPics()
        {
            try
            {
                string AdPicPath = string.Format("{0}\\AdPics", Directory.GetCurrentDirectory());
                if (Directory.Exists(AdPicPath))
                {
                    DirectoryInfo folder = new DirectoryInfo(AdPicPath);
                    if (folder != null)
                    {
                        List<ImageSource> filelist = new List<ImageSource>();
                        foreach (var item in folder.GetFiles())
                        {
                            // The match is case-sensitive, so a file named A.JPG is skipped.
                            if (item.Name.EndsWith(".jpg") || item.Name.EndsWith(".png"))
                            {
                                try
                                {
                                    filelist.Add(SetSource(item.FullName));
                                }
                                catch (Exception e)
                                {
                                    //图片文件版本不一样，会导致读文件失败，删除文件即可修复
                                    File.Delete(item.FullName);
                                }
                            }
                        }
                        // Sorting by a fresh Guid per image shuffles the carousel order on each
                        // start.
                        SourceList = filelist.OrderBy(p => Guid.NewGuid()).ToList();
                    }
                    //如果找不到则不模式显示图片
                    if (SourceList == null || !SourceList.Any())
                    {
                        _isMainHost = false;
                    }
                }
                else
                {
                    _isMainHost = false;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "LoadAdPics");
            }
        }

        private ImageSource SetSource(string fileName)
        {
            // Image.FromFile keeps the file open until it is disposed. The image is copied to a
            // bitmap, turned into a GDI handle, then into a frozen WPF source wrapped in a
            // WriteableBitmap, after which both GDI+ objects are disposed.
            drawingGraphics d = drawingGraphics.FromFile(fileName);
            drawingBitmap bmp1 = new drawingBitmap(d);
            IntPtr hBmp = bmp1.GetHbitmap();
            BitmapSource imgSource = Imaging.CreateBitmapSourceFromHBitmap(hBmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            imgSource.Freeze();
            WriteableBitmap bitmapsource = new WriteableBitmap(imgSource);
            d.Dispose();
            bmp1.Dispose();
            return bitmapsource;
        }
        #endregion
    }
}
