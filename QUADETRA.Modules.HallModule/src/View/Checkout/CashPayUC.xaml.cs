/*
 * Cash-payment panel that MEF exports under the name CashPayUC, with a new instance for each
 * import. Once loaded it puts focus on the confirm button, and each change that TxtCash reports
 * runs the view model's EnsureCashCheckOutCommand with no parameter.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using WpfClient.Modules.HallModule.ViewModel;
    using LorveZo.WpfClient.UI.CustomCotrols;

    #endregion

    /// <summary>
    ///     现金支付界面
    /// </summary>
    [Export("CashPayUC")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CashPayUC
    {
        public CashPayUC()
        {
            InitializeComponent();
            this.Loaded += (sender, args) =>
            {
                this.BtnConfirm.Focus();
            };
            this.TxtCash.ChangeFun += s => DataSource.EnsureCashCheckOutCommand.Execute(null);
        }

        [Import]
        public CheckOutViewModel DataSource
        {
            // DataSource is stored only as the DataContext, so it reads null whenever the
            // DataContext holds anything other than a CheckOutViewModel.
            get { return this.DataContext as CheckOutViewModel; }
            set { this.DataContext = value; }
        }
    }
}
