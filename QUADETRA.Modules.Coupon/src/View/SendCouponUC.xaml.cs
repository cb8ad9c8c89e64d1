/*
 * Code-behind for the coupon-sending control, which takes its view model from the DataSource MEF
 * import as DataContext. When the control loads, it checks the default radio button and routes
 * each change of the customer number box to the view model's member lookup. It then asks the view
 * model to initialise the UI.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.Tool.Config;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// 发放批次优惠券
    /// </summary>
    [Export, Export("SendCouponUC", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SendCouponUC : UserControl
    {
        public SendCouponUC()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(SendCouponUC_Loaded);
        }

        private void SendCouponUC_Loaded(object sender, RoutedEventArgs e)
        {
            radioButton.IsChecked = true;
            // A handler is added on each Loaded event, and each added handler calls
            // GetDivingMember with the box's new text.
            cusNumber.ChangeFun += new Action<string>(s =>
            {
                DataSource.GetDivingMember(s);
            });

           // This runs after the radio button is checked and the lookup is wired.
           DataSource.InitUI();
        }

        [Import]
        public SendCouponViewModel DataSource { get { return DataContext as SendCouponViewModel; } set { DataContext = value; } }

    }
}
