/*
 * Code-behind for the member basic-information tab; its constructor only builds the XAML-defined
 * content.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class BaseInfoView : UserControl
    {
        public BaseInfoView()
        {
            InitializeComponent();
        }
        
    }
}
