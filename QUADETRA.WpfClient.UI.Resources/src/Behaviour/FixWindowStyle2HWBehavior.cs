/*
 * Sizes and centres the window hosting a UserControl once the control has loaded. The window
 * becomes 20 units wider and 40 taller than the control's Width and Height. It is then positioned
 * so the control's own half-size is measured from the centre of the primary screen. FixHeight and
 * FixWidth are dependency properties with a default of 0 and empty change callbacks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WpfClient.UI.Resources.Converter;

namespace WpfClient.UI.Resources.Behaviour
{
    public class FixWindowStyle2HWBehavior : Behavior<UserControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender,RoutedEventArgs e)
        {
            var Window = this.AssociatedObject.GetAncestor<Window>();
            // No hosting window is found when the control is not inside one, and then nothing is
            // changed.
            if(Window==null || this.AssociatedObject==null ) return;


            // The control needs an explicit Width and Height; an unset size is NaN, which carries
            // into the window size and position.
            Window.Width = this.AssociatedObject.Width + 20;
            Window.Height = this.AssociatedObject.Height + 40;
            

            // Example: a 600x400 control on a 1920x1080 screen gives a 620x440 window at Left 660,
            // Top 340.
            Window.Left = SystemParameters.PrimaryScreenWidth/2 - (this.AssociatedObject.Width/2);
            Window.Top = SystemParameters.PrimaryScreenHeight/2 - (this.AssociatedObject.Height/2);
        }



        public double FixHeight
        {
            get { return (double)GetValue(FixHeightProperty); }
            set { SetValue(FixHeightProperty, value); }
        }


        public static readonly DependencyProperty FixHeightProperty = DependencyProperty.Register("FixHeight", typeof(double), typeof(FixWindowStyle2HWBehavior), new PropertyMetadata(0.00, OnHeightChanged));

        static void OnHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }

        public double FixWidth
        {
            get { return (double)GetValue(FixWidthProperty); }
            set { SetValue(FixWidthProperty, value); }
        }


        public static readonly DependencyProperty FixWidthProperty = DependencyProperty.Register("FixWidth", typeof(double), typeof(FixWindowStyle2HWBehavior), new PropertyMetadata(0.00, OnWidthChanged));

        static void OnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }
    }
}
