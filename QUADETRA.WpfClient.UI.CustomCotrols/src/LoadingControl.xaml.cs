using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// LoadingControl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingControl : UserControl
    {
        public LoadingControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 加载动画的颜色
        /// </summary>
        public Brush Color
        {
            // Defaults to Brushes.Red, a frozen shared brush, when nothing is set.
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Color.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(LoadingControl), new PropertyMetadata(Brushes.Red));

        /// <summary>
        /// 加载动画一个图形的宽度和高度/2
        /// 加载动画宽度和高度的一半
        /// 如果设为5，则单个图形的大小为10X10
        /// 默认为：5X5
        /// </summary>
        public int WidthHeight
        {
            // Stored as an int, so only whole sizes are possible. When unset it is 5.
            get { return (int)GetValue(WidthHeightProperty); }
            set { SetValue(WidthHeightProperty, value); }
        }

        // Using a DependencyProperty as the backing store for WidthHeight.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty WidthHeightProperty =
            DependencyProperty.Register("WidthHeight", typeof(int), typeof(LoadingControl), new PropertyMetadata(5));
        public Visibility ShowLoadingMsg
        {
            // Defaults to Collapsed, so the loading message stays hidden unless a caller sets
            // Visible.
            get { return (Visibility)GetValue(ShowLoadingMsgProperty); }
            set { SetValue(ShowLoadingMsgProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ShowLoadingMsg.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowLoadingMsgProperty =
            DependencyProperty.Register("ShowLoadingMsg", typeof(Visibility), typeof(LoadingControl), new PropertyMetadata(Visibility.Collapsed));
    }
}
