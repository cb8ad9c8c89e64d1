/*
 * MEF exports this user control under a string contract name with non-shared creation, so each
 * import gets a new instance. The imported CheckFoodBackViewModel becomes its DataContext, and the
 * getter reads it back as that type.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    [Export("CheckFoodBackWindow", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CheckFoodBackWindow : UserControl
    {
        [Import]
        public CheckFoodBackViewModel DataSource
        {
            get { return DataContext as CheckFoodBackViewModel; }
            set { this.DataContext = value; }
        }


        public CheckFoodBackWindow()
        {
            InitializeComponent();
        }
    }
}
