/*
 * MEF exports this user control under a string contract name, creating a new instance per import.
 * Its imported FoodChangeDeskViewModel is written straight into DataContext through a setter-only
 * property.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    [Export("FoodChangeDeskWindow", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FoodChangeDeskWindow : UserControl
    {
        [Import]
        public FoodChangeDeskViewModel DataSource
        {
            set { this.DataContext = value; }
        }

        public FoodChangeDeskWindow()
        {
            InitializeComponent();
        }
    }
}
