/*
 * A shared search-and-sellout view whose search box drives the view model. Key-ups are throttled
 * and then either refocus the box or run a search, while Enter on key-down searches at once.
 * Becoming visible refreshes the view model, loading hands the view model a reference to this
 * control, and a mouse-up anywhere puts focus back on the search box. A toggle button shows or
 * hides the manager grid and flips its arrow label.
 */
using System;
using System.ComponentModel.Composition;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using WpfClient.Modules.SettingsModule.ViewModel.Sellout;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.SettingsModule.View.Sellout
{
    /// <summary>
    /// SelloutUC.xaml 的交互逻辑
    /// </summary>
    [Export("SelloutUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class SelloutUC : UserControl, IOrderView
    {
        /// <summary>
        /// Throttle forwards only the last key-up after 300 ms of quiet, so typing "abc" quickly
        /// yields one search for the full text; it fires on a timer thread, which is why
        /// SB_PreviewKeyUp dispatches to the UI.
        /// </summary>
        public SelloutUC()
        {
            InitializeComponent();
            IsVisibleChanged += ControlIsVisibleChanged;
            Loaded += SelloutUC_Loaded;
            //延时执行方法
            Observable.FromEventPattern<KeyEventArgs>(TxtSearchBox, "PreviewKeyUp").Select(x => x.EventArgs).Throttle(TimeSpan.FromMilliseconds(300)).Subscribe(SB_PreviewKeyUp);
            //点击事件
            MouseUp += (s, e) => SetSearchBoxFocus();
        }
        void SelloutUC_Loaded(object sender, RoutedEventArgs e)
        {
            SetSearchBoxFocus();
            // Because the view is Shared, this single instance registers itself with the view
            // model on load.
            ViewModel._selloutView = this;
        }
        [Import]
        SelloutViewModel ViewModel
        {
            get { return DataContext as SelloutViewModel; }
            set { DataContext = value; }
        }

        private void btnGrdSplitter_Click(object sender, RoutedEventArgs e)
        {

            // When the grid is shown the label reads ">", and when it is hidden it reads "<".
            managerGrid.Visibility = managerGrid.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            if (managerGrid.Visibility == Visibility.Visible)
            {
                drawContent.Content = ">";
            }
            else
            {
                drawContent.Content = "<";
            }
        }

        void ControlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each time the control becomes visible the view model refreshes; hiding it does
            // nothing.
            if ((bool)e.NewValue)
            {
                (DataContext as SelloutViewModel).Refersh();
            }
        }

        /// <summary>
        /// 获得焦点的时候清空搜索框
        /// </summary>
        private void SB_OnGotFocus(object sender, RoutedEventArgs e)
        {
            TxtSearchBox.Text = string.Empty;
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            // Focus is queued before the on-screen keyboard is attached to the box.
            SetSearchBoxFocus();
            ScreenKeyboardManager.Attach(TxtSearchBox);
        }

        /// <summary>
        /// 设置搜索框获得焦点
        /// </summary>
        public void SetSearchBoxFocus()
        {
            // Queued at Normal priority, so the focus lands after the current input event
            // finishes.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Keyboard.Focus(TxtSearchBox);
            }));
        }

        /// <summary>
        /// 松开按键的时候，搜索内容
        /// </summary>
        private void SB_PreviewKeyUp(KeyEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Return, the numpad operator keys and Escape only refocus the box, and any other
                // key searches with the current text; Enter's search therefore comes from
                // TxtSearchBox_KeyDown.
                if (e.Key == Key.Return ||
                    e.Key == Key.Add ||
                    e.Key == Key.Subtract ||
                    e.Key == Key.Multiply ||
                    e.Key == Key.Divide ||
                    e.Key == Key.Escape)
                {
                    SetSearchBoxFocus();
                }
                else
                    ViewModel.SearchFood(TxtSearchBox.Text);
            }));

        }

        private void TxtSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with an empty box does nothing.
            if (e.Key == Key.Return && !string.IsNullOrEmpty(TxtSearchBox.Text))
            {
                ViewModel.SearchFood(TxtSearchBox.Text);
            }
        }
    }
}
