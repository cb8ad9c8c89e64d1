/*
 * A POS test panel in which each device button first checks that a serial port is chosen, creates
 * the device handle through the view model if needed, records the operation kind and sends one
 * device command. Results come back through two handle events that are wired when the handle is
 * created. Card or device numbers go into the text box. Transaction results are shown, and when a
 * print or consume succeeds they are also printed as a receipt. The port list and POS types load
 * only when the system is online, and a port change rebuilds the handle only after sign-in has
 * found the device.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Printer;
using WpfClient.Modules.SettingsModule.ViewModel.Pos;
using MiviDor.POS;

namespace WpfClient.Modules.SettingsModule.View.Pos
{
    /// <summary>
    /// PosSettingsUC.xaml 的交互逻辑
    /// </summary>
    [ViewExport(RegionName = "SettingsSubRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PosSettingsUC : UserControl
    {
        public PosSettingsUC()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // This is queued on the dispatcher so it runs after the load pass. When offline it
            // only shows a notice, skips loading ports and types, and never attaches the selection
            // handler.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
             {
                 if (!SystemValue.IsOnline)
                 {
                     Label1.Content = "系统离线时，无法使用POS";
                     return;
                 }

                 Label1.Content = string.Empty;
                 DataSource.GetLocalCOM();
                 DataSource.InitPosType();
                 // Removing before adding keeps a single subscription however many times Loaded
                 // fires.
                 CbxPos.SelectionChanged -= CbxPos_OnSelectionChanged;
                 CbxPos.SelectionChanged += CbxPos_OnSelectionChanged; //使用刷新窗体的时候，重复绑定事件不适用。
             }));
        }

        [Import]
        public PosSettingsViewModel DataSource
        {
            // Returns null if DataContext holds anything other than a PosSettingsViewModel.
            get { return DataContext as PosSettingsViewModel; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// 初始化POS对象
        /// </summary>
        void InitPosObject(bool isComChanged = false)
        {
            // The handle is built once and reused, and only a port change (isComChanged true)
            // forces a new one; the subscriptions below attach this control's handlers to whatever
            // handle GetPosInstance leaves in PosHandle.
            if (!isComChanged && DataSource.PosHandle != null)
                return;

            // With no port chosen nothing is created and PosHandle may stay null, which is why
            // every device button calls CheckPosPort first.
            if (CbxPos.SelectedItem == null || string.IsNullOrEmpty(CbxPos.SelectedItem.ToString()))
                return;
            DataSource.GetPosInstance(CbxPos.SelectedItem.ToString());
            DataSource.PosHandle.DeviceInfoHandler += posHandler_deviceNoResultHandler;
            DataSource.PosHandle.dealResultHandler += posHandler_dealResultHandler;
        }

        /// <summary>
        /// 处理交易结果
        /// </summary>
        void posHandler_dealResultHandler(bool result, string msg)
        {
            HttpBaseHelper.Instance.ShowMessage(msg);
            //交易成功打印小票
            if (result && _operType != PosOperType.Other)
            {
                var task = new TaskDTO { Content = msg.Replace("#name#", "持卡人"), PrintType = 1 };
                // The print service is disposed right after its single job is sent.
                using (var printerDerviceService = new PrintDriveService())
                {
                    printerDerviceService.PrintByDriver(task);
                }
            }
        }

        /// <summary>
        /// 读取卡内容后写入到文本框
        /// </summary>
        /// <param name="rfidNo">读取到的内容</param>
        void posHandler_deviceNoResultHandler(string rfidNo)
        {
            // BeginInvoke moves the text update onto the UI thread, so this works whichever thread
            // raises the event.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TxtContent.Text = rfidNo;
            }));
        }

        /// <summary>
        /// Each button sets this just before its device call, and the deal-result handler reads it;
        /// a result that arrives late is judged by the latest button pressed.
        /// </summary>
        PosOperType _operType;

        private void BtnSignIn_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.SignIn();
            // IsPosExist is taken from the device only here, and CbxPos_OnSelectionChanged acts
            // only after this has stored true.
            SystemValue.IsPosExist = DataSource.PosHandle.IsPosExist;
        }

        private void BtnTMS_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.Tms();
        }

        private void BtnAccount_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.account();
        }

        private void BtnPrint_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Print;
            DataSource.PosHandle.Print("000000");
        }

        private void BtnDevice_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            // The box is cleared first, so it stays empty until the device-number event fills it.
            TxtContent.Text = string.Empty;
            DataSource.PosHandle.GetDeviceNo();
        }

        private void BtnRfid_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            TxtContent.Text = string.Empty;
            DataSource.PosHandle.GetRfidNo();
        }

        private void BtnBalance_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.CheckBalance();
        }

        private void BtnConsume_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Consume;
            try
            {
                // The box text goes to the device; any exception is swallowed, so a failed call
                // shows no message here and no receipt prints unless a success result arrives.
                DataSource.PosHandle.PosConsume(TxtContent.Text);
            }
            catch (Exception)
            {
            }
        }

        private void BtnCancelDeal_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.CancelDeal(TxtContent.Text);
        }

        private void BtnRevokeRfid_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            InitPosObject();
            _operType = PosOperType.Other;
            DataSource.PosHandle.CancelGetRfidNo();
        }

        private void BtnEmvInit_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            // The EMV actions go through view-model methods and never build PosHandle, so they
            // need only a chosen port.
            DataSource.EmvInit();
        }
        private void BtnEmvSignIn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            DataSource.EmvSignIn();
        }
        private void BtnEmvConsume_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckPosPort()) return;
            DataSource.EmvPosConsume(TxtConsumeMoney.Text.Trim());
        }

        /// <summary>
        /// 检测POS端口设置
        /// </summary>
        /// <returns></returns>
        bool CheckPosPort()
        {
            // Null, and any item whose text is empty, both count as no port chosen.
            if (CbxPos.SelectedItem == null || string.IsNullOrEmpty(CbxPos.SelectedItem.ToString()))
            {
                HttpBaseHelper.Instance.ShowMessage("请先设置串口号");
                return false;
            }
            return true;
        }

        //POS串口改变的时候，需要重置POS串口。
        private void CbxPos_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Until sign-in has stored true, a port change leaves an existing handle on the old
            // port; after that, the handle is rebuilt for the new selection.
            if (SystemValue.IsPosExist.HasValue && SystemValue.IsPosExist.Value)
            {
                //当pos设备存在时，才进行界面上的赋值
                SystemValue.IsPosExist = true;
                InitPosObject(true);
            }
        }
    }
}
