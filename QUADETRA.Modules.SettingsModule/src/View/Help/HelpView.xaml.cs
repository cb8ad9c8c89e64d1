/*
 * Shows the user manual as a PDF inside a MoonPdf panel. On load it picks one of two manual files
 * according to snack mode, opens the file and zooms in once. The zoom, page-step and go-to buttons
 * all check a flag that is set only after the file opens. While that flag is false, they show a
 * message instead of touching the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.Help;
using MoonPdfLib;
using LorveZo.WpfClient.Transport.ClientService;
using System.IO;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.SettingsModule.View.Help
{
    /// <summary>
    /// HelpView.xaml 的交互逻辑
    /// </summary>
    [Export("HelpView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HelpView : UserControl
    {
        [Import]
        public HelpViewModel DataSource
        {
            get { return DataContext as HelpViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// 是否已经加载文件
        /// </summary>
        private bool _bolOpenFile = false;

        public HelpView()
        {
            InitializeComponent();
            Loaded += HelpView_Loaded;
        }

        void HelpView_Loaded(object sender, RoutedEventArgs e)
        {
            string path = Environment.CurrentDirectory;
            // Snack-mode users get the snack-mode manual and every other user gets the seat-mode
            // manual. Both files are looked up under Resources in the working directory.
            if (SystemValue.IsSnackUser)
            {
                path += "\\Resources\\收银端-快餐模式手册10.28.pdf";
            }
            else
            {
                path += "\\Resources\\收银端-桌位模式手册10.28.pdf";
            }
            // A missing file shows a message and returns early, which leaves _bolOpenFile false,
            // so every button then answers with its own message.
            if (!File.Exists(path))
            {
                HttpBaseHelper.Instance.ShowMessage("帮助文档被移除", "提示");
                return;
            }
            try
            {
                this.moonPdfPanel.OpenFile(path);
                _bolOpenFile = true;
                // One zoom step is applied right after opening, so the document starts one step
                // above the panel's default. Each later Loaded event opens the file again and
                // zooms in again.
                this.moonPdfPanel.ZoomIn();
            }
            catch (Exception ex)
            {
                // Errors are only logged. If OpenFile itself throws, the flag stays false.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }

        private void Button_Click_Big(object sender, RoutedEventArgs e)
        {
            if (!_bolOpenFile)
            {
                HttpBaseHelper.Instance.ShowMessage("文件未打开", "提示");
                return;
            }
            this.moonPdfPanel.ZoomIn();
        }

        private void Button_Click_Small(object sender, RoutedEventArgs e)
        {
            if (!_bolOpenFile)
            {
                HttpBaseHelper.Instance.ShowMessage("文件未打开", "提示");
                return;
            }
            this.moonPdfPanel.ZoomOut();
        }

        private void Button_Click_Pre(object sender, RoutedEventArgs e)
        {
            if (!_bolOpenFile)
            {
                HttpBaseHelper.Instance.ShowMessage("文件未打开", "提示");
                return;
            }
            this.moonPdfPanel.GotoPreviousPage();
        }

        private void Button_Click_Next(object sender, RoutedEventArgs e)
        {
            if (!_bolOpenFile)
            {
                HttpBaseHelper.Instance.ShowMessage("文件未打开", "提示");
                return;
            }
            this.moonPdfPanel.GotoNextPage();
        }

        private void Button_Click_GoTo(object sender, RoutedEventArgs e)
        {
            if (!_bolOpenFile)
            {
                HttpBaseHelper.Instance.ShowMessage("文件未打开", "提示");
                return;
            }
            int page;
            // int.TryParse accepts a leading sign, so inputs such as 0 or -2 parse and reach
            // GotoPage; only text that is not an integer gets the message.
            if (!int.TryParse(this.txtPage.Text, out page))
            {
                HttpBaseHelper.Instance.ShowMessage("跳转页数只能为大于的整数", "提示");
                return;
            }
            // The typed number is handed to the panel as is, so typing 3
            // requests page 3.
            this.moonPdfPanel.GotoPage(page);
        }
    }
}
