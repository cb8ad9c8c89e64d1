/*
 * A MEF-exported, shared view whose imported view model becomes its DataContext as soon as it is
 * assigned, and which keeps a static reference to itself.
 */
using WpfClient.Modules.Member.ViewModel.Tabs;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;

namespace WpfClient
.Modules.Member.View.Tabs
{
    /// <summary>
    /// RechargeRecordView.xaml 的交互逻辑
    /// </summary>
    [Export("RechargeRecordView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class RechargeRecordView : UserControl
    {
        [Import]
        public RechargeRecordViewModel DataResource
        {
            set
            {
                // MEF sets imports after the constructor has run, so the DataContext is bound here
                // in the setter rather than in the constructor.
                _DataResource = value;
                this.DataContext = _DataResource;
            }
            get
            {
                return _DataResource;
            }
        }

        private RechargeRecordViewModel _DataResource;

        public static RechargeRecordView Instance;

        public RechargeRecordView()
        {
            this.InitializeComponent();

            // Each construction overwrites Instance, so the field holds the most recently created
            // view.
            Instance = this;
        }
    }
}
