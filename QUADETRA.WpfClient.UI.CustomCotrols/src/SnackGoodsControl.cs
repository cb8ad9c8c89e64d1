using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class SnackGoodsControl : CheckBox
    {
        Border _borderRoot;

        Border _borderOver;

        static SnackGoodsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SnackGoodsControl), new FrameworkPropertyMetadata(typeof(SnackGoodsControl)));
        }
        #region 重写
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _borderRoot = GetTemplateChild("BorderRoot") as Border;
            if (_borderRoot != null)
            {
                _borderRoot.PreviewMouseDown += new MouseButtonEventHandler(BorderBack_MouseDown);
            }
            _borderOver = GetTemplateChild("BorderOver") as Border;
            OnFoodEnablePropertyChanged(this, new DependencyPropertyChangedEventArgs());
        } 
        #endregion
        #region 触摸事件


        private void _borderRoot_TouchUp(object sender, TouchEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
                return;
            //﻿﻿﻿根据手指的位置判断按钮是否要进一步响应
            TouchPoint p = e.GetTouchPoint(element);
            Rect bounds = new Rect(new Point(0, 0), element.RenderSize);
            if (bounds.Contains(p.Position))
            {
                //一般指要做的处理
                RaiseEvent(new RoutedEventArgs(FoodMouseDownEvent, this));
            }


            element.ReleaseTouchCapture(e.TouchDevice);
            e.Handled = true;
        }
        /// <summary>
        /// ﻿﻿﻿按钮控件的触摸响应函数
        /// </summary>
        /// <remarks>
        /// 管理Touch，有两个逻辑步骤：
        /// 第一步加亮显示Touch到的控件
        /// 然后判断手指是否在控件范围内来决定是否进一步处理
        /// </remarks>
        private void _borderRoot_TouchDown(object sender, TouchEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
                return;
            //﻿﻿手指一接触到Button控件，则抓止Touch（禁止其它控件响应)
            element.CaptureTouch(e.TouchDevice);


            //﻿﻿﻿标记这个Touch事件已经处理，后面停止冒泡


            e.Handled = true;
        }


        #endregion
        #region 鼠标事件
        private void BorderBack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(FoodMouseDownEvent, this));
            e.Handled = true;
        }
        #endregion
        #region 依赖属性
        public static readonly RoutedEvent FoodMouseDownEvent = EventManager.RegisterRoutedEvent("FoodMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SnackGoodsControl));
        public event RoutedEventHandler FoodMouseDown
        {
            add { AddHandler(FoodMouseDownEvent, value); }
            remove { RemoveHandler(FoodMouseDownEvent, value); }
        }

        public static readonly DependencyProperty FoodEnableProperty = DependencyProperty.Register("FoodEnable", typeof(bool), typeof(SnackGoodsControl), new PropertyMetadata(true, OnFoodEnablePropertyChanged));
        public bool FoodEnable
        {
            get
            {
                return (bool)GetValue(FoodEnableProperty);
            }
            set
            {
                SetValue(FoodEnableProperty, value);
            }
        }
        private static void OnFoodEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var snackGoods = d as SnackGoodsControl;
            if (snackGoods != null && snackGoods._borderOver != null)
            {
                if (snackGoods.FoodEnable)
                {
                    snackGoods._borderOver.Visibility = Visibility.Collapsed;
                    snackGoods.IsEnabled = true;
                }
                else
                {
                    snackGoods._borderOver.Visibility = Visibility.Visible;
                    snackGoods.IsEnabled = false;
                    snackGoods._borderRoot.Background = Brushes.LightGray;
                }
            }
        }
        #endregion
    }
}
