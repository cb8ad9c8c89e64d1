/*
 * Navigable main coupon view, exported under the view name "CouponMainUC". It is shared, so one
 * instance exists per container, and MEF hands it its view model through a private import.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    [NavigateExport(ViewName = "CouponMainUC")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class CouponMainUC : UserControl, INavigatorView
    {

        public CouponMainUC()
        {
            InitializeComponent();
        }

        [Import]
        private CouponMainViewModel DataSource
        {
            set
            {
                // The property has no getter, so the view model is reachable from here only
                // through DataContext.
                this.DataContext = value; 
            }
        }
    }
}
