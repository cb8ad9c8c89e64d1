/*
 * Pop-up notice bound to itself for its text and position, which it closes by playing the
 * Notice_WinCloseStry storyboard. CloseWinCloseStry starts a background task that waits five
 * seconds and then starts that storyboard on the UI thread, unless the close or open button has
 * already cleared Timebo. The CloseWin overload that takes EventArgs closes the window outright.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Kitchen.Win.Wins
{
    /// <summary>
    /// NoticeWin.xaml 的交互逻辑
    /// </summary>
    public partial class NoticeWin : Window
    {
        /// <summary>
        /// 传菜提示窗口行为 0：打开点菜界面  1：打开传菜界面  2：打开外卖界面  3：打开历史界面  4：关闭窗口  
        /// </summary>
        public int Action { get; set; }
        /// <summary>
        /// 传来的Json文件
        /// </summary>
        public string Json { get; set; }

        public double WinWidth { get; set; }
        /// <summary>
        /// 左边间距
        /// </summary>
        public double LeftWidth { get; set; }

        public event System.Action<int, string> OpenNotice;
        /// <summary>
        /// 窗口提示文本
        /// </summary>
        public string NoticeText
        {
            get { return _NoticeText; }
            set { _NoticeText = value; }
        }
        private string _NoticeText = "无提示文本";

        /// <summary>
        /// Held by each NoticeWin on its own. Closing one of them stops the automatic close for
        /// that window only.
        /// </summary>
        private bool Timebo = true; //自动关闭线程标识

        /// <summary>
        /// WinWidth and LeftWidth do not notify, so they are set before DataContext is assigned,
        /// and bindings read the final values.
        /// </summary>
        public NoticeWin()
        {
            WinWidth = SystemParameters.PrimaryScreenWidth;
            // Leaves 310 units on the right edge of the screen; a 1920-wide primary screen gives
            // 1610.
            LeftWidth = WinWidth - 310;
            InitializeComponent();
            this.DataContext = this;
        }

        //设置动画监听器
        private void CloseWin(object sender, EventArgs e)
        {
            this.Close();
        }

        //新线程控制窗口关闭
        private void CloseWinCloseStry(object sender, EventArgs e)
        {
            // The wait runs on a thread-pool task so the UI thread is not blocked for five
            // seconds.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    System.Threading.Thread.Sleep(5000);
                    // Checked after the wait, so a button press within the five seconds stops the
                    // timer from starting the close storyboard a second time.
                    if (Timebo)
                    {
                        // The storyboard is a window resource and must be started on the UI
                        // thread, so it is queued through the window's Dispatcher.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            //打开关闭窗口动画
                            (this.FindResource("Notice_WinCloseStry") as Storyboard).Begin();
                        }));
                    }
                }
                catch (Exception ex)
                {
                    // Rethrows the error on the application's UI thread, so it shows up there
                    // instead of being lost inside the task.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        throw ex;//异常抛给调用者
                    }));
                }
            });
        }

        //点击关闭按钮触发
        private void CloseWin(object sender, MouseButtonEventArgs e)
        {

            Timebo = false;//取消监听关闭窗口线程
            (this.FindResource("Notice_WinCloseStry") as Storyboard).Begin();

        }

        //点击启动按钮触发
        private void Open(object sender, RoutedEventArgs e)
        {
            // Works like the close button: it stops the timer and plays the close storyboard.
            Timebo = false;//取消监听关闭窗口线程
            (this.FindResource("Notice_WinCloseStry") as Storyboard).Begin();
        }

    }
}
