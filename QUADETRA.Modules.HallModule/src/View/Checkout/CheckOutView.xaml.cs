/*
 * Code-behind for the checkout screen, exported as one shared MEF part whose imported
 * CheckOutViewModel becomes its DataContext. The constructor routes input from the btnOther and
 * TxtTaxValue controls to the view model's ClearZero and SetInvoice methods, then puts focus back
 * on TxtWipeValue. On load the view takes focus and hands itself to the view model through
 * CheckoutView. Two keyboard shortcut handlers focus and click those same controls, but only while
 * SmallView is empty. DataSource must be imported before any of these callbacks run.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.Tool;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.UI;

namespace WpfClient.Modules.HallModule.View.Checkout
{
    /// <summary>
    /// CheckOutView.xaml 的交互逻辑
    /// </summary>
    [System.ComponentModel.Composition.Export("CheckOutView", typeof(object))]
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    public partial class CheckOutView : IFocusView
    {
        /// <summary>
        /// The getter reads DataContext back through "as", so it yields null when DataContext holds
        /// anything other than a CheckOutViewModel.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        public ViewModel.CheckOutViewModel DataSource
        {
            get { return this.DataContext as ViewModel.CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        public CheckOutView()
        {
            InitializeComponent();

            Loaded += CheckOutView_Loaded;
            gridCheckoutList.SizeChanged += GridCheckoutList_SizeChanged;

            btnOther.ChangeFun += ((s) => { DataSource.ClearZero(s); });
            btnOther.SetViewFocus += SetViewFocus;
            TxtTaxValue.ChangeFun += ((str) =>
            {
                // Blank or whitespace-only input is sent as "0". Other input is sent trimmed, so "
                // 12.5 " becomes "12.5".
                string txtValue = string.IsNullOrEmpty(TxtTaxValue.Text.Trim()) ? "0" : TxtTaxValue.Text.Trim();
                DataSource.SetInvoice(txtValue);
                this.SetViewFocus();
            });
        }

        private void CheckOutView_Loaded(object sender, RoutedEventArgs e)
        {
            SetViewFocus();
            // This runs after focus is set, so the view model gets a reference back to a view that
            // is already focused.
            DataSource.CheckoutView = this;
        }

        private void GridCheckoutList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #region IFocusView 成员

        public void SetViewFocus()
        {

            // Dispatcher.Invoke runs the focus call synchronously on the UI thread, which lets
            // callers on other threads use SetViewFocus.
            TxtWipeValue.Dispatcher.Invoke(new Action(() =>
                        {
                            TxtWipeValue.Focus();
                        }));
        }

        private void WipeShortcutkeyAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The shortcut does nothing while SmallView holds any text.
            if (!string.IsNullOrEmpty(DataSource.SmallView))
                return;

            btnOther.Focus();
            btnOther.ClickAction();
        }

        private void InvoiceShortcutkeyAction(object sender, ExecutedRoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(DataSource.SmallView))
                return;

            TxtTaxValue.Focus();
            TxtTaxValue.ClickAction();
        }

        #endregion

        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer sv = sender as ScrollViewer;
            if (sv != null)
            {
                sv.ScrollToHome();
            }
        }
    }
}
