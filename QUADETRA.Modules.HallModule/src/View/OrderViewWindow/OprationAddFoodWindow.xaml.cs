/*
 * Manages focus for the add-food window: on load it moves focus to TPRICE2 when the view model
 * shows the weight input, listens for a message asking for that focus later, and calls SelectAll
 * on cc, which the keypad and radio-button handlers repeat.
 */
using System.Windows.Controls;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    using Microsoft.Practices.Prism.Events;
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.WpfClient.UI.CustomCotrols;

    /// <summary>
    /// OprationAddFoodWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export("OprationAddFoodWindow", typeof(object))]
    public partial class OprationAddFoodWindow
    {
        /// <summary>
        /// Read only in the Loaded handler, which skips the message subscription when it is null.
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator
        {
            get;
            set;
        }

        [Import]
        public OprationAddFoodViewModel DataSource
        {
            set { DataContext = value; }
            get { return DataContext as OprationAddFoodViewModel; }
        }

        public OprationAddFoodWindow()
        {
            InitializeComponent();

            Loaded += OprationAddFoodWindow_Loaded;
        }

        void OprationAddFoodWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus calls are queued through the dispatcher so they run after loading finishes,
            // not inside the Loaded event.
            if (null != DataSource && DataSource.WeightShow == Visibility.Visible)
            {
                Dispatcher.BeginInvoke(new Action(() => TPRICE2.Focus()));
            }

            if (null != EventAggregator)
            {       
                // A message on the "OperationAddFoodWindowFocus" channel whose data is
                // "WeightFoucs" moves focus to TPRICE2 again, letting other parts of the program
                // send the user back to that input.
                EventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("OperationAddFoodWindowFocus", x =>
                {
                    if (x.MessageData == "WeightFoucs")
                    {
                        Dispatcher.BeginInvoke(new Action(() => TPRICE2.Focus()));
                    }
                }, true);
            }
            Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));

        }
        private void figure_OnValueChanged(object sender, RoutedEventArgs e)
        {
            var e1 = e as FigureMathKeyBoardEventArgs;
            if (null != e1)
            {
                // A keypad result of "0" queues SelectAll on cc again, deferred like the call in
                // Loaded.
                if (e1.RetNumber == "0")
                {
                    Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));
                }
            }
        }
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => cc.SelectAll()));
        }
    }
}
