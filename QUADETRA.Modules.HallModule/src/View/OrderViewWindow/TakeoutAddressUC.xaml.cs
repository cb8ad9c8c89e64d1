/*
 * A user control bound to an imported OrderViewModel and exported under "TakeoutAddressUC", with a
 * new instance for each import. A change in the phone box starts a member search, and a checkbox
 * attaches the on-screen keyboard to the address box.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.HallModule.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;


namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// TakeoutAddressUC.xaml 的交互逻辑
    /// </summary>
    [Export("TakeoutAddressUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TakeoutAddressUC : UserControl
    {
        public TakeoutAddressUC()
        {
            InitializeComponent();
            // The ChangeFun callback ignores its argument and reads TxtPhone.Text; blank or
            // whitespace-only text skips SearchMember.
            TxtPhone.ChangeFun += (str =>
                                      {
                                          if (!string.IsNullOrEmpty(TxtPhone.Text.Trim()))
                                          {
                                              DataSource.SearchMember();
                                          }
                                      });
        }

        [Import]
        public OrderViewModel DataSource
        {
            get { return DataContext as OrderViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Attach is called on every click, whatever the checkbox state.
        /// </summary>
        private void CbxEnableOsk_OnClick(object sender, RoutedEventArgs e)
        {
            ScreenKeyboardManager.Attach(TxtAddress);
        }
    }
}
