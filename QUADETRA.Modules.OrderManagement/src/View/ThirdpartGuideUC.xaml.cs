/*
 * A guide page, shared as one instance per MEF container, that shows two bundled images in a
 * scrolling image control and offers one button whose caption depends on
 * SystemValue.ThirdpartGotoType. Init must be called to set that caption. Clicking the button
 * publishes a GoToTipSite message through the Prism event aggregator, carrying the same type value
 * as its parameter, so eventAggregator has to be assigned before the first click.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// 第三方引导页
    /// </summary>
    //Export("ThirdpartGuideUC", typeof(object))："ThirdpartGuideUC"命名名称
    //PartCreationPolicy(CreationPolicy.Shared)：线程内唯一实例
    [Export, Export("ThirdpartGuideUC", typeof(object)), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class ThirdpartGuideUC
    {
        /// <summary>
        /// The host must set this before any click, because the click handler publishes through it.
        /// </summary>
        public IEventAggregator eventAggregator;

        public ThirdpartGuideUC()
		{
			InitializeComponent();

            // The list is created before the images are added, and the first image is selected so
            // the control opens on it.
            this.scrollImgCoutrol.SourceList = new System.Collections.Generic.List<ImageSource>();
            ImageSource thirdpart_01 = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/QUADETRA.Modules.OrderManagement;component/Resources/Images/thirdpart_01.png"));
            this.scrollImgCoutrol.SourceList.Add(thirdpart_01);
            ImageSource thirdpart_02 = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/QUADETRA.Modules.OrderManagement;component/Resources/Images/thirdpart_02.png"));
            this.scrollImgCoutrol.SourceList.Add(thirdpart_02);
            this.scrollImgCoutrol.SelectSource = thirdpart_01;
        }

        private void btnGoto_Click(object sender, RoutedEventArgs e)
        {
            var wpfClientMessageEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            var orderMessage = new WpfClientMessageEventArg("GoToTipSite");
            orderMessage.MessageData.Param = SystemValue.ThirdpartGotoType;
            wpfClientMessageEvent.Publish(orderMessage);
        }

        public void Init()
        {
            try
            {
                // Any code other than these five leaves the button's caption unchanged from its
                // XAML or previous value.
                switch (SystemValue.ThirdpartGotoType)
                {
                    case "thirdpart_buy":
                        this.btnGoto.Content = "立即开通";
                        break;
                    case "ele":
                        this.btnGoto.Content = "去绑定饿了么";
                        break;
                    case "meituan":
                        this.btnGoto.Content = "去绑定美团";
                        break;
                    case "baidu":
                        this.btnGoto.Content = "去绑定百度";
                        break;
                    case "fengniao":
                        this.btnGoto.Content = "去绑定蜂鸟";
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged rather than passed on to the caller.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }
    }
}
