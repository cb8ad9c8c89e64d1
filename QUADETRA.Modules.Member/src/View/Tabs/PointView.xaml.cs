/*
 * Code-behind for a user control that registers three attached properties (icon text, icon size
 * and icon margin) with PointView as the owner type, each with a static getter and setter. Its two
 * event handlers both move keyboard focus to the tbxPoint text box: one when the control finishes
 * loading and one when rdbGive is checked.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfClient.Modules.Member.View.Tabs
{
    /// <summary>
    /// PointView.xaml 的交互逻辑
    /// </summary>
    public partial class PointView : UserControl
    {
        #region
        /// <summary>
        /// The default is an empty string, so GetFIcon returns "" rather than null on an element
        /// where the property was never set.
        /// </summary>
        public static readonly DependencyProperty FIconProperty =
            DependencyProperty.RegisterAttached("FIcon", typeof(string), typeof(PointView),
            new FrameworkPropertyMetadata(""));


        /// <summary>
        /// The default is written as 12.0 because the default value's type must match
        /// typeof(double); an int literal would fail registration.
        /// </summary>
        public static readonly DependencyProperty FIconSizeProperty =
            DependencyProperty.RegisterAttached("FIconSize", typeof(double), typeof(PointView),
            new FrameworkPropertyMetadata(12.0));

        public static readonly DependencyProperty FIconMarginProperty =
            DependencyProperty.RegisterAttached("FIconMargin", typeof(Thickness), typeof(PointView),
            new FrameworkPropertyMetadata(null));



        public static string GetFIcon(DependencyObject d)
        {
            return (string)d.GetValue(FIconProperty);
        }

        public static void SetFIcon(DependencyObject obj, string value)
        {
            obj.SetValue(FIconProperty, value);
        }




        public static double GetFIconSize(DependencyObject d)
        {
            return (double)d.GetValue(FIconSizeProperty);
        }

        public static void SetFIconSize(DependencyObject obj, double value)
        {
            obj.SetValue(FIconSizeProperty, value);
        }




        public static Thickness GetFIconMargin(DependencyObject d)
        {
            return (Thickness)d.GetValue(FIconMarginProperty);
        }

        public static void SetFIconMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(FIconMarginProperty, value);
        }
        #endregion



        public PointView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Checking rdbGive puts the caret back in tbxPoint, so the user can type a value without
        /// clicking the box first.
        /// </summary>
        private void rdbGive_Checked(object sender, RoutedEventArgs e)
        {
            tbxPoint.Focus();
        }

        /// <summary>
        /// Focus is set here rather than in the constructor because elements can only take focus
        /// once they are loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbxPoint.Focus();
        }


    }
}
