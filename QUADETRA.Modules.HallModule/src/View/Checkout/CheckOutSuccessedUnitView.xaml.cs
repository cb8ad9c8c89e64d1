/*
 * Code-behind for the combined or custom payment success screen, exported under its name as a
 * non-shared MEF part. MEF injects its view model through DataSource, which stores it as the
 * DataContext.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System.ComponentModel.Composition;
    using WpfClient.Modules.HallModule.ViewModel;

    #endregion

    /// <summary>
    ///     结账成功界面（组合支付、自定义支付）
    /// </summary>
    [Export("CheckOutSuccessedUnitView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CheckOutSuccessedUnitView
    {
        public CheckOutSuccessedUnitView()
        {
            InitializeComponent();
        }

        [Import]
        public CheckOutSuccessedUnitViewModel DataSource
        {
            get { return this.DataContext as CheckOutSuccessedUnitViewModel; }
            set { this.DataContext = value; }
        }
    }
}
