/*
 * Code-behind for the point-record tab. The constructor stores the newest instance in the static
 * Instance, so the detail view can commit edits in its dgPointRecord grid.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class PointRecordView : UserControl
    {
        public static PointRecordView Instance;
        public PointRecordView()
        {
            InitializeComponent();
            Instance = this;
        }


       
    }
}
