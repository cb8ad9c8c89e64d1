/*
 * A tile for a dish category that counts taps up to a limit and clears on a long press; KindNumber
 * and MaxNumber hold integers as strings. Border_MouseDown_1 stores the press time in dt1 and
 * Border_MouseUp_1 compares it with the release time. A long press sets the count back to "0" and
 * whitens the tile, while a short one adds one, shows the count badge and greys the tile.
 * OnKindNumberChanged greys the tile and shows the badge for any non-zero count, and
 * OnApplyTemplate reruns it once the parts exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 加载菜色类型用户控件
    /// </summary>
    public class KindControl : Control
    {
        private Border BorderBack;
        private Border BorderNumber;
        private TextBlock TextNumber;
        /// <summary>
        /// Press and release times of the current click.
        /// </summary>
        DateTime dt1;
        DateTime dt2;

        /// <summary>
        /// 依赖属性：菜色类型的名称
        /// </summary>
        public static readonly DependencyProperty AttrNameProperty = DependencyProperty.Register(
            "AttrName", typeof (string), typeof (KindControl), new PropertyMetadata(""));

        /// <summary>
        /// 菜色类型的名称
        /// </summary>
        public string AttrName
        {
            get { return (string) GetValue(AttrNameProperty); }
            set { SetValue(AttrNameProperty, value); }
        }


        /// <summary>
        /// 依赖属性：菜色类型被选中的数量
        /// </summary>
        public static readonly DependencyProperty KindNumberProperty = DependencyProperty.Register(
            "KindNumber", typeof (string), typeof (KindControl),
            new PropertyMetadata("0", OnKindNumberChanged));

        /// <summary>
        /// 菜色类型被选中的数量
        /// </summary>
        public string KindNumber
        {
            get { return (string) GetValue(KindNumberProperty); }
            set { SetValue(KindNumberProperty, value); }
        }

        private static void OnKindNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            KindControl kindControl = d as KindControl;
            if (kindControl.BorderBack != null)
            {
                // Only a non-zero count changes the look; a count set to "0" here leaves the tile
                // as it was.
                if (kindControl.KindNumber != "0")
                {
                    kindControl.BorderBack.Background = System.Windows.Media.Brushes.LightGray;
                    kindControl.BorderNumber.Visibility = Visibility.Visible;
                }
            }
            
        }

        /// <summary>
        /// 依赖属性：菜色类型的最大选择数量
        /// </summary>
        public static readonly DependencyProperty MaxNumberProperty = DependencyProperty.Register(
            "MaxNumber", typeof(string), typeof(KindControl), new PropertyMetadata(""));

        /// <summary>
        /// 菜色类型的最大选择数量
        /// </summary>
        public string MaxNumber
        {
            get { return (string)GetValue(MaxNumberProperty); }
            set { SetValue(MaxNumberProperty, value); }
        }
        static KindControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KindControl),
                new FrameworkPropertyMetadata(typeof(KindControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BorderBack = GetTemplateChild("BACK") as Border;
            BorderNumber = GetTemplateChild("NUMBERBACK") as Border;
            TextNumber = GetTemplateChild("NUMBER") as TextBlock;
            BorderBack.MouseDown += Border_MouseDown_1;
            BorderBack.MouseUp += Border_MouseUp_1;
            OnKindNumberChanged(this, default(DependencyPropertyChangedEventArgs));
        }

        private void Border_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            dt1 = DateTime.Now;
        }

        private void Border_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            dt2 = DateTime.Now;
            // TimeSpan.Seconds is the whole-second part, so a hold of 2.3 s gives 2 and resets,
            // while 1.9 s gives 1 and counts as a tap.
            if (dt2.Subtract(dt1).Seconds > 1)
            {
                BorderBack.Background = System.Windows.Media.Brushes.White;
                BorderNumber.Visibility = Visibility.Hidden;
                KindNumber = "0";
            }
            else
            {
                // At the limit a tap does nothing: with MaxNumber "3" and KindNumber "3" the count
                // stays 3.
                if (int.Parse(KindNumber) == int.Parse(MaxNumber))
                {
                    return;
                }
                // Writes the incremented count to both the property and the badge text, so "2"
                // becomes "3" in each.
                TextNumber.Text = KindNumber = (int.Parse(KindNumber) + 1).ToString();
                BorderBack.Background = System.Windows.Media.Brushes.LightGray;
                BorderNumber.Visibility = Visibility.Visible;
            }
        }
    }
}
