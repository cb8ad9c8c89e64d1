/*
 * Modal shop window that acts as its own binding source through INotifyPropertyChanged. Its fields
 * are filled from SystemValue when the instance is constructed: the merchant flag, the support
 * phone number, and a QR code image generated from the shop address. Later changes to SystemValue
 * are not picked up unless these properties are set again.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.ComponentModel.Composition;
using LorveZo.Tool.Config;
using MiviDor.Printer;
using System.Windows.Controls;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ShowShopWin : Window, INotifyPropertyChanged
    {
        #region 属性

        private bool _IsSolbeVioMerchant = SystemValue.IsSolbeVioMerchant;
        public bool IsSolbeVioMerchant
        {
            get => _IsSolbeVioMerchant;
            set
            {
                _IsSolbeVioMerchant = value;
                PropertyChnagedEvent("IsSolbeVioMerchant");
            }
        }

        private string _SupportTel = SystemValue.SupportTel;
        public string SupportTel
        {
            get => _SupportTel;
            set
            {
                _SupportTel = value;
                PropertyChnagedEvent("SupportTel");
            }
        }

        /// <summary>
        /// The QR image is built by a field initializer, which runs before InitializeComponent in
        /// the constructor, so bindings see it on first layout.
        /// </summary>
        private ImageSource _WeiDianUrl = new QRHandler().CreateQRCode(SystemValue.WeiDianUrl, 200, 200);
        public ImageSource WeiDianUrl
        {
            get => _WeiDianUrl;
            set
            {
                _WeiDianUrl = value;
                PropertyChnagedEvent("WeiDianUrl");
            }
        }

        #endregion

        public ShowShopWin()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void PropertyChnagedEvent(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return false.
            DialogResult = false;
        }
    }
}
