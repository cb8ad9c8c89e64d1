/*
 * Opens a window when a bound IsShow flag turns true. The change callback checks the flag, shows
 * the window through ShowWindow, then sets IsShow back to false so the next true is again a
 * change. The window comes from the WindowIntance factory if one is set, otherwise from loading
 * WindowUri. It receives the behavior's DataContext and is then shown modally or not, according to
 * IsShowModel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;

namespace LorveZo.Tool.DataTool
{
    /// <summary>
    /// 弹出窗口的行为类
    /// </summary>
    public class ShowWindowBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// 定义控制窗体是否显示属性
        /// </summary>
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), typeof(ShowWindowBehavior),
            new PropertyMetadata(false, IsShowChanged));


        /// <summary>
        /// w窗体对象属性
        /// </summary>
        private Window window;

        /// <summary>
        /// 定义自定义窗体实例属性，得到继承于window的窗体对象
        /// </summary>
        public static readonly DependencyProperty WindowIntanceProperty =
            DependencyProperty.Register("WindowIntance", typeof(Func<Window>), typeof(ShowWindowBehavior), null);
        
        /// <summary>
        /// 定义窗体显示模式属性
        /// </summary>
        public static readonly DependencyProperty IsShowModelProperty =
            DependencyProperty.Register("IsShowModel", typeof(bool), typeof(ShowWindowBehavior), new PropertyMetadata(true));
        /// <summary>
        /// 定义窗体绑定属性
        /// </summary>
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(ShowWindowBehavior), null);
        /// <summary>
        /// 定义窗体的uri属性
        /// </summary>
        public static readonly DependencyProperty WindowUriProperty =
            DependencyProperty.Register("WindowUri", typeof(Uri), typeof(ShowWindowBehavior), null);

        /// <summary>
        /// 定义是否显示属性改变的行为方法
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="e"></param>
        private static void IsShowChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            ShowWindowBehavior behavior = dependencyObject as ShowWindowBehavior;
            // Returns early in the designer, so a flag set in XAML never opens windows at design
            // time.
            if (behavior == null || DesignerProperties.GetIsInDesignMode(behavior))
            {
                return;
            }
            // Setting IsShow back to false re-enters this callback with false, and the IsShow
            // check makes that second call return without showing anything. For a modal window the
            // reset happens only after ShowDialog returns, when the dialog has closed.
            if (behavior.IsShow)
                behavior.OnShowChanged((bool)e.NewValue);
            behavior.IsShow = false;
        }

        /// <summary>
        /// 显示窗体的行为方法
        /// </summary>
        /// <param name="isShow"></param>
        private void OnShowChanged(bool isShow)
        {
            // Nothing is shown until the behavior is attached to an element.
            if (AssociatedObject == null) return;

            if (isShow)
            {
                ShowWindow();
            }
        }
        /// <summary>
        /// 定义窗体对象属性，显示继承于window的窗体对象
        /// </summary>
        public Func<Window> WindowIntance
        {
            get { return (Func<Window>)GetValue(WindowIntanceProperty); }
            set { SetValue(WindowIntanceProperty, value); }
        }
        /// <summary>
        /// 自定义窗体
        /// </summary>
        private void ShowWindow()
        {
            //初始化窗体
            window = WindowIntance != null ? WindowIntance() : (Window)Application.LoadComponent(WindowUri);     
            // Null here comes from a factory that returned null; a URI whose root is not a Window
            // makes the cast above throw instead.
            if (window == null) return;    
            // 设置window的DataContext属性        
            window.DataContext = DataContext;
            //是否模式显示，用户无法处理父窗口，只有关闭此窗口后用户才能继续处理父窗口
            if (IsShowModel)
            {
                // ShowDialog blocks until the window closes, while Show returns at once.
                window.ShowDialog();
            }
            else
            {
                //非模式窗口显示，用户可以对父窗口进行条件操作
                window.Show();
            }
        }
        /// <summary>
        /// 是否显示窗体
        /// </summary>
        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set { SetValue(IsShowProperty, value); }
        }
        /// <summary>
        /// 是否显示模式，用户无法处理父窗口，只有关闭此窗口后用户才能继续处理父窗口
        /// </summary>
        public bool IsShowModel
        {
            // Defaults to true through the property metadata, so windows open modally unless a
            // binding sets this to false.
            get { return (bool)GetValue(IsShowModelProperty); }
            set { SetValue(IsShowModelProperty, value); }
        }
        /// <summary>
        /// 窗口绑定属性设定
        /// </summary>
        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }
        /// <summary>
        /// 窗口的uri属性
        /// </summary>
        public Uri WindowUri
        {
            get { return (Uri)GetValue(WindowUriProperty); }
            set { SetValue(WindowUriProperty, value); }
        }
    }
}
