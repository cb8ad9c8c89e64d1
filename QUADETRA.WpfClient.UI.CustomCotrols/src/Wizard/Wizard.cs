/*
 * Turns the items of an ItemsControl into a paged dialog. A WizardCommands command that bubbles up
 * to the wizard reaches one of the bindings set in the constructor. Its handler raises a routed
 * event that handlers may cancel before anything changes, and only then sets CurrentPage. That
 * change callback collapses the other WizardItem pages, raises PageChanged and makes WPF requery
 * the commands so the buttons refresh. Finish and Cancel end by setting DialogResult true or false
 * on the hosting window, or closing it. Changes to Items keep CurrentPage pointing at a page that
 * is still in the list.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// 向导：Items 里的 WizardItem 一次显示一页（CurrentPage），WizardCommands 的上一步、下一步、完成、取消、帮助在这里处理；
    /// 向导项的 Can* 属性为 null 时用向导自己的设置，按钮可见性经 WizardButtonVisibilityConverter 合并两者
    /// </summary>
    public class Wizard : ItemsControl
    {
        #region 依赖属性
        /// <summary>
        /// Every move between pages goes through this property. Its callback runs only when the
        /// value really changes, so assigning the same page again raises no PageChanged.
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(WizardItem), typeof(Wizard), new UIPropertyMetadata(null, OnCurrentPageChanged));
        public WizardItem CurrentPage
        {
            get { return (WizardItem)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        public static readonly DependencyProperty BackButtonVisibilityProperty = DependencyProperty.Register("BackButtonVisibility", typeof(Visibility), typeof(Wizard), new UIPropertyMetadata(Visibility.Visible));
        public Visibility BackButtonVisibility
        {
            get { return (Visibility)GetValue(BackButtonVisibilityProperty); }
            set { SetValue(BackButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty NextButtonVisibilityProperty = DependencyProperty.Register("NextButtonVisibility", typeof(Visibility), typeof(Wizard), new UIPropertyMetadata(Visibility.Visible));
        public Visibility NextButtonVisibility
        {
            get { return (Visibility)GetValue(NextButtonVisibilityProperty); }
            set { SetValue(NextButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty FinishButtonVisibilityProperty = DependencyProperty.Register("FinishButtonVisibility", typeof(Visibility), typeof(Wizard), new UIPropertyMetadata(Visibility.Visible));
        public Visibility FinishButtonVisibility
        {
            get { return (Visibility)GetValue(FinishButtonVisibilityProperty); }
            set { SetValue(FinishButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty CancelButtonVisibilityProperty = DependencyProperty.Register("CancelButtonVisibility", typeof(Visibility), typeof(Wizard), new UIPropertyMetadata(Visibility.Visible));
        public Visibility CancelButtonVisibility
        {
            get { return (Visibility)GetValue(CancelButtonVisibilityProperty); }
            set { SetValue(CancelButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty HelpButtonVisibilityProperty = DependencyProperty.Register("HelpButtonVisibility", typeof(Visibility), typeof(Wizard), new UIPropertyMetadata(Visibility.Collapsed));
        public Visibility HelpButtonVisibility
        {
            get { return (Visibility)GetValue(HelpButtonVisibilityProperty); }
            set { SetValue(HelpButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Used only for pages whose CanSelectNext is null. Even when true, Next stays off on a
        /// page that has no next page.
        /// </summary>
        public static readonly DependencyProperty CanSelectNextPageProperty = DependencyProperty.Register("CanSelectNextPage", typeof(bool), typeof(Wizard), new UIPropertyMetadata(true));
        public bool CanSelectNextPage
        {
            get { return (bool)GetValue(CanSelectNextPageProperty); }
            set { SetValue(CanSelectNextPageProperty, value); }
        }

        public static readonly DependencyProperty CanSelectPreviousPageProperty = DependencyProperty.Register("CanSelectPreviousPage", typeof(bool), typeof(Wizard), new UIPropertyMetadata(true));
        public bool CanSelectPreviousPage
        {
            get { return (bool)GetValue(CanSelectPreviousPageProperty); }
            set { SetValue(CanSelectPreviousPageProperty, value); }
        }

        /// <summary>
        /// Defaults to false. With pages that leave CanFinish null, Finish is therefore enabled
        /// only on a page with no next page; setting this true enables it on all such pages.
        /// </summary>
        public static readonly DependencyProperty CanFinishProperty = DependencyProperty.Register("CanFinish", typeof(bool), typeof(Wizard), new UIPropertyMetadata(false));
        public bool CanFinish
        {
            get { return (bool)GetValue(CanFinishProperty); }
            set { SetValue(CanFinishProperty, value); }
        }

        public static readonly DependencyProperty CanCancelProperty = DependencyProperty.Register("CanCancel", typeof(bool), typeof(Wizard), new UIPropertyMetadata(true));
        public bool CanCancel
        {
            get { return (bool)GetValue(CanCancelProperty); }
            set { SetValue(CanCancelProperty, value); }
        }

        public static readonly DependencyProperty CanHelpProperty = DependencyProperty.Register("CanHelp", typeof(bool), typeof(Wizard), new UIPropertyMetadata(true));
        public bool CanHelp
        {
            get { return (bool)GetValue(CanHelpProperty); }
            set { SetValue(CanHelpProperty, value); }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Raised before the wizard moves forward, while CurrentPage is still the page being left.
        /// A handler that sets Cancel keeps the wizard on that page, and IsPass stays unchanged.
        /// </summary>
        public static readonly RoutedEvent NextEvent = EventManager.RegisterRoutedEvent("Next", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Wizard));
        public event CancelRoutedEventHandler Next
        {
            add { AddHandler(NextEvent, value); }
            remove { RemoveHandler(NextEvent, value); }
        }

        public static readonly RoutedEvent PreviousEvent = EventManager.RegisterRoutedEvent("Previous", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Wizard));
        public event CancelRoutedEventHandler Previous
        {
            add { AddHandler(PreviousEvent, value); }
            remove { RemoveHandler(PreviousEvent, value); }
        }

        public static readonly RoutedEvent FinishEvent = EventManager.RegisterRoutedEvent("Finish", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Wizard));
        public event CancelRoutedEventHandler Finish
        {
            add { AddHandler(FinishEvent, value); }
            remove { RemoveHandler(FinishEvent, value); }
        }

        /// <summary>
        /// A plain RoutedEventHandler, unlike Next, Previous and Finish: handlers cannot stop the
        /// cancel, and the hosting window is closed after it in any case.
        /// </summary>
        public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent("Cancel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));
        public event RoutedEventHandler Cancel
        {
            add { AddHandler(CancelEvent, value); }
            remove { RemoveHandler(CancelEvent, value); }
        }

        public static readonly RoutedEvent HelpEvent = EventManager.RegisterRoutedEvent("Help", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));
        public event RoutedEventHandler Help
        {
            add { AddHandler(HelpEvent, value); }
            remove { RemoveHandler(HelpEvent, value); }
        }

        public static readonly RoutedEvent PageChangedEvent = EventManager.RegisterRoutedEvent("PageChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Wizard));
        public event RoutedEventHandler PageChanged
        {
            add { AddHandler(PageChangedEvent, value); }
            remove { RemoveHandler(PageChangedEvent, value); }
        }
        #endregion

        static Wizard()
        {
            // Makes WPF look up the default style keyed by typeof(Wizard) instead of the
            // ItemsControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard)));
        }

        public Wizard()
        {
            // The bindings sit on the wizard itself, so a command raised inside it with no
            // explicit target bubbles up to these handlers. The CanExecute lambdas run again on
            // every requery, including the one after each page change.
            CommandBindings.Add(new CommandBinding(WizardCommands.Back, (s, e) => SelectPreviousPage(), (s, e) => e.CanExecute = CanSelectPrevious()));
            CommandBindings.Add(new CommandBinding(WizardCommands.Next, (s, e) => SelectNextPage(), (s, e) => e.CanExecute = CanSelectNext()));
            // C# gives ?? lower precedence than ||, so this reads as CurrentPage.CanFinish ??
            // (CanFinish || no next page). A page whose CanFinish is set decides alone, and a
            // false value disables Finish even on the last page. Only a null value falls back to
            // the wizard flag or to the page having no successor.
            CommandBindings.Add(new CommandBinding(WizardCommands.Finish, (s, e) => DoFinish(), (s, e) => e.CanExecute = CurrentPage != null && (CurrentPage.CanFinish ?? CanFinish || GetNextPage() == null)));
            CommandBindings.Add(new CommandBinding(WizardCommands.Cancel, (s, e) => DoCancel(), (s, e) => e.CanExecute = CurrentPage == null || (CurrentPage.CanCancel ?? CanCancel)));
            CommandBindings.Add(new CommandBinding(WizardCommands.Help, (s, e) => RaiseEvent(new RoutedEventArgs(HelpEvent, this)), (s, e) => e.CanExecute = CurrentPage == null || (CurrentPage.CanHelp ?? CanHelp)));
        }

        /// <summary>
        /// Items that are already WizardItem instances serve as their own containers; any other
        /// item is wrapped in a new WizardItem. Paging reads the Items list itself, so only
        /// WizardItem items can become CurrentPage.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is WizardItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WizardItem();
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (CurrentPage == null || !Items.Contains(CurrentPage))
            {
                CurrentPage = Items.OfType<WizardItem>().FirstOrDefault();
            }
            // This is needed even when CurrentPage stays the same. In that case the change
            // callback does not run, and newly added pages would keep whatever visibility they
            // had.
            UpdatePageVisibility();
        }

        private static void OnCurrentPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wizard = (Wizard)d;
            wizard.UpdatePageVisibility();
            wizard.RaiseEvent(new RoutedEventArgs(PageChangedEvent, wizard));
            // Command states depend on CurrentPage, which WPF does not watch. Without this call
            // the Back, Next and Finish buttons could keep stale enabled states until the next
            // input event.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// 只显示当前页
        /// </summary>
        private void UpdatePageVisibility()
        {
            foreach (var item in Items.OfType<WizardItem>())
            {
                item.Visibility = item == CurrentPage ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// An explicit NextItem wins; otherwise the item after the current one in Items is used.
        /// With Items [A, B, C]: B gives C. C gives index 2, and 2 + 1 &lt; 3 fails, so the result
        /// is null, which disables Next and by default enables Finish. A following item that is not
        /// a WizardItem also gives null through the as cast, and so does a CurrentPage missing from
        /// Items (index -1).
        /// </summary>
        private WizardItem GetNextPage()
        {
            if (CurrentPage == null) return null;
            if (CurrentPage.NextItem != null) return CurrentPage.NextItem;
            int index = Items.IndexOf(CurrentPage);
            return index >= 0 && index + 1 < Items.Count ? Items[index + 1] as WizardItem : null;
        }

        /// <summary>
        /// Previous does not follow the path actually taken. If A.NextItem jumps to C, Back on C
        /// goes to B, the item before C in Items, unless C.PreviousItem is set. The index &gt; 0
        /// test also covers the -1 of a page missing from Items.
        /// </summary>
        private WizardItem GetPreviousPage()
        {
            if (CurrentPage == null) return null;
            if (CurrentPage.PreviousItem != null) return CurrentPage.PreviousItem;
            int index = Items.IndexOf(CurrentPage);
            return index > 0 ? Items[index - 1] as WizardItem : null;
        }

        private bool CanSelectNext()
        {
            return CurrentPage != null && (CurrentPage.CanSelectNext ?? CanSelectNextPage) && GetNextPage() != null;
        }

        private bool CanSelectPrevious()
        {
            return CurrentPage != null && (CurrentPage.CanSelectPrevious ?? CanSelectPreviousPage) && GetPreviousPage() != null;
        }

        /// <summary>
        /// 下一步：Next 事件未被取消时，当前页记为已通过并转到下一页
        /// </summary>
        private void SelectNextPage()
        {
            // The target is taken before the event is raised, so a handler that changes NextItem
            // does not redirect this move. On a page with no next page nothing is raised at all.
            var next = GetNextPage();
            if (next == null) return;
            var args = new CancelRoutedEventArgs(NextEvent, this);
            RaiseEvent(args);
            if (args.Cancel) return;
            CurrentPage.IsPass = true;
            CurrentPage = next;
        }

        /// <summary>
        /// 上一步：Previous 事件未被取消时转到上一页
        /// </summary>
        private void SelectPreviousPage()
        {
            // Works like SelectNextPage but does not touch IsPass, so pages passed earlier keep
            // their mark after going back.
            var previous = GetPreviousPage();
            if (previous == null) return;
            var args = new CancelRoutedEventArgs(PreviousEvent, this);
            RaiseEvent(args);
            if (args.Cancel) return;
            CurrentPage = previous;
        }

        /// <summary>
        /// 完成：Finish 事件未被取消时当前页记为已通过，向导在对话框窗口里时以 true 关闭窗口
        /// </summary>
        private void DoFinish()
        {
            // Finish is not tied to the last page here. When the binding lets it run on a middle
            // page, the wizard finishes there, and only that page is marked passed.
            var args = new CancelRoutedEventArgs(FinishEvent, this);
            RaiseEvent(args);
            if (args.Cancel) return;
            if (CurrentPage != null) CurrentPage.IsPass = true;
            CloseParentWindow(true);
        }

        private void DoCancel()
        {
            // Cancel handlers run before the window closes, while CurrentPage is still set.
            // DialogResult is false even when no handler is attached.
            RaiseEvent(new RoutedEventArgs(CancelEvent, this));
            CloseParentWindow(false);
        }

        private void CloseParentWindow(bool dialogResult)
        {
            // Window.GetWindow returns null when the wizard is not inside a Window; then Finish
            // and Cancel only raise their events.
            var window = Window.GetWindow(this);
            if (window == null) return;
            try
            {
                // On a window opened with ShowDialog, this closes it and makes ShowDialog return
                // the value.
                window.DialogResult = dialogResult;
            }
            catch (System.InvalidOperationException)
            {
                // 不是以 ShowDialog 打开的窗口不能设置 DialogResult，直接关闭
                window.Close();
            }
        }
    }
}
