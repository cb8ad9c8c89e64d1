/*
 * One lazily created second-screen window is shared through Instance. Closing it detaches the
 * camera feed and clears Instance, so the next access builds a new window, since a closed WPF
 * window cannot be shown again. Video loops by rewinding when it ends.
 */
using System;
using System.IO;
using System.Windows;
using AForge.Video;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.CommonWindow.View
{
    /// <summary>
    /// 客显第二屏窗口：整个程序只有一个（Instance），显示订单、收款信息、轮播图片、视频和付款摄像头画面
    /// </summary>
    public partial class SecondScreenWin : Window
    {
        private static SecondScreenWin _instance;

        /// <summary>
        /// 第二屏窗口，第一次取时创建
        /// </summary>
        public static SecondScreenWin Instance
        {
            get
            {
                // No lock is taken; WPF windows must be created on a UI thread.
                if (_instance == null)
                {
                    _instance = new SecondScreenWin();
                }
                return _instance;
            }
        }

        public SecondScreenWin()
        {
            InitializeComponent();
            Closed += (s, e) =>
            {
                // Detaches the camera source from the player when the window closes.
                cameraPlayer.VideoSource = null;
                // The shared field is cleared only if it still points to this window, because the
                // public constructor can build other windows whose closing must not drop Instance.
                if (_instance == this)
                {
                    _instance = null;
                }
            };
        }

        /// <summary>
        /// 循环播放 HwbVideo 目录下的视频 SystemValue.HwbVideoName
        /// </summary>
        public void PlayMedia()
        {
            // With no video name set, nothing is played.
            if (string.IsNullOrEmpty(SystemValue.HwbVideoName)) return;
            // The path is built from the current working directory, which is not necessarily the
            // executable's folder.
            string path = Path.Combine(Environment.CurrentDirectory, "HwbVideo", SystemValue.HwbVideoName);
            mediaPlayer.Source = new Uri(path, UriKind.Absolute);
            mediaPlayer.Play();
        }

        private void MediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding and playing again makes the video loop without end.
            mediaPlayer.Position = TimeSpan.Zero;
            mediaPlayer.Play();
        }

        /// <summary>
        /// 在第二屏显示收银摄像头的画面，让顾客看到付款码是否对准
        /// </summary>
        public void ShareCamera(IVideoSource videoSource)
        {
            cameraPlayer.VideoSource = videoSource;
        }
    }
}
