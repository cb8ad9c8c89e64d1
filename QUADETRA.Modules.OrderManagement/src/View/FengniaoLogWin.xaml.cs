/*
 * Shows the log entries for one order. On load, a worker thread waits 500 ms and then queues
 * GetLogs on the UI thread. GetLogs fetches the entries for LocalOrderId and shows them as text
 * together with their count. The refresh button runs the same fetch again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using System.ComponentModel.Composition;

using System.Threading;
using System.Text;
using LorveZo.DataTransportObject;
using LorveZo.SqlServiceHelper.Services;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// FengniaoLogWin.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FengniaoLogWin : Window
    {
        #region Property
        /// <summary>
        /// Write-only; each assignment replaces the whole text box content rather than appending to
        /// it.
        /// </summary>
        public string LogInfo
        {
            set { tbxLog.Text = value; }
        }
        #endregion
        #region Field
        /// <summary>
        /// Order whose logs are fetched; it defaults to 0, so the caller must set it before the
        /// load-time fetch runs.
        /// </summary>
        public int LocalOrderId = 0;
        #endregion

        public FengniaoLogWin()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnRefreshLog_Click(object sender, RoutedEventArgs e)
        {
            GetLogs();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Thread thGetLogs = new Thread(DelayGetLogs);
            thGetLogs.Start();
        }

        private void DelayGetLogs()
        {
            Thread.Sleep(500);
            // BeginInvoke is needed because GetLogs updates controls, which may only be touched on
            // the dispatcher thread and not on this worker thread.
            this.Dispatcher.BeginInvoke(new Action(() => { GetLogs(); }));
        }
        private void GetLogs()
        {
            List<FengNiaoPushMsg> dllst
                = FengNiaoService.GetDistributeLogs(LocalOrderId);

            StringBuilder sbMsgs = new StringBuilder();
            // Each entry becomes one line: its NewCreated value, a space, then its Content.
            dllst.ForEach(it => 
                sbMsgs.AppendFormat("{0} {1}\n",it.NewCreated,it.Content));

            LogInfo = sbMsgs.ToString();
            tblkRecordCount.Text = dllst.Count.ToString();
        }
    }
}
