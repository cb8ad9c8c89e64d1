/*
 * A user control that keeps an imported WindViewModel as its DataContext and is exported under
 * "WindFoodViewWindow", with a new instance for each import.
 */
#region usings

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using WpfClient.Modules.HallModule.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

#endregion

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// WindFoodViewWindow.xaml 的交互逻辑
    /// </summary>
    [Export("WindFoodViewWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WindFoodViewWindow : UserControl
    {
        [Import]
        public WindViewModel DataSource
        {
            get { return DataContext as WindViewModel; }
            set { DataContext = value; }
        }

        public WindFoodViewWindow()
        {
            InitializeComponent();
            // Focus is set in Loaded, each time the control is loaded, and not in the constructor,
            // because a control that is not yet in a loaded visual tree generally cannot take
            // keyboard focus.
            this.Loaded += (sender, args) =>
                               {
                                   BtnOK.Focus();
                               };
        }
    }
}
