/*
 * Main window of the client. Once it has loaded, it stores itself in the static homeMainWin,
 * starts Sys's timer and socket, loads the order counts and overtime data into the shared Datas
 * instance, and selects the not-cooking page. It also hosts the prompt banner, the news bell and
 * list, the setup window and the version label. Closing it ends the whole process.
 */
using Kitchen.Sockets;
using Kitchen.View.UI;
using Kitchen.Win.UIHande;
using System;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Kitchen.Win.Wins
{
    /// <summary>
    /// HomeMainWin.xaml 的交互逻辑
    /// </summary>
    public partial class HomeMainWin : Window
    {
        ServiceHost host;

        /// <summary>
        /// Set only when Loaded fires, so it is null until the first main window has finished
        /// loading.
        /// </summary>
        public static HomeMainWin homeMainWin;

        public HomeMainWin()
        {
            InitializeComponent();
            this.Loaded += (s1, e1) =>
            {
                homeMainWin = this;

                //打开系统时间更新状态
                Sys.OpenTime();
                Sys.OpenSocket();

                // The counts are loaded before the page is selected, so the page already has its
                // status data when it first appears.
                Datas.UIDate.CookingStatusCuont = Datas.UIDate.SysuiData.GetOrederDishesCount(Datas.UIDate.IsKichenSQL); //获取订单数量数据

                Datas.UIDate.SysuiData.ArrangementOvertimeData();// 整理超时数据

                Datas.UIDate.HomeMainWinSelectedPage = Datas.UIDate.NCP;
            };
            Closing += (s1, e1) =>
            {
                // Ends the process with exit code 0 as soon as closing starts, which takes any
                // other open windows and background work down with it.
                System.Environment.Exit(0);
            };

            // Reads PrintDriveService.Instance only for the effect of reading it during
            // construction; the value itself is not kept.
            object printDrive = Command.Com.PrintDriveService.Instance;

            GetCurrentVersion();
        }



        private void Esc_Click(object sender, MouseButtonEventArgs e)
        {
            // Only OK closes the window, and that leads to the process exit in the Closing
            // handler.
            if (MessageBox.Show("是否退出传菜系统？", "系统提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                this.Close();
        }

        /// <summary>
        /// 打开提示信息界面
        /// </summary>
        /// <param name="_Described">提示信息内容</param>
        public void OpenPrompt(string _Described)
        {
            // Sets the text and colour before the storyboard starts, so the banner is already
            // filled in when it slides in.
            Prompt_Text.Text = _Described;
            Prompt_Bor.Background = new System.Windows.Media.SolidColorBrush(PublicHande.ToColor("#CC000000"));
            Prompt_Bor.Visibility = Visibility.Visible;
            (FindResource("Prompt_BorStoryBeginMargin") as System.Windows.Media.Animation.Storyboard).Begin();
        }
        /// <summary>
        /// 打开提示信息界面
        /// </summary>
        /// <param name="_Described">提示信息内容</param>
        /// <param name="_Colour">提示信息界面背景色默认#CCFF0000</param>
        public void OpenPrompt(string _Described, string _Colour = "#CCFF0000")
        {
            // A call with one argument binds to the one-parameter overload above, because C#
            // prefers a candidate that needs no default. This version therefore runs only when a
            // colour is passed, and that call path never uses its default.
            Prompt_Text.Text = _Described;
            Prompt_Bor.Background = new System.Windows.Media.SolidColorBrush(PublicHande.ToColor(_Colour));
            Prompt_Bor.Visibility = Visibility.Visible;
            (FindResource("Prompt_BorStoryBeginMargin") as System.Windows.Media.Animation.Storyboard).Begin();
        }


        /// <summary>
        /// 铃铛动画监听，调用开始消息动画
        /// </summary>
        private void ThicknessAnimation_Completed(object sender, EventArgs e)
        {
            // Reading NewsCount queries SysuiData again. The bell storyboard starts only when the
            // count is at least 1.
            if (Datas.UIDate.NewsCount >= 1)
                (FindResource("Bell_SB") as System.Windows.Media.Animation.Storyboard).Begin();
        }

        /// <summary>
        /// 右上角铃铛点击事件打开消息列表
        /// </summary>
        private void News_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Acts as a toggle. Opening loads a fresh list from SysuiData, and collapsing the
            // panel empties the shared list in place.
            if (News_Bor.Visibility == Visibility.Collapsed)
            {
                News_Bor.Visibility = Visibility.Visible;
                Datas.UIDate.NewsList = Datas.UIDate.SysuiData.GetNewsList();//查询消息数据源
            }
            else
            {
                News_Bor.Visibility = Visibility.Collapsed;
                Datas.UIDate.NewsList.Clear();
            }
        }

        private void SetUp_Click(object sender, MouseButtonEventArgs e)
        {
            var swin = new SetUpWin();
            // As the owner, this window keeps the setup window above it, and closing this window
            // also closes the setup window.
            swin.Owner = this;
            swin.Show();
        }

        void GetCurrentVersion()
        {
            // The built-in label is shown unless wpfVersion.txt in the current directory holds 1
            // to 4 characters. For example, "V3.8" is used, while "V3.10" has five characters and
            // is ignored.
            runName.Text = "V3.7";
            string fileName = string.Format("{0}\\wpfVersion.txt", Environment.CurrentDirectory);
            if (!File.Exists(fileName)) return;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open))
                {
                    StreamReader reader = new StreamReader(stream);
                    string regional = reader.ReadToEnd();
                    if (regional.Length > 0 && regional.Length < 5)
                    {
                        runName.Text = regional;
                    }
                }
            }
            catch (Exception) { }

        }
    }
}
