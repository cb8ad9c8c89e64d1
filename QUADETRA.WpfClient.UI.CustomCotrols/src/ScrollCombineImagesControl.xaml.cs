/*
 * Shows one image at a time from SourceList and steps through the list in a loop, showing or
 * hiding a merchantInfo panel as the position changes. A DispatcherTimer runs from Loaded until
 * Unloaded and advances every Interval seconds through the same handler as the right button.
 * Assigning SourceList selects its first image. Every change of SelectSource picks a Stretch mode
 * for img and replays the "sb" storyboard. The previous and next handlers stop the timer, move the
 * selection with wrap-around, and then start the timer again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public partial class ScrollCombineImagesControl : UserControl
    {
        /// <summary>
        /// Auto-advance timer shared by the load, unload, tick and button handlers. It is created
        /// in the constructor, after InitializeComponent.
        /// </summary>
        DispatcherTimer timer;
        public ScrollCombineImagesControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(ScrollImagesControl_Loaded);
            timer = new DispatcherTimer();
            // Interval counts whole seconds, so the default of 5 gives a 5-second period. Later
            // changes reach the timer through OnIntervalChanged.
            timer.Interval = new TimeSpan(0, 0, Interval);
            timer.Tick += new EventHandler(Timer_Tick);
            this.Unloaded += new RoutedEventHandler(ScrollImagesControl_Unloaded);
        }

        /// <summary>
        /// Stops automatic advancing while the control is out of the visual tree. Loaded starts it
        /// again if the control is shown once more.
        /// </summary>
        void ScrollImagesControl_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer.IsEnabled = false;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (timer.IsEnabled)
            {
                // Moves forward through the right-button handler, which never reads its event
                // args, so passing null is enough.
                Button_Right_Click(sender, null);
            }
        }
        void ScrollImagesControl_Loaded(object sender, RoutedEventArgs e)
        {
            timer.IsEnabled = true;
            timer.Start();
        }

        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Interval.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(int), typeof(ScrollCombineImagesControl), new PropertyMetadata(5, OnIntervalChanged));

        private static void OnIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollCombineImagesControl obj = d as ScrollCombineImagesControl;
            if (obj != null)
            {
                obj.timer.Interval = new TimeSpan(0, 0, obj.Interval);
            }
        }


        /// <summary>
        /// 商户信息是否显示
        /// </summary>
        public Visibility ShowMerchantInfo
        {
            get { return (Visibility)GetValue(ShowMerchantInfoProperty); }
            set { SetValue(ShowMerchantInfoProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ShowMerchantInfo.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowMerchantInfoProperty =
            DependencyProperty.Register("ShowMerchantInfo", typeof(Visibility), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnShowMerchantInfoChanged));

        private static void OnShowMerchantInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// 判断当前商户类型
        /// </summary>
        public bool IsSolbeVioMerchant
        {
            get { return (bool)GetValue(IsSolbeVioMerchantProperty); }
            set { SetValue(IsSolbeVioMerchantProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsSolbeVioMerchant.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSolbeVioMerchantProperty =
            DependencyProperty.Register("IsSolbeVioMerchant", typeof(bool), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnIsSolbeVioMerchantChanged));

        private static void OnIsSolbeVioMerchantChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 商户信息外边距
        /// </summary>
        public Thickness InfoMargin
        {
            get { return (Thickness)GetValue(InfoMarginProperty); }
            set { SetValue(InfoMarginProperty, value); }
        }

        // Using a DependencyProperty as the backing store for InfoMargin.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InfoMarginProperty =
            DependencyProperty.Register("InfoMargin", typeof(Thickness), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnInfoMarginChanged));

        private static void OnInfoMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// 微店二维码图片地址
        /// </summary>
        public ImageSource WeiDianUrl
        {
            get { return (ImageSource)GetValue(WeiDianUrlProperty); }
            set { SetValue(WeiDianUrlProperty, value); }
        }

        // Using a DependencyProperty as the backing store for WeiDianUrl.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty WeiDianUrlProperty =
            DependencyProperty.Register("WeiDianUrl", typeof(ImageSource), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnWeiDianUrlChanged));

        private static void OnWeiDianUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// 商家电话
        /// </summary>
        public string SupportTel
        {
            get { return (string)GetValue(SupportTelProperty); }
            set { SetValue(SupportTelProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SupportTel.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SupportTelProperty =
            DependencyProperty.Register("SupportTel", typeof(string), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnSupportTelChanged));

        private static void OnSupportTelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        public ImageSource SelectSource
        {
            get { return (ImageSource)GetValue(SelectSourceProperty); }
            set { SetValue(SelectSourceProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectSourceProperty =
            DependencyProperty.Register("SelectSource", typeof(ImageSource), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnSourceChanged));

        /// <summary>
        /// Runs whenever SelectSource changes to a different value, whether the change comes from
        /// the buttons, the timer or a new SourceList.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollCombineImagesControl obj = d as ScrollCombineImagesControl;
            if (obj != null)
            {
                // When img has no explicit Width, Stretch is left as it is, because there is
                // nothing to compare the image against.
                if (obj.SelectSource != null && !double.IsNaN(obj.img.Width) && !double.IsNaN(obj.img.ActualHeight))
                {
                    // Images that fit the box are shown at native size, and larger ones are scaled
                    // down keeping their aspect ratio. With img at 400x300, a 320x240 image gets
                    // None and an 800x600 image gets Uniform. If img.Height is unset (NaN), the
                    // height test is false, so Uniform is chosen.
                    if (obj.SelectSource.Width <= obj.img.Width && obj.SelectSource.Height <= obj.img.Height)
                    {
                        obj.img.Stretch = Stretch.None;
                    }
                    else
                    {
                        obj.img.Stretch = Stretch.Uniform;
                    }

                }

                // Replays the "sb" resource on every change, including a change to null.
                // FindResource throws if no resource with that key is found.
                obj.BeginStoryboard(obj.FindResource("sb") as Storyboard);
            }
        }

        /// <summary>
        /// Only assigning a new list raises OnSourceListChanged. Adding or removing items in the
        /// current list does not reset the selection.
        /// </summary>
        public List<ImageSource> SourceList
        {
            get { return (List<ImageSource>)GetValue(SourceListProperty); }
            set { SetValue(SourceListProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SourceList.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SourceListProperty =
            DependencyProperty.Register("SourceList", typeof(List<ImageSource>), typeof(ScrollCombineImagesControl), new PropertyMetadata(OnSourceListChanged));

        private static void OnSourceListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollCombineImagesControl obj = d as ScrollCombineImagesControl;
            if (obj != null)
            {
                // A null or empty list gives a null selection. If the first item equals the
                // current SelectSource, the property does not change, so OnSourceChanged and the
                // storyboard do not run.
                obj.SelectSource = obj.SourceList != null ? obj.SourceList.FirstOrDefault() : null;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //停止自动滚动
            timer.IsEnabled = false;
            timer.Stop();
            if (SourceList != null)
            {
                // IndexOf returns the first matching entry, or -1 when SelectSource is null or not
                // in the list.
                var index = SourceList.IndexOf(SelectSource);
                // Steps back only from a position after the first. Position 0 or -1 wraps to the
                // end: in a three-image list, index 2 goes to 1 and index 0 goes to 2. An empty
                // list yields null.
                if (index > 0)
                {
                    index--;
                    SelectSource = SourceList[index];
                    // Stepping back shows the merchant panel, and wrapping to the last image hides
                    // it.
                    merchantInfo.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    SelectSource = SourceList.LastOrDefault();
                    merchantInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            // Stop followed by Start restarts the countdown, so the next automatic step comes a
            // full Interval after this click.
            timer.Start();
            //重新自动滚动
            timer.IsEnabled = true;
        }

        private void Button_Right_Click(object sender, RoutedEventArgs e)
        {
            //停止自动滚动
            timer.Stop();
            timer.IsEnabled = false;
            if (SourceList != null)
            {
                var index = SourceList.IndexOf(SelectSource);
                // A selection of -1 passes this test and lands on the first image. With three
                // images, index 2 fails it and wraps to index 0, and an empty list gives null.
                // Because IndexOf returns the first match, a list A, B, A cycles only between A
                // and B.
                if (index + 1 < SourceList.Count)
                {
                    index++;
                    SelectSource = SourceList[index];
                    // The merchant panel is hidden on every forward step and shown only after
                    // wrapping back to the first image.
                    merchantInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    SelectSource = SourceList.FirstOrDefault();
                    merchantInfo.Visibility = System.Windows.Visibility.Visible;
                }
            }
            timer.Start();
            //重新自动滚动
            timer.IsEnabled = true;
        }
    }
}
