/*
 * Discount-entry panel that MEF exports under the name PrivilegePayUC, with a new instance for
 * each import. Each change that TxtDiscount reports sends the trimmed text as the parameter of the
 * view model's EnsurePrivilageCommand, so "  8 " arrives as "8". Blank or whitespace-only text is
 * skipped.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using WpfClient.Modules.HallModule.ViewModel;
    using LorveZo.WpfClient.UI.CustomCotrols;

    #endregion

    /// <summary>
    ///     模式支付界面
    /// </summary>
    [Export("PrivilegePayUC")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrivilegePayUC
    {
        public PrivilegePayUC()
        {
            InitializeComponent();
            this.TxtDiscount.ChangeFun += s =>
            {
                if (string.IsNullOrEmpty(this.TxtDiscount.Text.Trim()))
                    return;
                DataSource.EnsurePrivilageCommand.Execute(this.TxtDiscount.Text.Trim());
            };
            BtnConfirm.Focus();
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
