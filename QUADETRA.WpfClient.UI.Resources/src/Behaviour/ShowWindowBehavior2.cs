/*
 * Opens and closes a separate window in step with the IsShow property. When IsShow becomes true,
 * the window is loaded from the WindowUri resource, owned by the main window and given the
 * behavior's DataContext. The main window's Part_GRID overlay is then shown, and the window opens
 * modally or modelessly. When IsShow becomes false, CloseCommand runs with the window's
 * DialogResult, the window closes and the overlay collapses. The window's Closed event sets IsShow
 * back to false, and changing WindowUri repeats the show or close step for the current IsShow.
 */
namespace WpfClient.UI.Resources.Behaviour
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    /// <summary>
    ///     显示窗体行为2
    /// </summary>
    public class ShowWindowBehavior2 : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Defaults to false; every change goes through IsShowChanged.
        /// </summary>
        public static readonly DependencyProperty IsShowProperty = DependencyProperty.Register("IsShow", typeof(bool), typeof(ShowWindowBehavior2), new PropertyMetadata(false, IsShowChanged));
        /// <summary>
        /// True by default, so windows open through ShowDialog unless this is set to false.
        /// </summary>
        public static readonly DependencyProperty IsShowModelProperty = DependencyProperty.Register("IsShowModel", typeof(bool), typeof(ShowWindowBehavior2), new PropertyMetadata(true));
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(ShowWindowBehavior2), new PropertyMetadata(default(ICommand)));
        /// <summary>
        /// A Behavior is not a FrameworkElement and has no DataContext of its own. This separate
        /// value is copied onto the loaded window, and when it is null the window keeps whatever
        /// DataContext its own XAML sets.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(object), typeof(ShowWindowBehavior2), new PropertyMetadata(null));
        /// <summary>
        /// A new Uri reruns OnShowChanged with the current IsShow. While IsShow is true, this loads
        /// and shows another window.
        /// </summary>
        public static readonly DependencyProperty WindowUriProperty = DependencyProperty.Register("WindowUri", typeof(Uri), typeof(ShowWindowBehavior2), new PropertyMetadata(null, OnWindowUriChanged));

        /// <summary>
        /// Holds the most recently loaded window. ShowWindow overwrites it, and CloseWindow acts
        /// only on it.
        /// </summary>
        private Window _window;

        /// <summary>
        ///     是否显示
        /// </summary>
        public bool IsShow
        {
            get
            {
                return (bool)this.GetValue(IsShowProperty);
            }
            set
            {
                this.SetValue(IsShowProperty, value);
            }
        }

        /// <summary>
        ///     是否显示为模态窗口
        /// </summary>
        public bool IsShowModel
        {
            get
            {
                return (bool)this.GetValue(IsShowModelProperty);
            }

            set
            {
                this.SetValue(IsShowModelProperty, value);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return (ICommand)this.GetValue(CloseCommandProperty);
            }
            set
            {
                this.SetValue(CloseCommandProperty, value);
            }
        }

        /// <summary>
        ///     窗体dataconetxt
        /// </summary>
        public object DataContext
        {
            get
            {
                return this.GetValue(DataContextProperty);
            }
            set
            {
                this.SetValue(DataContextProperty, value);
            }
        }

        private static void OnWindowUriChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ShowWindowBehavior2 behavior = dependencyObject as ShowWindowBehavior2;
            if (behavior != null)
            {
                behavior.OnShowChanged(behavior.IsShow);
            }
        }

        /// <summary>
        ///     要显示为窗体的资源地址.
        ///     eg. /WpfClient.UI;Component/Frmxxxx.xaml
        /// </summary>
        public Uri WindowUri
        {
            get
            {
                return (Uri)this.GetValue(WindowUriProperty);
            }
            set
            {
                this.SetValue(WindowUriProperty, value);
            }
        }

        private static void IsShowChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            ShowWindowBehavior2 behavior = dependencyObject as ShowWindowBehavior2;

            // Skipping design mode stops the designer surface from loading or opening windows.
            if (behavior == null || DesignerProperties.GetIsInDesignMode(behavior))
            {
                return;
            }

            behavior.OnShowChanged((bool)e.NewValue);
        }

        private void OnShowChanged(bool isShow)
        {
            // Before the behavior is attached, AssociatedObject is null, and the change is not
            // acted on.
            if (this.AssociatedObject == null)
            {
                return;
            }

            // Exceptions are discarded here. For example, a WindowUri whose root element is not a
            // Window makes the cast in ShowWindow throw InvalidCastException, which ends here with
            // no window shown.
            try
            {
                if (isShow)
                {
                    this.ShowWindow();
                }
                else
                {
                    this.CloseWindow();
                }
            }
            catch (Exception)
            {
            }
        }

        private void CloseWindow()
        {
            if (this._window == null)
            {
                return;
            }

            // Only a loaded window is acted on. If it is not loaded, the command does not run and
            // the overlay stays as it is.
            if (!this._window.IsLoaded)
            {
                return;
            }

            // DialogResult is a bool?. It is null unless the window set it, so the command sees
            // null, true or false, and runs only if CanExecute accepts that value.
            if (this.CloseCommand != null && this.CloseCommand.CanExecute(this._window.DialogResult))
            {
                this.CloseCommand.Execute(this._window.DialogResult);
            }

            // Close raises Closed, and window_Closed sets IsShow to false. On this path IsShow is
            // already false, so no second change callback runs.
            this._window.Close();
            this.SetBlackBackgroud(Visibility.Collapsed);
        }

        /// <summary>
        /// Unlike the modal-window behavior, there is no try/catch here. A missing MainWindow
        /// throws, and the catch in OnShowChanged absorbs it.
        /// </summary>
        private void SetBlackBackgroud(Visibility visibility)
        {
            var part = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
            Grid part_GRID = part as Grid;

            if (part_GRID != null)
            {
                part_GRID.Visibility = visibility;
            }
        }

        private void ShowWindow()
        {
            if (this.WindowUri == null)
            {
                return;
            }

            // LoadComponent parses the XAML resource into a new object on each call, so every show
            // gets a fresh window instance.
            this._window = (Window)Application.LoadComponent(this.WindowUri);
            if (this._window == null)
            {
                return;
            }

            // Subscribing before showing means a window the user closes still sets IsShow back to
            // false.
            this._window.Closed += this.window_Closed;
            // Owning the window by the main window keeps it above the main window and minimizes it
            // along with it.
            this._window.Owner = Application.Current.MainWindow;
            if (this.DataContext != null)
            {
                this._window.DataContext = this.DataContext;
            }

            // The overlay must be set before ShowDialog, because that call blocks until the window
            // closes.
            this.SetBlackBackgroud(Visibility.Visible);

            if (this.IsShowModel)
            {
                // This blocks. With IsShowModel true, the code that set IsShow to true regains
                // control only after this window has closed.
                this._window.ShowDialog();
            }
            else
            {
                this._window.Show();
            }
        }

        private void window_Closed(object sender, EventArgs e)
        {
            // Resets IsShow so that it matches the closed window, and a later change to true opens
            // a fresh window.
            this.IsShow = false;
        }
    }
}
