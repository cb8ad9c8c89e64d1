/*
 * Discount-editing window that passes each non-blank change in TxtDiscount, trimmed, to the view
 * model's EnsurePrivilageCommand. It is exported without a contract name, with one instance per
 * import. However the window is closed, it sets the view model's BlackOpacityVisible to Collapsed.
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
    ///     折扣编辑界面
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrivilegeWindow
    {
        public PrivilegeWindow()
        {
            InitializeComponent();
            this.TxtDiscount.ChangeFun += s =>
            {
                if (string.IsNullOrEmpty(this.TxtDiscount.Text.Trim()))
                    return;
                DataSource.EnsurePrivilageCommand.Execute(this.TxtDiscount.Text.Trim());
            };
            BtnConfirm.Focus();
            this.Closed += PrivilegeWindow_Closed;
        }

        void PrivilegeWindow_Closed(object sender, System.EventArgs e)
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
        }

        [Import]
        public CheckOutViewModel DataSource
        {
            // Returns null whenever the DataContext is not a CheckOutViewModel.
            get { return this.DataContext as CheckOutViewModel; }
            set { this.DataContext = value; }
        }
    }
}
