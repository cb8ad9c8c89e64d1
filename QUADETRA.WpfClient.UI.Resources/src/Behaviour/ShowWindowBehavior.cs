/*
 * Opens and closes a window driven by the bound IsShow flag. True loads a window from WindowUri,
 * gives it DataContext when set, makes the main window's Part_GRID overlay visible and shows the
 * window modal or modeless. False passes the window's DialogResult to CloseCommand and closes the
 * window. When the window closes by itself, window_Closed hides the overlay and writes false back
 * to IsShow, and isOtherClose makes IsShowChanged ignore that write.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    public class ShowWindowBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), 
                typeof(ShowWindowBehavior),
                     new PropertyMetadata(false, IsShowChanged));

        public static readonly DependencyProperty WindowIntanceProperty = DependencyProperty.Register("WindowIntance",
            typeof (Func<Window>), typeof (ShowWindowBehavior), new PropertyMetadata(null));

        /// <summary>
        /// 是否显示模式窗口
        /// </summary>
        public static readonly DependencyProperty IsShowModelProperty =
            DependencyProperty.Register("IsShowModel", typeof(bool), typeof(ShowWindowBehavior), new PropertyMetadata(true));

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(ShowWindowBehavior), new PropertyMetadata(null));

        /// <summary>
        /// 窗口的数据上下文
        /// </summary>
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(ShowWindowBehavior), new PropertyMetadata(null));

        /// <summary>
        /// 窗体路径
        /// </summary>
        public static readonly DependencyProperty WindowUriProperty = DependencyProperty.Register(
            "WindowUri", typeof (Uri), typeof (ShowWindowBehavior), new PropertyMetadata(default(Uri)));

        /// <summary>
        /// window_Closed sets this just before writing false to IsShow, so the callback that write
        /// raises is skipped once and the flag is cleared.
        /// </summary>
        private bool isOtherClose = false;

        protected override void OnAttached()
        {
            base.OnAttached();
         
        }
        private static void IsShowChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var behavior = dependencyObject as ShowWindowBehavior;
            if (behavior == null || DesignerProperties.GetIsInDesignMode(behavior)) return;
            if (behavior.isOtherClose)
            {
                behavior.isOtherClose = false;
                return;
            }
            behavior.OnShowChanged((bool)e.NewValue);
        }

        private void OnShowChanged(bool isShow)
        {
            // A change made before attaching is dropped and is not replayed after OnAttached.
            if (this.AssociatedObject == null)
                return;
            if (isShow)
            {
                ShowVisibility(Visibility.Visible);
                ShowWindow();
            }
            else
            {
                CloseWindow();
                // Closing from here also runs window_Closed, which sets the flag, but its write of
                // false to IsShow is no change and raises no callback. If the flag were left set,
                // it would swallow the next true.
                isOtherClose = false;
            }
        }

        private void CloseWindow()
        {
            if (window == null)
            {
                return;
            }
            // The command runs before Close, while the window is still open. DialogResult is null
            // unless the window set it.
            if ((CloseCommand != null) && CloseCommand.CanExecute(window.DialogResult))
                CloseCommand.Execute(window.DialogResult);

            if (window.IsLoaded)
            {
                window.Close();
            }
        }

        public Func<Window> WindowIntance
        {
            get { return (Func<Window>)GetValue(WindowIntanceProperty); }
            set { SetValue(WindowIntanceProperty, value); }
        }
        private Window window;

        private void ShowWindow()
        {
            if (WindowUri != null)
            {
                 // A new window is loaded on every show. A root element that isn't a Window makes
                 // the cast throw.
                 window = (Window)Application.LoadComponent(this.WindowUri);
                if (window == null)
                {
                    return;
                }
                if (DataContext!=null)
                {
                    window.DataContext = this.DataContext;
                }
                
                // Each new window is subscribed, so every window opened here writes false back to
                // IsShow when it closes.
                window.Closed+=window_Closed;
                if (IsShowModel)
                {
                    // ShowDialog blocks until the dialog closes, so in the default modal mode
                    // window_Closed runs before this change callback returns.
                    window.ShowDialog();
                }
                else
                {
                    window.Show();
                }
            }
        }

      

        private void window_Closed(object sender, EventArgs e)
        {
            isOtherClose = true;
            ShowVisibility(Visibility.Collapsed);
            this.IsShow = false;
        }

        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set { SetValue(IsShowProperty, value); }
        }

        public bool IsShowModel
        {
            get { return (bool)GetValue(IsShowModelProperty); }
            set { SetValue(IsShowModelProperty, value); }
        }

        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }

        public Uri WindowUri
        {
            get { return (Uri)GetValue(WindowUriProperty); }
            set { SetValue(WindowUriProperty, value); }
        }

        private void ShowVisibility(Visibility visibility) {
            //mainwindow生成动态层
            try
            {
                // Any failure here, such as no main window, no template, or no element named
                // Part_GRID leaving p null, is caught and ignored, so the overlay is optional.
                var p = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow) as System.Windows.Controls.Grid;
                p.Visibility = visibility;
            }
            catch (Exception)
            {
               
            }
         
        }
    }
}
