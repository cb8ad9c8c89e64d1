/*
 * A user control built like the temp-food-set control but for TempFoodViewModel: it is exported
 * under "TempFoodWindow", a new instance is made for each import, and the imported view model is
 * kept as its DataContext. It also imports an IEventAggregator and points figure at the price box
 * when that box gains focus.
 */
#region usings

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using Microsoft.Practices.Prism.Regions;
using LorveZo.WpfClient.UI.CustomCotrols;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.HallModule.Model;

#endregion

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// TempFoodWindow.xaml 的交互逻辑
    /// </summary>
    [Export("TempFoodWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TempFoodWindow : UserControl
    {
        /// <summary>
        /// MEF fills this when the part is composed, after the constructor has run.
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator { get; set; }
        [Import]
        public TempFoodViewModel DataSource
        {
            get { return DataContext as TempFoodViewModel; }
            set { DataContext = value; }
        }

        public TempFoodWindow()
        {
            InitializeComponent();
        }

        #region 事件

        private void figure_OnValueChanged(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Each time TPRICE gains focus it is assigned as figure's FigureTextBox, so figure works
        /// on the price box once it has been focused.
        /// </summary>
        private void TPRICE_GotFocus(object sender, RoutedEventArgs e)
        {
            figure.FigureTextBox = TPRICE;
        }  
        #endregion
    }
}
