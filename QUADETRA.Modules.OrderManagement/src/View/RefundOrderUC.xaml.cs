/*
 * A refund user control that MEF builds anew for each request; the imported DataSource property
 * stores the injected view model in DataContext so the XAML bindings resolve against it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    [Export, Export("RefundOrderUC", typeof(UserControl)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RefundOrderUC : UserControl
    {
        public RefundOrderUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Import]
        public RefundOrderUCViewModel DataSource
        {
            get
            {
                // Returns null when DataContext holds some other type.
                return this.DataContext as RefundOrderUCViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
