/*
 * User control for choosing food set contents, exported under "SelectFoodSetUI" as non-shared so
 * each import gets its own instance with its own view model. The ShowConfirm property controls
 * whether the bottom panel DplBottom is shown.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.SetChooser;

namespace WpfClient.Modules.HallModule.View.SetChooser
{
    /// <summary>
    /// FoodSetChooserUC.xaml 的交互逻辑
    /// </summary>
    [Export("SelectFoodSetUI", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FoodSetChooserUC
    {
        /// <summary>
        /// Defaults to true; the change callback runs only when the value actually changes, so at
        /// the default the panel keeps its XAML visibility.
        /// </summary>
        public static readonly DependencyProperty ShowConfirmProperty = DependencyProperty.Register("ShowConfirm", typeof(bool), typeof(FoodSetChooserUC), new PropertyMetadata(true, OnShowConfirmChanged));

        private static void OnShowConfirmChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var foodSetChooserUc = dependencyObject as FoodSetChooserUC;
            if (foodSetChooserUc != null)
            {
                // True shows the panel; false collapses it so it takes no layout space.
                foodSetChooserUc.DplBottom.Visibility = foodSetChooserUc.ShowConfirm ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool ShowConfirm
        {
            get { return (bool)GetValue(ShowConfirmProperty); }
            set { SetValue(ShowConfirmProperty, value); }
        }

        public FoodSetChooserUC()
        {
            InitializeComponent();
            // The control creates its own view model instead of taking one from its parent.
            DataContext = new FoodSetChooserViewModel(true);
        }
    }

}
