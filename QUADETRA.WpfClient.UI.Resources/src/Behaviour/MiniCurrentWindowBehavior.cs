/*
 * Minimizes the window it is attached to when the bound IsMiniWindow property becomes true,
 * letting a view model minimize its view through a binding.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    public class MiniCurrentWindowBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

        }

        public bool IsMiniWindow ///在cs中代表依赖属性，供绑定使用
        {
            get { return (bool)GetValue(IsMiniWindowProperty); }
            set { SetValue(IsMiniWindowProperty, value); }
        }


        public static readonly DependencyProperty IsMiniWindowProperty =  ////建议依赖属性为静态，以供类中所有实例共享
        DependencyProperty.Register("IsMiniWindow", typeof(bool), typeof(MiniCurrentWindowBehavior),
        new PropertyMetadata(false, new PropertyChangedCallback(OnCloseChanged)));


        private static void OnCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)  ////当依赖属性被赋值时，此函数将会被调用
        {
            MiniCurrentWindowBehavior behavior = d as MiniCurrentWindowBehavior;///赋予获得该依赖属性的类对象
            // The callback runs only on a change. Restoring the window does not reset the
            // property, so a later request needs it set back to false first.
            if (behavior.IsMiniWindow)  ///如果请求最小化，则将窗体最小化
            {
                behavior.AssociatedObject.WindowState = System.Windows.WindowState.Minimized;
            }
        }
    }

}
