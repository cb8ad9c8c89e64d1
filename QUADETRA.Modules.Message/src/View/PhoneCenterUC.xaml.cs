/*
 * Sets up the phone center view. The constructor fills the scroll image control with two packaged
 * images and selects the first. It then copies display settings from SystemValue, including a QR
 * code built from a configured URL. The view is non-shared and is exported under the contract name
 * "IncomingTelegramCenterUC" rather than its class name. Its imported PhoneCenterViewModel becomes
 * the DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfClient.Moudlues.Message.ViewModel;
using LorveZo.Tool.Config;
using LorveZo.WpfClient.UI.CustomCotrols;
using MiviDor.Printer;

namespace WpfClient.Moudlues.Message.View
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("IncomingTelegramCenterUC", typeof(object))]
    public partial class PhoneCenterUC : UserControl
    {
        public PhoneCenterUC()
        {
            InitializeComponent();

            // A fresh list is assigned first because the two images below are added straight into
            // SourceList.
            scrollImgCoutrol.SourceList = new List<ImageSource>();

            ImageSource image1 = new BitmapImage(new System.Uri("pack://application:,,,/QUADETRA.Modules.Message;component/Resources/phone_01.png"));
            scrollImgCoutrol.SourceList.Add(image1);
            ImageSource image2 = new BitmapImage(new System.Uri("pack://application:,,,/QUADETRA.Modules.Message;component/Resources/phone_02.png"));
            scrollImgCoutrol.SourceList.Add(image2);

            scrollImgCoutrol.SelectSource = image1;
            scrollImgCoutrol.IsSolbeVioMerchant = SystemValue.IsSolbeVioMerchant;
            scrollImgCoutrol.SupportTel = SystemValue.SupportTel;
            scrollImgCoutrol.WeiDianUrl = new QRHandler().CreateQRCode(SystemValue.WeiDianUrl_Laidianbao, 200, 200);
            // The right margin is 150 when IsSolbeVioMerchant is true and 90 otherwise.
            scrollImgCoutrol.InfoMargin =new System.Windows.Thickness(0,0,SystemValue.IsSolbeVioMerchant==true?150:90,0);
        }


        [Import]
        public PhoneCenterViewModel DataSource
        {
            get
            {
                return DataContext as PhoneCenterViewModel;

            }
            set
            {
                DataContext = value;

            }
        }
    }
}
