/*
 * Shared part exported as object under "HandOverInformationUC", the name CurHandOverViewModel
 * resolves to show this view. MEF injects HandOverInformationViewModel through the write-only
 * DataSource, which becomes the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows.Media.Animation;

namespace WpfClient.Modules.HandOver.View
{
    [Export("HandOverInformationUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HandOverInformationUC : UserControl
    {
        [Import]
        public ViewModule.HandOverInformationViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
        }

        public HandOverInformationUC()
        {
            InitializeComponent();
        }
    }
}
