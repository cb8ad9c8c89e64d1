/*
 * User control exported as object under "HandOverLogDetail". Because it is NonShared, each
 * resolution builds a new control, and the HandOverLogDetailViewModel that MEF imports through
 * DataSource becomes its DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HandOver.ViewModule;

namespace WpfClient.Modules.HandOver.View
{
    [Export("HandOverLogDetail", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HandOverLogDetail :UserControl
    {
          [Import]
        public HandOverLogDetailViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
        }
        public HandOverLogDetail()
        {
            this.InitializeComponent();
        }
    }
}
