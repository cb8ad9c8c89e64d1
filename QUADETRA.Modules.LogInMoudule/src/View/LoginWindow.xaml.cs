/*
 * Code-behind for the login screen, exported by MEF under "LoginWindow" as a non-shared part, with
 * its imported view model stored as the DataContext. On Loaded it focuses the password box and
 * fills in the version, IP and device texts. It then picks the branding: the Solbevio logo when
 * the domain matches, otherwise a product logo loaded from a file path in the config. It also sets
 * the main window title and the button style. The remaining handlers open the forgot-password page
 * and show or hide the on-screen keyboard.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using BackStageService = BackStageProcess.BackStageService;
using LorveZo.Tool.Config;
using LorveZo.Tool.SysInfoTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;
using System.Diagnostics;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View
{
    using Microsoft.Practices.Prism.Regions;
    using System.ComponentModel.Composition;

	/// <summary>
	/// 登录窗口
	/// </summary>
	[Export("LoginWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LoginWindow : UserControl
    {
        /// <summary>
        /// The setter is what MEF uses to inject the view model; the getter returns null when the
        /// DataContext is not a LogInViewModel.
        /// </summary>
        [Import]
        public LogInViewModel DataSource
        {
            get { return this.DataContext as LogInViewModel; }
            set { this.DataContext = value; }
        }

        public LoginWindow()
        {
            InitializeComponent();
            // Deferred to Loaded so the control is in the visual tree when keyboard focus moves to
            // the password box.
            Loaded += (sender, args) =>
            {
                 Keyboard.Focus(PwdUser);
                TxtVersion.Text = string.Format("版本号：{0}(内核{1})", SystemValue.AppVersion, SystemValue.PhpVersion);
                TxtIp.Text = "本机IP：" + SysInfo.GetIPAddressV4();
                TxtDeviceId.Text = "设备号：" + ConfigManager.Instance.Config.GUID;
                // Without a domain name the branding, title and button-style steps are skipped,
                // but the version, IP and device texts are already filled.
                if (String.IsNullOrEmpty(SystemValue.DomainName))
                {
                    HttpBaseHelper.Instance.ShowMessage("没有找到系统域名信息。", "提示");
                    return;
                }
                else
                {
                    // Either branch below overwrites this value.
                    SystemValue.IsSolbeVioMerchant = true;
                    // The domain is compared in lower case, so the entries in SolbevioDomains must
                    // also be lower case; engine group 18 counts as a match regardless of domain.
                    if (SystemValue.SolbevioDomains.Contains(SystemValue.DomainName.ToLower()) || SystemValue.EngineGroupId == 18)
                    {
                        SystemValue.IsSolbeVioMerchant = true;
                        SolbevioLogo.Visibility = Visibility.Visible;
                        // Hidden rather than Collapsed, so the regular logo keeps its layout
                        // space.
                        ImgLogo.Visibility = Visibility.Hidden;
                        TxtSystemName.Text = String.Empty;
                    }
                    else
                    {
                        SystemValue.IsSolbeVioMerchant = false;
                        SolbevioLogo.Visibility = Visibility.Hidden;
                        TxtSystemName.Text = String.Empty;
                        // The custom logo and product name are used only when the config exists
                        // and LogoPath points to an existing file; otherwise the default ImgLogo
                        // is shown.
                        if (BackStageService.SystemConfig.CurrentConfig != null && System.IO.File.Exists(BackStageService.SystemConfig.CurrentConfig.LogoPath))
                        {
                            TxtSystemName.Text = BackStageService.SystemConfig.CurrentConfig.ProductName;
                            // UriKind.Absolute requires LogoPath to be an absolute path; a
                            // relative path throws UriFormatException.
                            ImgLogo.Source =new BitmapImage(new Uri(BackStageService.SystemConfig.CurrentConfig.LogoPath, UriKind.Absolute));
                        }
                        else
                        {
                            ImgLogo.Visibility = Visibility.Visible;
                        }
                    }
                    // The title is set independently of the logo branch, whenever a product name
                    // is configured.
                    if (BackStageService.SystemConfig.CurrentConfig != null && !String.IsNullOrEmpty(BackStageService.SystemConfig.CurrentConfig.ProductName))
                    {
                        Application.Current.MainWindow.Title = BackStageService.SystemConfig.CurrentConfig.ProductName;
                    }
                    if (!SystemValue.IsMainHost)
                    {
                        // Hosts that are not the main host get the alternative button style from
                        // the application resources.
                        BtnLogin.SetValue(StyleProperty, Application.Current.Resources["ArtButtonStyle2"]);
                    }
                }
            };
        }


        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Any failure here, including a null config, is only logged and the user sees
                // nothing.
                Process.Start(@"http://" + BackStageService.SystemConfig.CurrentConfig.DomainName + "/Users/forgotPassword");
            }
            catch(Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex, "");
            }
        }

        private void ShowOsk()
        {
        }

        private void CbxEnableOsk_Checked(object sender, RoutedEventArgs e)
        {
            ShowOsk();
        }

        private void CbxEnableOsk_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking the box hides the keyboard directly.
            ScreenKeyboardManager.Hide();
        }

        private void UIElement_GotFocus(object sender, RoutedEventArgs e)
        {
            ShowOsk();
        }

        void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowOsk();
        }

        void LoginWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks whose sender lies inside the user box, the password box or the keyboard keep
            // the keyboard open; any other click hides it.
            var dependencyObject = sender as DependencyObject;
            if (dependencyObject == null)
            {
                return;
            }
            var boolUser = !TxtUser.IsAncestorOf(dependencyObject);//不是用户名的
            var boolPwd = !PwdUser.IsAncestorOf(dependencyObject);//不是密码的
            // ScreenKeyboardManager.ScreenKeyboard must be non-null here.
            var boolKeyBoard = !ScreenKeyboardManager.ScreenKeyboard.IsAncestorOf(dependencyObject);//不是虚拟键盘的

            if (boolUser && boolPwd && boolKeyBoard)
            {
                ScreenKeyboardManager.Hide();
            }
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            // This acts only while the keyboard is not visible; clicking again while it is shown
            // does nothing here.
            if (ScreenKeyboardManager.ScreenKeyboard.Visibility != Visibility.Visible)
            {
                // pa is the screen position of the checkbox's bottom-right corner, so the keyboard
                // opens 5 pixels below it.
                var pa = CbxEnableOsk.PointToScreen(new Point(CbxEnableOsk.ActualWidth,CbxEnableOsk.ActualHeight));
                // Centers the keyboard horizontally; for example, ActualWidth 1024 and keyboard
                // width 800 give a left of 112.
                var left = (ActualWidth - ScreenKeyboardManager.ScreenKeyboard.Width)/2;
                ScreenKeyboardManager.Show(left, pa.Y + 5); // 显示键盘                
                // Removing the handler before adding it keeps a single subscription however often
                // the keyboard is shown.
                MouseLeftButtonDown -= LoginWindow_MouseLeftButtonDown;
                MouseLeftButtonDown += LoginWindow_MouseLeftButtonDown;
            }
        }
    }
}
