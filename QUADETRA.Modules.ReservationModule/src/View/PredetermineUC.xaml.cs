/*
 * Uses the same composition pattern as the record view. It is NonShared, so each import builds a
 * new control, it is exported by type and by name, and the imported PredetermineViewModel is
 * assigned to DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.ReservationModule.ViewModel;

namespace WpfClient.Modules.ReservationModule.View
{
    /// <summary>
    /// 预订界面，在 ReservationRegion 中按名称 "PredetermineUC" 载入
    /// </summary>
    [Export, Export("PredetermineUC", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PredetermineUC : UserControl
    {
        public PredetermineUC()
        {
            InitializeComponent();
        }

        [Import]
        public PredetermineViewModel DataSource
        {
            set { DataContext = value; }
        }
    }
}
