/*
 * A check box showing a dish that can be switched off through FoodEnable and reports presses on
 * its root border as the bubbling FoodMouseDown event. OnApplyTemplate finds the BorderRoot,
 * BorderOver and BorderNum parts, applies the current FoodEnable state to them and hooks the root
 * border's PreviewMouseDown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 加载菜肴用户控件
    /// </summary>
    public class FoodControl : CheckBox
    {

        #region 字段

        /// <summary>
        /// Template parts; null until OnApplyTemplate runs, or when the template has no part of
        /// that name.
        /// </summary>
        private Border _borderRoot;
        private Border _borderOver;
        private Border _borderNum;

        #endregion

        #region 路由事件
        /// <summary>
        /// 依赖属性:鼠标左击事件
        /// </summary>
        public static readonly RoutedEvent FoodMouseDownEvent = EventManager.RegisterRoutedEvent(
            "FoodMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FoodControl));

        /// <summary>
        /// 鼠标左击事件
        /// </summary>
        public event RoutedEventHandler FoodMouseDown
        {
            add { AddHandler(FoodMouseDownEvent, value); }
            remove { RemoveHandler(FoodMouseDownEvent, value); }
        }


        #endregion

        #region 依赖属性

        /// <summary>
        /// 菜肴可用属性
        /// </summary>
        public static readonly DependencyProperty FoodEnableProperty = DependencyProperty.Register(
            "FoodEnable", typeof(bool), typeof(FoodControl),
            new PropertyMetadata(true, OnFoodEnablePropertyChanged));

        /// <summary>
        /// 菜肴可用属性
        /// </summary>
        public bool FoodEnable
        {
            get { return (bool) GetValue(FoodEnableProperty); }
            set { SetValue(FoodEnableProperty, value); }
        }

        /// <summary>
        /// Runs only after the template parts are found. OnApplyTemplate calls it again for a value
        /// set earlier. Disabling shows the overlay, blocks input and greys the root background.
        /// Enabling hides the overlay, restores input and restores the root background.
        /// </summary>
        private static void OnFoodEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FoodControl foodControl = d as FoodControl;
            // The overlay stands in for the whole template check: while it is missing the state is
            // applied to nothing, IsEnabled included.
            if (foodControl != null && foodControl._borderOver != null)
            {
                //显示控件是否可用
                if (foodControl.FoodEnable)
                {
                    foodControl._borderOver.Visibility = Visibility.Hidden;
                    foodControl.IsEnabled = true;
                    // ClearValue removes the local grey brush so the background falls back to what
                    // the template or style supplies, instead of a fixed colour.
                    foodControl._borderRoot.ClearValue(Border.BackgroundProperty);
                }
                else
                {
                    foodControl._borderOver.Visibility = Visibility.Visible;
                    foodControl.IsEnabled = false;
                    foodControl._borderRoot.Background = Brushes.LightGray;
                }
            }
        }

        #endregion

        static FoodControl()
        {
            //重载CheckBox依赖属性
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FoodControl), new FrameworkPropertyMetadata(typeof(FoodControl)));
        }

        /// <summary>
        /// 重写布局
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            //获取子模板
            _borderRoot = this.GetTemplateChild("BorderRoot") as Border;
            _borderOver = this.GetTemplateChild("BorderOver") as Border;
            _borderNum = this.GetTemplateChild("BorderNum") as Border;
            OnFoodEnablePropertyChanged(this, default(DependencyPropertyChangedEventArgs));
            if (_borderRoot != null)
            {
                // PreviewMouseDown tunnels, so this fires for any mouse button before child
                // elements handle the press; each newly found root border gets its own handler.
                _borderRoot.PreviewMouseDown += BorderBack_MouseDown;
            }
        }

        private void BorderBack_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
             // FoodMouseDown bubbles, so a parent list or window can handle presses from all
             // dishes in one place.
             RaiseEvent(new RoutedEventArgs(FoodMouseDownEvent, this));
        }
    }
}
