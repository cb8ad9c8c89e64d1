/*
 * Code-behind for a payment success screen, exported to MEF under its name with a new instance per
 * import. The imported view model becomes the DataContext, and the getter returns null if another
 * type has been set.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System.ComponentModel.Composition;
    using WpfClient.Modules.HallModule.ViewModel;

    #endregion

    /// <summary>
    ///     结账成功界面（挂账、会员卡、银行卡、微信、支付宝）
    /// </summary>
    [Export("CheckOutSuccessedBillView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CheckOutSuccessedBillView
    {
        public CheckOutSuccessedBillView()
        {
            InitializeComponent();
        }

        [Import]
        public CheckOutSuccessedBillViewModel DataSource
        {
            get { return this.DataContext as CheckOutSuccessedBillViewModel; }
            set { this.DataContext = value; }
        }
    }
}
