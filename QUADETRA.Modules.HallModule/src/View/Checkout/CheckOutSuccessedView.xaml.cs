/*
 * Code-behind for the change-giving success screen. MEF creates a new instance per import and sets
 * the view model as the DataContext through the imported DataSource property.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System.ComponentModel.Composition;
    using WpfClient.Modules.HallModule.ViewModel;

    #endregion

    /// <summary>
    ///     结账成功界面（现金等找零）
    /// </summary>
    [Export("CheckOutSuccessedView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CheckOutSuccessedView
    {
        public CheckOutSuccessedView()
        {
            InitializeComponent();
        }

        [Import]
        public CheckOutSuccessedViewModel DataSource
        {
            get { return this.DataContext as CheckOutSuccessedViewModel; }
            set { this.DataContext = value; }
        }
    }
}
