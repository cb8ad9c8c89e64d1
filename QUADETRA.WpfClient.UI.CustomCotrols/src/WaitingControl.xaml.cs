/*
 * An overlay shown while work is running. Setting IsShowWaiting to true calls Start, which bumps
 * startVersion, makes the overlay visible and disables ObjectParentUC if it is a UserControl, or
 * otherwise ObjectParentWindow if it is a Window. Setting it to false calls Stop, which re-enables
 * the same target at once and queues a collapse on the dispatcher. The collapse is skipped if
 * Start ran in between. Other properties push the message text and the minimize button's
 * visibility into named XAML elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// WaitingControl.xaml 的交互逻辑
    /// </summary>
    public partial class WaitingControl : UserControl
    {
        public Storyboard story;

        /// <summary>
        /// Incremented by each Start. Stop captures the value so its queued collapse can tell
        /// whether a newer Start happened.
        /// </summary>
        private int startVersion;

        //设置是否显示等待控件标识
        public static readonly DependencyProperty IsShowWaitingProperty =
            DependencyProperty.Register("IsShowWaiting", typeof(bool), typeof(WaitingControl),
                                        new PropertyMetadata(false, new PropertyChangedCallback(OnShowChanged)));

        public WaitingControl()
        {
            InitializeComponent();
        }

        public void Stop()
        {
            var version = startVersion;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // For example, Stop captures 3. If Start runs before the queued action does, the
                // version becomes 4, the values no longer match, and the overlay stays visible.
                if (version == startVersion)
                    Visibility = System.Windows.Visibility.Collapsed;
            }));
            // ObjectParentUC takes precedence; the window is only touched when ObjectParentUC is
            // not a UserControl. Start uses the same order, so the same target is disabled and
            // re-enabled.
            var objectUC = ObjectParentUC as UserControl;
            if (objectUC != null)
            {
                objectUC.IsEnabled = true;
            }
            else
            {
                var objectWidow = ObjectParentWindow as Window;
                if (objectWidow != null)
                    objectWidow.IsEnabled = true;
            }

        }

        public void Start()
        {
            startVersion++;
            // Visibility is set right away, not queued, so a pending collapse from an earlier Stop
            // is cancelled by the version check instead.
            this.Visibility = System.Windows.Visibility.Visible;

            var objectUC = ObjectParentUC as UserControl;
            if (objectUC != null)
            {
                objectUC.IsEnabled = false;
            }
            else
            {
                var objectWidow = ObjectParentWindow as Window;
                if (objectWidow != null)
                {
                    objectWidow.IsEnabled = false;
                }
            }

        }

        public bool IsShowWaiting
        {
            get
            {
                return (bool)GetValue(IsShowWaitingProperty);
            }
            set
            {
                SetValue(IsShowWaitingProperty, value);
            }
        }

        /// <summary>
        /// Runs only when the value actually changes. Because the default is false, setting false
        /// on a control that was never shown does not call Stop.
        /// </summary>
        private static void OnShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var waitAnimaControl = d as WaitingControl;
            if (waitAnimaControl != null)
            { }
            else
                return;
            if ((bool)(e.NewValue))
            {
                waitAnimaControl.Start();
            }
            else
            {
                waitAnimaControl.Stop();
            }
        }

        /// <summary>
        /// 控件宿主的窗体
        /// </summary>
        public System.Object ObjectParentUC
        {
            get { return GetValue(ObjectParentUCProperty); }
            set { SetValue(ObjectParentUCProperty, value); }
        }


        public static readonly DependencyProperty ObjectParentUCProperty =
            DependencyProperty.Register("ObjectParentUC", typeof(object), typeof(WaitingControl),
                                        new PropertyMetadata(null));


        /// <summary>
        /// 控件宿主的窗体
        /// </summary>

        public System.Object ObjectParentWindow
        {
            get { return GetValue(ObjectParentWindowProperty); }
            set { SetValue(ObjectParentWindowProperty, value); }
        }

        public static readonly DependencyProperty ObjectParentWindowProperty =
            DependencyProperty.Register("ObjectParentWindow", typeof(object), typeof(WaitingControl),
                                        new PropertyMetadata(null));




        /// <summary>
        /// 等待信息
        /// </summary>
        public string WaitingMsg
        {
            get
            {
                return (string)GetValue(WaitingMsgProperty);
            }
            set
            {
                SetValue(WaitingMsgProperty, value);
            }
        }


        private static void OnMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var waitControl = d as WaitingControl;
            string msg = e.NewValue as string;
            // msg is the named TextBlock from the XAML. The callback only runs on change, so until
            // WaitingMsg is set the XAML's own text is shown.
            waitControl.msg.Text = msg;
        }

        public static readonly DependencyProperty WaitingMsgProperty =
            DependencyProperty.Register("WaitingMsg", typeof(string), typeof(WaitingControl),
                                        new PropertyMetadata("", new PropertyChangedCallback(OnMessageChanged)));



        /// <summary>
        /// 是否显示最小化窗体按钮
        /// </summary>
        public Visibility IsShowMinButton
        {
            get
            {
                return (Visibility)GetValue(IsShowMinButtonProperty);
            }
            set
            {
                SetValue(IsShowMinButtonProperty, value);
            }
        }


        private static void OnMinButtonShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var waitControl = d as WaitingControl;
             
            var msg =(Visibility) e.NewValue;

            // ButtonMin's XAML visibility applies until this property first changes from its
            // Collapsed default.
            waitControl.ButtonMin.Visibility = msg;
        }

        public static readonly DependencyProperty IsShowMinButtonProperty =
            DependencyProperty.Register("IsShowMinButton", typeof(Visibility), typeof(WaitingControl),
                                        new PropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnMinButtonShowChanged)));









 
        /// <summary>
        /// 是否显示Loading窗体
        /// </summary>
        public Visibility IsShowLoading
        {
            get
            {
                return (Visibility)GetValue(IsShowLoadingProperty);
            }
            set
            {
                SetValue(IsShowLoadingProperty, value);
            }
        }




        /// <summary>
        /// There is no change callback, so nothing in this class reacts to IsShowLoading.
        /// </summary>
        public static readonly DependencyProperty IsShowLoadingProperty =
            DependencyProperty.Register("IsShowLoading", typeof(Visibility), typeof(WaitingControl),
                                        new PropertyMetadata(Visibility.Visible));






        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Minimizes the application's MainWindow, not ObjectParentWindow, through a call
            // queued on the application dispatcher at Normal priority.
            System.Windows.Application.Current.Dispatcher
                .BeginInvoke(DispatcherPriority.Normal,
                             new Action(() => System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized));
            
        }
    }
}
