/*
 * Cycles through the images in SourceList one at a time, like ScrollCombineImagesControl but
 * without a merchant panel. A DispatcherTimer started on Loaded and stopped on Unloaded advances
 * every Interval seconds through the next-button handler. Assigning SourceList selects its first
 * image. Each SelectSource change sets img's Stretch and replays the "sb" storyboard. Both buttons
 * pause the timer while they move the selection with wrap-around, then restart it.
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
    public partial class ScrollImagesControl : UserControl
    {
        DispatcherTimer timer;
        public ScrollImagesControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(ScrollImagesControl_Loaded);
            timer = new DispatcherTimer();
            // Interval is in whole seconds. With the default of 5, the timer ticks every 5 seconds
            // until OnIntervalChanged replaces the period.
            timer.Interval = new TimeSpan(0, 0, Interval);
            timer.Tick += new EventHandler(Timer_Tick);
            this.Unloaded += new RoutedEventHandler(ScrollImagesControl_Unloaded);
        }

        void ScrollImagesControl_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer.IsEnabled = false;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (timer.IsEnabled)
            {
                // Goes through the next-button handler, which never reads its event args, so null
                // is passed.
                Button_Right_Click(sender, null);
            }
        }
        void ScrollImagesControl_Loaded(object sender, RoutedEventArgs e)
        {
            //开启自动滚动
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
            DependencyProperty.Register("Interval", typeof(int), typeof(ScrollImagesControl), new PropertyMetadata(5, OnIntervalChanged));

        private static void OnIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollImagesControl obj = d as ScrollImagesControl;
            if (obj != null)
            {
                obj.timer.Interval = new TimeSpan(0, 0, obj.Interval);
            }
        }
        public ImageSource SelectSource
        {
            get { return (ImageSource)GetValue(SelectSourceProperty); }
            set { SetValue(SelectSourceProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectSourceProperty =
            DependencyProperty.Register("SelectSource", typeof(ImageSource), typeof(ScrollImagesControl), new PropertyMetadata(OnSourceChanged));

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollImagesControl obj = d as ScrollImagesControl;
            if (obj != null)
            {
                // Without an explicit img.Width, the current Stretch is kept. An unset img.Height
                // makes the fit test below false, which selects Uniform.
                if (obj.SelectSource != null && !double.IsNaN(obj.img.Width) && !double.IsNaN(obj.img.ActualHeight))
                {
                    // Images that fit are shown unscaled, and larger ones shrink uniformly. For a
                    // 200x200 img, a 150x100 image gets None and a 300x150 image gets Uniform.
                    if (obj.SelectSource.Width <= obj.img.Width && obj.SelectSource.Height <= obj.img.Height)
                    {
                        obj.img.Stretch = Stretch.None;
                    }
                    else
                    {
                        obj.img.Stretch = Stretch.Uniform;
                    }

                }

                // The storyboard replays on every selection change, also when the selection
                // becomes null.
                obj.BeginStoryboard(obj.FindResource("sb") as Storyboard);
            }
        }

        public List<ImageSource> SourceList
        {
            get { return (List<ImageSource>)GetValue(SourceListProperty); }
            set { SetValue(SourceListProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SourceList.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SourceListProperty =
            DependencyProperty.Register("SourceList", typeof(List<ImageSource>), typeof(ScrollImagesControl), new PropertyMetadata(OnSourceListChanged));

        private static void OnSourceListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollImagesControl obj = d as ScrollImagesControl;
            if (obj != null)
            {
                // Only a newly assigned list reaches this handler. A null or empty list clears the
                // selection. If the first item equals the current one, SelectSource stays
                // unchanged, so no animation runs.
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
                var index = SourceList.IndexOf(SelectSource);
                // Index 0, or -1 when the selection is not in the list, wraps to the last image.
                // With four images, index 3 steps to 2.
                if (index > 0)
                {
                    index--;
                    SelectSource = SourceList[index];
                }
                else
                {
                    SelectSource = SourceList.LastOrDefault();
                }
            }
            //重新自动滚动
            timer.Start();
            timer.IsEnabled = true;
        }

        /// <summary>
        /// Serves as the next step for both the button and the timer. Stopping and later restarting
        /// the timer means the next automatic step comes a full Interval after this one.
        /// </summary>
        private void Button_Right_Click(object sender, RoutedEventArgs e)
        {
            //停止自动滚动
            timer.Stop();
            timer.IsEnabled = false;
            if (SourceList != null)
            {
                var index = SourceList.IndexOf(SelectSource);
                // Index -1 passes this test and selects the first image, while the last index
                // fails it and wraps to the first. IndexOf returns the first match, so duplicate
                // images shorten the cycle.
                if (index + 1 < SourceList.Count)
                {
                    index++;
                    SelectSource = SourceList[index];
                }
                else
                {
                    SelectSource = SourceList.FirstOrDefault();
                }
            }
            //重新自动滚动
            timer.Start();
            timer.IsEnabled = true;
        }
    }
}
