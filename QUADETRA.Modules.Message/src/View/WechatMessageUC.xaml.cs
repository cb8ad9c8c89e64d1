/*
 * Chat message view that links itself and its view model both ways. Setting DataSource stores the
 * view model as the DataContext and hands this control back as the view model's IWechatMessage,
 * through which ShowChatWindow is reached. Each Loaded event calls ShowWeChatMsg with "1". The
 * remaining handlers drive an image popup and pass an audio path from a button's Tag to an
 * external player command.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WpfClient.Moudlues.Message.ViewModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;

namespace WpfClient.Moudlues.Message.View
{
    [Export]
    [Export("WechatMessageUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Any)]
    public partial class WechatMessageUC : UserControl, IWechatMessage
    {
        public WechatMessageUC()
        {
            InitializeComponent();

            Loaded += OnLoaded;

        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            this.DataSource.ShowWeChatMsg("1");
        }

        [Import]
        public WechatMessageViewModel DataSource
        {
            get
            {
                return DataContext as WechatMessageViewModel;
            }
            set
            {
                DataContext = value;

                // Gives the view model a reference back to this view for calls such as
                // ShowChatWindow.
                this.DataSource.WechatMessage = this;
            }
        }




        /// <summary>
        /// 显示聊天界面 
        /// </summary>
        public void ShowChatWindow()
        {

            brrollback.Visibility = Visibility.Visible;

        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            ImgPopup.IsOpen = !ImgPopup.IsOpen;
        }

        private void SmallImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var image = sender as Image;
                if (image == null) return;

                // Rebuilds the large image from the clicked thumbnail's source string; any failure
                // is swallowed and leaves the popup as it was.
                BigImg.Source = new BitmapImage(new Uri(image.Source.ToString(), UriKind.RelativeOrAbsolute));
                ImgPopup.IsOpen = true;
            }
            catch (Exception)
            {
            }




        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {


                ImgPopup.IsOpen = false;
                var button = sender as Button;

                if (button == null) return;
                if (button.Tag == null) return;

                //播放微信语音文件
                string url = "ffplay\\ffplay -autoexit -nodisp \"" + button.Tag.ToString().Replace("\"", "") + "\"";

                // Double quotes are removed from the Tag path so that it stays one quoted argument
                // of the player command; any error is swallowed.
                StartProgram.ExecuteProcess("播放微信语音", url, false, 1000);
            }
            catch (Exception)
            {
            }
        }
    }
}
