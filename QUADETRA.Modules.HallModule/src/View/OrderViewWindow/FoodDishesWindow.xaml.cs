/*
 * Hosts the food-dishes window, whose only logic is taking its view model from MEF as the data
 * context; the NonShared export gives every import of the "FoodDishesWindow" contract a new
 * window.
 */
using System.Windows.Controls;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    using Microsoft.Practices.Prism.Events;
    using System.ComponentModel.Composition;
    using System.Reactive.Linq;
    using System.Windows;
    using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;

    /// <summary>
    /// FoodDishesWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export("FoodDishesWindow", typeof(object))]
    public partial class FoodDishesWindow
    {
        /// <summary>
        /// Storing the value in DataContext makes the XAML bindings resolve against the view model;
        /// the getter yields null for any other DataContext.
        /// </summary>
        [Import]
        public FoodDishesViewModel DataSource
        {
            set { DataContext = value; }
            get { return DataContext as FoodDishesViewModel; }
        }

        public FoodDishesWindow()
        {
            InitializeComponent();
        }
    }
}
