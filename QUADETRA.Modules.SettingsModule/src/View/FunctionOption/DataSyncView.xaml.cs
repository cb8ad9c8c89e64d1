/*
 * Shows how much local data is still waiting to sync and lets the user run sync commands. On load,
 * and then every three seconds from a DispatcherTimer, a two-statement MySQL query fills the count
 * texts and appends one log line per queued task. Each sync button stops the timer, disables the
 * four action buttons and shows the progress bar. It then runs a PHP console command on a
 * background thread through Observable.Start. HandleCmdResutl, or the catch block of RunCommand on
 * failure, goes back through the dispatcher to show the output, re-enable the buttons and restart
 * the timer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.FunctionOption;
using System.Windows.Threading;
using System.Reactive.Linq;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.ViewTool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using CommonMethod = LorveZo.Tool.Common;

namespace WpfClient.Modules.SettingsModule.View.FunctionOption
{
    /// <summary>
    /// DataSyncView.xaml 的交互逻辑
    /// </summary>
    [Export("DataSyncView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DataSyncView : UserControl
    {
        /// <summary>
        /// Drives the periodic refresh. It is stopped while a command runs so that a tick cannot
        /// overwrite the command's log, and it is also stopped when the control unloads.
        /// </summary>
        private readonly DispatcherTimer _timer;
        /// <summary>
        /// Resolved from the service locator in the constructor; it is used only to publish the
        /// restart request after the login users are cleared.
        /// </summary>
        private readonly Microsoft.Practices.Prism.Events.IEventAggregator _eventAggregator;
        /// <summary>
        /// Set by MEF composition. The getter reads DataContext back with "as", so it yields null
        /// whenever DataContext holds another type.
        /// </summary>
        [Import]
        public DataSyncViewModel DataSource
        {
            get { return DataContext as DataSyncViewModel; }
            set { DataContext = value; }
        }

        public DataSyncView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
            // The lambda reads _timer only when Unloaded fires, and by then the constructor has
            // already assigned it.
            this.Unloaded += (sender, args) => { _timer.Stop(); };
            _timer = new DispatcherTimer();
            _timer.Tick += timer_Tick;
            // The first tick arrives three seconds after Start is called in OnLoaded, and further
            // ticks follow every three seconds.
            _timer.Interval = TimeSpan.FromSeconds(3);
            _eventAggregator = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Microsoft.Practices.Prism.Events.IEventAggregator>();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Queued on the dispatcher, so this block runs after the current Loaded handling has
            // returned.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                GridProgressBar.Visibility = Visibility.Collapsed;
                SetButtonStatus(true);

                // On a non-main host the buttons, log and tip are hidden, but the counts are still
                // queried and the timer still starts. Query errors then stay silent, because
                // GetSyncDataCount shows them only on the main host.
                if (!SystemValue.IsMainHost)
                {
                    GridBtn.Visibility = Visibility.Collapsed;
                    TxtLog.Visibility = Visibility.Collapsed;
                    TxtTip.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // The first fill after load appends task lines with no header; each tick later
                    // writes the header first.
                    TxtLog.Text = string.Empty;
                }
                //快餐模式不要桌位相关操作，所以不用更新桌位按钮
                if (SystemValue.IsSnackUser)
                {
                    BtnSyncSeats.Visibility = Visibility.Collapsed;
                }
                GetSyncDataCount();
                _timer.Start();
            }));
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The log is reset to a header line before GetSyncDataCount appends the current task
            // list, so each tick shows a fresh list instead of growing the old one.
            TxtLog.Text = "正在同步的任务：" + Environment.NewLine;
            GetSyncDataCount();
        }

        private void BtnSyncAll_Click(object sender, RoutedEventArgs e)
        {
            GridProgressBar.Visibility = Visibility.Visible;
            TxtLog.Text = "同步所有状态中..." + Environment.NewLine;
            _timer.Stop();
            SetButtonStatus(false);
            // Observable.Start runs RunCommand on a background scheduler, so the Subscribe
            // callback also runs off the UI thread. That is why HandleCmdResutl goes through the
            // dispatcher.
            Observable.Start
                (() => RunCommand("runworker"))
                .Subscribe
                (t =>
                {
                    HandleCmdResutl(t, "同步状态完成");
                });
        }

        /// <summary>
        /// 获取需要同步的数据
        /// </summary>
        private void GetSyncDataCount()
        {
            try
            {
                // The two statements return two result tables. Table 0 holds one row with the
                // count of orders whose server_id is 0, and table 1 holds one row per queued task.
                var sql = @"
SELECT COUNT(1) AS dataCount FROM c_order WHERE server_id=0;
SELECT jobtype,failed FROM queued_tasks;";
                var dataSet = CommonMethod.MySqlHelper.ExecuteDataSet(sql);
                // The block runs only when exactly two tables come back; otherwise the texts and
                // log keep their earlier contents.
                if (dataSet.Tables.Count > 0 && dataSet.Tables.Count == 2)
                {
                    // The task count is the row count of table 1, not the result of a COUNT query.
                    TxtDataCount.Text = string.Format("客户端状态：待同步任务{0}条", dataSet.Tables[1].Rows.Count);
                    TxtOrderCount.Text = string.Format("，待同步订单{0}条", dataSet.Tables[0].Rows[0][0]);
                    for (int i = 0; i < dataSet.Tables[1].Rows.Count; i++)
                    {
                        // Each task becomes a numbered line, with a star when its failed column is
                        // above zero. For rows (A, 0) and (B, 2), the log gains "1.  A  " and "2.
                        // B  *".
                        TxtLog.Text += string.Format("{0}.  {1}  {2}{3}", i + 1, dataSet.Tables[1].Rows[i]["jobtype"], (Convert.ToInt32(dataSet.Tables[1].Rows[i]["failed"]) > 0 ? "*" : ""), Environment.NewLine);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown only on the main host; on other hosts they are swallowed and
                // the texts keep their last values.
                if (SystemValue.IsMainHost)
                {
                    HttpBaseHelper.Instance.ShowMessage("获取数据失败：" + ex.Message,"");
                }
            }
        }

        /// <summary>
        /// The four action buttons always change together; BtnSyncSeats is toggled even when it is
        /// collapsed for snack users.
        /// </summary>
        private void SetButtonStatus(bool isEnable)
        {
            BtnSyncAll.IsEnabled = isEnable;
            BtnSyncSeats.IsEnabled = isEnable;
            BtnSyncGoods.IsEnabled = isEnable;
            BtnDelUser.IsEnabled = isEnable;
        }


        private void BtnSyncSeats_Click(object sender, RoutedEventArgs e)
        {
            GridProgressBar.Visibility = Visibility.Visible;
            TxtLog.Text = "更新桌位数据中...\r\n";
            _timer.Stop();
            SetButtonStatus(false);

            Observable.Start
                (() =>
                {
                    return RunCommand("DownloadSeat");
                })
                .Subscribe
                (t =>
                {
                    HandleCmdResutl(t, "更新桌位数据完成");
                });
        }

        private void BtnSyncGoods_Click(object sender, RoutedEventArgs e)
        {
            GridProgressBar.Visibility = Visibility.Visible;
            TxtLog.Text = "更新菜品数据中...\r\n";
            _timer.Stop();
            SetButtonStatus(false);
            //设置本地图片为默认值
            var sql = "update c_goods_pic_urls set active=0;";
            CommonMethod.MySqlHelper.ExecuteNonQuery(sql);
            Observable.Start
                (() => RunCommand("DownloadAllGoods"))
                .Subscribe
                (t =>
                {
                    HandleCmdResutl(t, "更新菜品数据完成");
                });

        }

        private void BtnDelUser_Click(object sender, RoutedEventArgs e)
        {
            // Invoke runs the confirmation synchronously. Answering No leaves the data and the
            // application unchanged.
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                var msg = "清除登录用户后，需要重新登录，确定吗？";
                if (new MessageBoxService().Show(msg, "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {

                    //清除登录用户
                    var sql = "TRUNCATE TABLE user;";
                    // The user table is emptied before the restart event is published, so the
                    // restarted application finds no stored login.
                    CommonMethod.MySqlHelper.ExecuteNonQuery(sql);
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("RestartApplication"));
                }
            }));
        }

        /// <summary>
        /// 清空桌位
        /// </summary>
        private void ClearSeats()
        {
            // Removes every row from c_seat.
            string sql = "TRUNCATE TABLE c_seat;";
            CommonMethod.MySqlHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 桌位设为可用
        /// </summary>
        private void SetSeatActive()
        {
            // Writes active=0 to every row of c_seat.
            string sql = "update c_seat set active=0;";
            CommonMethod.MySqlHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 调用online 的命令行
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        string RunCommand(string cmd)
        {
            try
            {
                // Every process named php is ended before the new run starts, so a PHP run still
                // going from an earlier command is stopped first.
                LorveZo.Tool.Common.SysUpgrade.KillAppProcess("php");
                // The paths are built from Environment.CurrentDirectory, so they depend on the
                // process working directory. For cmd "DownloadSeat", the line ends with cake.php"
                // queue.queue DownloadSeat.
                var command = string.Format("\"{0}\\MiroVelServiceTemp\\websever\\php\\php.exe\" \"{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\Console\\cake.php\" queue.queue {1}",Environment.CurrentDirectory, cmd);
                var result = LorveZo.Tool.Common.StartProgram.ExcuteCmd(command);
                // A null output from ExcuteCmd becomes an empty string, which keeps null reserved
                // for the failure path below.
                return result ?? string.Empty;
            }
            catch (Exception)
            {
                // On failure the UI is restored here and null is returned. The subscriber then
                // also calls HandleCmdResutl, which leaves the log untouched for a null result.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    GridProgressBar.Visibility = Visibility.Collapsed;
                    TxtLog.Text += "\r\n 更新失败！";
                    TxtLog.ScrollToEnd();
                    SetButtonStatus(true);
                    _timer.Start();
                }));
                return null;
            }
        }

        private void HandleCmdResutl(string result, string msg)
        {
            // A null result comes only from the catch block in RunCommand, which has already
            // restored the progress bar, buttons and timer, so that work is not repeated here.
            if (result == null)
            {
                return;
            }
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action) (() =>
            {
                GridProgressBar.Visibility = Visibility.Collapsed;
                // The command output replaces the whole log, including the start message written
                // by the click handler. The completion message is then appended after the output.
                TxtLog.Text = result;
                TxtLog.Text += Environment.NewLine + msg;
                TxtLog.ScrollToEnd();
                SetButtonStatus(true);
                _timer.Start();
            }));
        }
    }
}
