/*
 * Shows a PDF from Resources under the process working directory in the view's PDF panel when the
 * control loads. It also re-initializes the imported CommonSettingsViewModel on every visibility
 * change. Because the part is NonShared, MEF builds a new view for each request and hands the view
 * model in through DataSource, which stores it as the DataContext.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LorveZo.Tool.Config;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.SettingsModule.ViewModel.Common;
using LorveZo.Tool.MefTool;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.SettingsModule.View.Common
{
    /// <summary>
    /// CommonSettingView.xaml 的交互逻辑
    /// </summary>
    [Export("CommonSettingView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CommonSettingView
    {
        /// <summary>
        /// public ctor
        /// </summary>
        public CommonSettingView()
        {
            this.InitializeComponent();

            // IsVisibleChanged fires on hiding as well as showing, so DataSource.Init runs on both
            // transitions.
            this.IsVisibleChanged += this.ControlIsVisibleChanged;
        }

        private void ControlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.DataSource.Init();
        }
        /// <summary>
        /// 导入数据源
        /// </summary>
        [Import]
        public CommonSettingsViewModel DataSource
        {
            set { this.DataContext = value; }
            // The as-cast yields null when DataContext holds anything other than a
            // CommonSettingsViewModel.
            get { return this.DataContext as CommonSettingsViewModel; }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var currentUrl = System.Environment.CurrentDirectory;
            currentUrl += "\\Resources\\升级说明.pdf";
            // When the file is missing, the user sees a message and the panel stays empty.
            if (!File.Exists(currentUrl))
            {
                HttpBaseHelper.Instance.ShowMessage("升级说明文档被移除", "提示");
                return;
            }
            try
            {
                this.moonPdfPanel.OpenFile(currentUrl);
                this.moonPdfPanel.ZoomIn();
            }
            catch (Exception exception)
            {
                // Failures while opening or zooming are only logged with their stack trace; the
                // user is not told.
                SystemValue.RecordAlertInfoLog(exception.StackTrace, exception.Message);
            }
        }
    }
}
