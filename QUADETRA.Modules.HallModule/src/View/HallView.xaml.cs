/*
 * Code-behind for the shared hall view that keeps keyboard input flowing into the seat code box
 * and resets the seat filter when a seat status message arrives. The seat code box and the
 * window-level text handler work in tandem: while the box has focus the handler is detached, and
 * when the box loses focus the handler is attached so the next typed text pulls focus back to it.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WpfClient.Modules.CommonWindow.PagerControl;
using WpfClient.Modules.HallModule.ViewModel;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.Prism.Events;
using LorveZo.SqlServiceHelper.Model;
using System.Data.OleDb;
using LorveZo.WpfClient.UI.CustomCotrols;


namespace WpfClient.Modules.HallModule.View
{
    /// <summary>
    /// HallView.xaml 的交互逻辑
    /// </summary>
    [NavigateExport(ViewName = "HallView"), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HallView : INavigatorView
    {
        [Import]
        public IEventAggregator EventAggregator { get; set; }

        [Import]
        HallViewModel DataSource { set { DataContext = value; } }

        public HallView()
        {
            InitializeComponent();


            Loaded += HallView_Loaded;
        }

        void HallView_Loaded(object sender, RoutedEventArgs e)
        {
            // Each load starts with an empty, focused seat code box; the message subscription is
            // also made here, so it depends on EventAggregator having been imported before the
            // view loads.
            TxtSeatCode.Focus();
            TxtSeatCode.Text = string.Empty;
            //餐檯状态更新通知处理
            EventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("RefreshSeatStatus", p =>
            {
                // Only messages carrying data with Status "-1" act; anything else, including a
                // null message, is ignored.
                if (p != null && p.MessageData.Status == "-1")
                {
                    // The callback may not run on the UI thread, so the radio button is changed
                    // through the dispatcher.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // IsChecked is a nullable bool, so both null and false count as unchecked
                        // before selecting the "all" option.
                        if (rbAll.IsChecked == null || rbAll.IsChecked == false)
                        {
                            rbAll.IsChecked = true;
                        }

                    }));
                }
            }, true);
        }

        /// <summary>
        /// Runs only while the seat code box is unfocused, because it is attached on lost focus and
        /// detached on got focus.
        /// </summary>
        private void Window_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                TxtSeatCode.Focus();
            }));

        }

        private void TxtSeatCode_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Any text typed elsewhere now redirects focus to the seat code box; the box is also
            // emptied so a later code starts fresh.
            PreviewTextInput += Window_PreviewTextInput;
            TxtSeatCode.Text = "";
        }

        private void TxtSeatCode_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Detaching here stops the redirect from firing while the user is already typing into
            // the box.
            PreviewTextInput -= Window_PreviewTextInput;
        }
    }
}
