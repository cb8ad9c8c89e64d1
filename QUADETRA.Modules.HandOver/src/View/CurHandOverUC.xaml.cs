/*
 * Control whose XAML binds to CurHandOverViewModel. MEF exports it as object under
 * "CurHandOverUC", keeps one shared instance, and injects the view model through the write-only
 * DataSource, which sets DataContext.
 */
using WpfClient.Modules.HandOver.ViewModule;using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows.Media.Animation;

namespace WpfClient.Modules.HandOver.View
{
    [Export("CurHandOverUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class CurHandOverUC : UserControl
    {
        [Import]
        public CurHandOverViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
        }

        public CurHandOverUC()
        {
            InitializeComponent();
        }
    }
}
