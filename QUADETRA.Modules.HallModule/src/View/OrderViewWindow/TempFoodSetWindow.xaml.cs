/*
 * A user control that keeps an imported TempFoodSetViewModel as its DataContext and is exported
 * under "TempFoodSetWindow", with a new instance for each import; its only handler points the
 * figure control at the price box.
 */
#region usings

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using Microsoft.Practices.Prism.Regions;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.HallModule.Model;

#endregion

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// TempFoodSetWindow.xaml 的交互逻辑
    /// </summary>
    [Export("TempFoodSetWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TempFoodSetWindow : UserControl
    {
        /// <summary>
        /// The getter returns null when DataContext is not a TempFoodSetViewModel.
        /// </summary>
        [Import]
        public TempFoodSetViewModel DataSource
        {
            get {return DataContext as TempFoodSetViewModel; }
            set { DataContext = value; }
        }
        public TempFoodSetWindow()
        {
            InitializeComponent();
        }

        #region 事件

       
        /// <summary>
        /// Sets figure.FigureTextBox to TPRICE each time the price box gains focus, so figure
        /// targets that box from then on.
        /// </summary>
        private void TPRICE_GotFocus(object sender, RoutedEventArgs e)
        {
            figure.FigureTextBox = TPRICE;
        }



        #endregion
    }
}
