/*
 * On-account payment panel that lets the operator pick an existing debt record by name and fills
 * in its phone number. The combo box lists RetDTO entries that OrderDebtsService.GetExistDebts
 * returns for the combo box text. Typing runs the query again, and so does focusing the box while
 * it is empty, which queries with empty text. Picking an entry copies its Mobile into TxtPhone.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using WpfClient.Modules.HallModule.ViewModel;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.WpfClient.UI.CustomCotrols;

    #endregion

    /// <summary>
    ///     记账支付界面
    /// </summary>
    [Export("OnAccountPayUC")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OnAccountPayUC
    {
        /// <summary>
        /// Holds the current lookup result; RefreshDebts replaces it with a new collection on each
        /// query rather than updating it in place.
        /// </summary>
        private ObservableCollection<RetDTO> debtsInfos;

        public OnAccountPayUC()
        {
            InitializeComponent();
            debtsInfos = OrderDebtsService.GetExistDebts(comboboxName.Text);
            comboboxName.ItemsSource = debtsInfos;
            comboboxName.DisplayMemberPath = "Name";
        }

        [Import]
        public CheckOutViewModel DataSource
        {
            get { return this.DataContext as CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            this.comboboxName.Focus();
            ScreenKeyboardManager.Attach(comboboxName);
        }

        private void TxtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshDebts();
        }

        private void comboboxName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var data = e.AddedItems[0] as RetDTO;
                if (data != null)
                {
                    this.TxtPhone.Text = data.Mobile;
                }
            }
        }

        private void RefreshDebts()
        {
            // The old collection is emptied before it is replaced, so anything still bound to it
            // also shows no items.
            debtsInfos.Clear();
            debtsInfos = OrderDebtsService.GetExistDebts(comboboxName.Text);
            // The drop-down opens only when the query returns at least one match; with 0 results
            // it stays closed.
            comboboxName.IsDropDownOpen = debtsInfos.Count > 0;
            this.comboboxName.ItemsSource = debtsInfos;
        }

        private void comboboxName_GotFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(comboboxName.Text))
            {
                RefreshDebts();
            }
        }
    }
}
