/*
 * A check box for a dining table whose look and selection follow its list container. Setting
 * DeskStatus swaps the control's Style for an application-wide resource picked by status. Setting
 * DeskSelectedMode ties IsChecked to the IsSelected of an enclosing ListBoxItem and sets the
 * enclosing ListBox to single or multiple selection. OnApplyTemplate reruns both callbacks,
 * because they may have fired before the control sat in a visual tree, and hooks Click so each
 * click raises the bubbling CheckedMouseDown event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 加载餐桌数据用户控件
    /// </summary>
    public class CheckedDeskControl : CheckBox
    {
        #region 路由事件
        /// <summary>
        /// 鼠标左击事件
        /// </summary>
        public static readonly RoutedEvent CheckedMouseDownEvent = EventManager.RegisterRoutedEvent(
            "CheckedMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckedDeskControl));

        /// <summary>
        /// 鼠标左击事件
        /// </summary>
        public event RoutedEventHandler CheckedMouseDown
        {
            add { AddHandler(CheckedMouseDownEvent, value); }
            remove { RemoveHandler(CheckedMouseDownEvent, value); }
        }
        #endregion

        #region 依赖属性

        /// <summary>
        /// 依赖属性:座位用餐状态
        /// </summary>
        public static readonly DependencyProperty DeskStatusProperty = DependencyProperty.Register(
            "DeskStatus", typeof(DeskStatus), typeof(CheckedDeskControl),
            new PropertyMetadata(DeskStatus.None, OnDeskStatusChanged));

        /// <summary>
        /// 座位用餐状态
        /// </summary>
        public DeskStatus DeskStatus
        {
            get { return (DeskStatus) GetValue(DeskStatusProperty); }
            set { SetValue(DeskStatusProperty, value); }
        }

        /// <summary>
        /// Maps each status to a style key in Application.Current.Resources; DeskStatus.None and
        /// any value not listed leave the current Style untouched. The event args are never read,
        /// so OnApplyTemplate can pass a default instance.
        /// </summary>
        private static void OnDeskStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckedDeskControl checkedDesk = d as CheckedDeskControl;
            if (checkedDesk == null) return;
            if (checkedDesk.DeskStatus == DeskStatus.Waiting)
            {
                checkedDesk.SetValue(StyleProperty, Application.Current.Resources["WaitingDeskSytle"]);
            }
            else if (checkedDesk.DeskStatus == DeskStatus.Waitted)
            {
                checkedDesk.SetValue(StyleProperty, Application.Current.Resources["WaittedDeskSytle"]);
            }
            else if (checkedDesk.DeskStatus == DeskStatus.Eating)
            {
                checkedDesk.SetValue(StyleProperty, Application.Current.Resources["EatingDeskSytle"]);
            }
            else if (checkedDesk.DeskStatus == DeskStatus.Eatted)
            {
                checkedDesk.SetValue(StyleProperty, Application.Current.Resources["EattedDeskSytle"]);
            }
        }

        /// <summary>
        /// 依赖属性:座位选中状态,是否支持多选或单选
        /// </summary>
        public static readonly DependencyProperty DeskSelectedModeProperty = DependencyProperty.Register(
            "DeskSelectedMode", typeof(DeskSelectedMode), typeof(CheckedDeskControl),
            new PropertyMetadata(DeskSelectedMode.None, OnDeskSelectedModeChanged));

        /// <summary>
        /// 座位选中状态,是否支持多选或单选
        /// </summary>
        public DeskSelectedMode DeskSelectedMode
        {
            get { return (DeskSelectedMode) GetValue(DeskSelectedModeProperty); }
            set { SetValue(DeskSelectedModeProperty, value); }
        }

        private static void OnDeskSelectedModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckedDeskControl checkedDesk = d as CheckedDeskControl;
            // None means no selection link: no binding is made and the ListBox selection mode is
            // left as it is.
            if (checkedDesk == null || checkedDesk.DeskSelectedMode == DeskSelectedMode.None) return;
            // AncestorLevel 2 skips the nearest ListBoxItem and binds to the second one up. TwoWay
            // lets checking the box select that item and selecting the item check the box.
            checkedDesk.SetBinding(ToggleButton.IsCheckedProperty,
                new Binding("IsSelected")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                    {
                        AncestorLevel = 2,
                        AncestorType = typeof (ListBoxItem)
                    },
                    Mode = BindingMode.TwoWay
                });
            // The search starts at the visual parent; before the control is in a visual tree it
            // finds nothing and the mode is not set.
            ListBox parentListbox = checkedDesk.GetAncestor<ListBox>();
            if (parentListbox != null)
            {
                // Any mode other than Single gives SelectionMode.Multiple.
                parentListbox.SelectionMode = checkedDesk.DeskSelectedMode == DeskSelectedMode.Single
                    ? SelectionMode.Single
                    : SelectionMode.Multiple;
            }
        }


        #endregion

        static CheckedDeskControl()
        {
            //重载CheckBox依赖属性
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CheckedDeskControl),
                new FrameworkPropertyMetadata(typeof (CheckedDeskControl)));
        }

        /// <summary>
        /// 重写布局
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The change callbacks fire only on changes, so values set before the template or tree
            // existed are applied here.
            OnDeskStatusChanged(this, default(DependencyPropertyChangedEventArgs));
            OnDeskSelectedModeChanged(this, default(DependencyPropertyChangedEventArgs));
            // Removing before adding keeps a single OnClick subscription when the template is
            // applied more than once.
            Click -= OnClick;
            Click += OnClick;
        }

        private void OnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            RaiseEvent(new RoutedEventArgs(CheckedMouseDownEvent, this));
        }
    }

    #region VisualTreeEx

    internal static class VisualTreeEx
    {
        /// <summary>
        /// Checks parents only, never source itself, and returns null when the root is passed
        /// without meeting a T; the first match going upward wins, so the nearest ListBox is
        /// returned.
        /// </summary>
        public static T GetAncestor<T>(this DependencyObject source) where T : DependencyObject
        {
            do
            {
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);
            } while (source != null && !(source is T));
            return source as T;
        }
    }

    #endregion
}
