/*
 * Control that ViewExport places in "HandoverContentRegion", with a new instance per resolution.
 * MEF injects HandOverTodayStatisticsInfoViewModel through the write-only DataSource, which
 * becomes the DataContext for its XAML bindings.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HandOver.ViewModule;

namespace WpfClient.Modules.HandOver.View
{
    [ViewExport(RegionName = "HandoverContentRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HandOverTodayDetailUC : UserControl
    {
        [Import]
        public HandOverTodayStatisticsInfoViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
        }
        public HandOverTodayDetailUC()
        {
            this.InitializeComponent();
        }
    }
}
