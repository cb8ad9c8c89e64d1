/*
 * Opening hand-over view, placed in "HandoverContentRegion" by its ViewExport attribute and also
 * exported by its own type, the form DefaultHandOver registers with that region. Each resolution
 * is a new instance with HandOverTodayStatisticsInitViewModel as DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.HandOver.ViewModule;
using System.Windows.Controls;
using System.Windows;

namespace WpfClient.Modules.HandOver.View
{
    [Export]
    [ViewExport(RegionName = "HandoverContentRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HandOverTodayBriefUC : UserControl
    {
          [Import]
          public HandOverTodayStatisticsInitViewModel DataSource
          {
              set
              {
                  DataContext = value;
              }
              get
              {
                  return DataContext as HandOverTodayStatisticsInitViewModel;
              }
          }

          public HandOverTodayBriefUC()
        {
           InitializeComponent();
           this.Loaded += HandOverTodayStatisticsInitUI_Loaded;
        }

          /// <summary>
          /// Asks the view model for its initial data on every Loaded event, so each new instance
          /// loads its own copy.
          /// </summary>
          private void HandOverTodayStatisticsInitUI_Loaded(object sender, RoutedEventArgs e)
          {
              DataSource.GetInitDatas("","");
          }
    }
}
