/*
 * A tab control that can move its header and content areas between grid rows and that holds back
 * its SelectionChanged notification. The row layout works on two template parts found in
 * OnApplyTemplate and is redone whenever ShowTabPanel changes. Each selection change first raises
 * a direct SelectionChanging routed event. It then waits 300 ms on a dispatcher timer before the
 * base handler runs, and each further change restarts that wait.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public class AdvancedTabControl : TabControl
    {
        /// <summary>
        /// These are template parts. They stay null until OnApplyTemplate runs, and also when the
        /// template has no Border by that name.
        /// </summary>
        private Border header;
        private Border content;
        /// <summary>
        /// At most one pending delay exists, because StopTimer discards the old one before a new
        /// one starts.
        /// </summary>
        private DispatcherTimer timer;
        public static readonly DependencyProperty ShowTabPanelProperty = DependencyProperty.Register("ShowTabPanel", typeof(bool), typeof(AdvancedTabControl), new PropertyMetadata(true, OnShowChanged));
        public bool ShowTabPanel
        {
            get { return (bool)GetValue(ShowTabPanelProperty); }
            set { SetValue(ShowTabPanelProperty, value); }
        }

        private static void OnShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tab = d as AdvancedTabControl;
            // Before the template is applied there is nothing to move, and OnApplyTemplate replays
            // the hidden layout later.
            if (tab.header != null)
            {
                //内容覆盖标签页
                if (!tab.ShowTabPanel)
                {
                    // When hidden, the header goes to row 0 and the content spans rows 1 and 2.
                    Grid.SetRow(tab.header, 0);
                    Grid.SetRow(tab.content, 1);
                    Grid.SetRowSpan(tab.content, 2);
                }
                else
                {
                    // When shown, the header sits in row 1 and the content in row 2.
                    Grid.SetRow(tab.header, 1);
                    Grid.SetRow(tab.content, 2);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            header = this.GetTemplateChild("Part_HeaderPanel") as Border;
            content = this.GetTemplateChild("ContentPanel") as Border;
            // A false value set before the template existed was skipped by OnShowChanged, so only
            // that case is replayed here. The handler never reads its event args, so default args
            // are enough.
            if (!ShowTabPanel)
            {
                OnShowChanged(this, default(DependencyPropertyChangedEventArgs));
            }
        }
        public AdvancedTabControl()
            : base()
        {
            // The theme style keyed by this type supplies the template that holds the named parts.
            DefaultStyleKey = typeof(AdvancedTabControl);
        }
        #region RoutedEvent
        /// <summary>
        /// With direct routing, only handlers attached to this control receive the event.
        /// </summary>
        public static readonly RoutedEvent SelectionChangingEvent = EventManager.RegisterRoutedEvent("SelectionChanging", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(AdvancedTabControl));
        public event RoutedEventHandler SelectionChanging
        {
            add { this.AddHandler(SelectionChangingEvent, value); }//添加路由事件处理程序
            remove { this.RemoveHandler(SelectionChangingEvent, value); }
        }
        #endregion
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // The work is queued on the dispatcher, so it runs after the current selection
            // handling returns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                RaiseSelectionChangingEvent();
                // Stopping the earlier timer means a burst of changes within 300 ms leads to one
                // base call, made with the last change's args. For example, switches at 0 and 200
                // ms give a single SelectionChanged at about 500 ms.
                StopTimer();
                timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 300) };
                timer.Tick += (sender, args) =>
                {
                    StopTimer();
                    // base.OnSelectionChanged is what raises the SelectionChanged event, so
                    // listeners now hear of the change only after the delay.
                    base.OnSelectionChanged(e);
                };
                timer.Start();
            }));
        }

        private void RaiseSelectionChangingEvent()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(SelectionChangingEvent);
            // Any exception from a handler is discarded, so the delay timer still starts.
            try
            {
                this.RaiseEvent(routedEventArgs);
            }
            catch { }
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }
    }
}
