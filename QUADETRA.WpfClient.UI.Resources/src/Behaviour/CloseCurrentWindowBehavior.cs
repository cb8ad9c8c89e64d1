/*
 * Closes the window it is attached to when the bound IsCloseWindow property turns true, so a view
 * model can close its view through a binding instead of holding a reference to the window.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    public class CloseCurrentWindowBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        public bool IsCloseWindow ///在cs中代表依赖属性，供绑定使用
        {
            get { return (bool)GetValue(IsCloseWindowProperty); }
            set { SetValue(IsCloseWindowProperty, value); }
        }


        public static readonly DependencyProperty IsCloseWindowProperty =  ////建议依赖属性为静态，以供类中所有实例共享
        DependencyProperty.Register("IsCloseWindow", typeof(bool), typeof(CloseCurrentWindowBehavior),
        new PropertyMetadata(false, new PropertyChangedCallback(OnCloseChanged)));


        private static void OnCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)  ////当依赖属性被赋值时，此函数将会被调用
        {
            CloseCurrentWindowBehavior behavior = d as CloseCurrentWindowBehavior;///赋予获得该依赖属性的类对象
            // Only a change to true closes the window. The callback runs only when the value
            // changes, so a second close request needs the property set back to false first.
            if (behavior.IsCloseWindow)  ///如果窗各请求关闭，则调用依据绑定属性定义的view层窗各关闭算法
            {
                behavior.AssociatedObject.Close();
            }
        }
    }

}
