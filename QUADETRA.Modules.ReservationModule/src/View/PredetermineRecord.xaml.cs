/*
 * Exported both by type and under a string contract typed as object, with NonShared creation so
 * every import yields a fresh control. MEF then injects PredetermineRecordViewModel through
 * DataSource, and it becomes the DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.ReservationModule.ViewModel;

namespace WpfClient.Modules.ReservationModule.View
{
    /// <summary>
    /// 预订记录界面，在 ReservationRegion 中按名称 "PredetermineRecord" 载入
    /// </summary>
    [Export, Export("PredetermineRecord", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PredetermineRecord : UserControl
    {
        public PredetermineRecord()
        {
            InitializeComponent();
        }

        [Import]
        public PredetermineRecordViewModel DataSource
        {
            set { DataContext = value; }
        }
    }
}
