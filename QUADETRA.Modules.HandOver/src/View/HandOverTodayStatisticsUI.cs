/*
 * Control exported as object under "HandOverTodayStatisticsUI" and built anew for each resolution.
 * Its HandOverTodayStatisticsViewModel arrives through the DataSource import and lives in
 * DataContext, and the getter reads it back with as, so it yields null when DataContext holds
 * anything else.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.HandOver.ViewModule;
using System.Windows.Controls;

namespace WpfClient.Modules.HandOver.View
{
    [Export("HandOverTodayStatisticsUI", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HandOverTodayStatisticsUI : UserControl
    {
        public HandOverTodayStatisticsUI()
        {
            this.InitializeComponent();
            Loaded += (object sender, System.Windows.RoutedEventArgs args) =>
                {
                };
        }
          [Import]
          public HandOverTodayStatisticsViewModel DataSource
          {
              set
              {
                  DataContext = value;
              }
              get
              {
                  return DataContext as HandOverTodayStatisticsViewModel;
              }
          }
    }
}
