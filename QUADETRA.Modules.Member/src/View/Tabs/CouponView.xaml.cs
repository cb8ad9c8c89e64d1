/*
 * Code-behind for the coupon tab, a partial class whose constructor only builds the XAML-defined
 * content.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class CouponView 
    {
        public CouponView()
        {
            this.InitializeComponent();
        }

       
    }
}
