/*
 * Code-behind for the calling screen, exported as one shared MEF instance by type and as object
 * under "QueueAreaByCallNumberUC". The imported DataSource is stored as the DataContext, so the
 * XAML binds to that shared view model.
 */
using System.Windows;
using System.Windows.Controls;
using WpfClient.Moudlues.QueueAreaMoudlue.ViewModel;
using System.ComponentModel.Composition;
using LorveZo.Tool;

namespace WpfClient.Moudlues.QueueAreaMoudlue.View
{
    /// <summary>
    /// QueueAreaByCallNumberUC.xaml 的交互逻辑
    /// </summary>
    [Export]
    [Export("QueueAreaByCallNumberUC", typeof (object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class QueueAreaByCallNumberUC : UserControl
    {
        public QueueAreaByCallNumberUC()
        {
            InitializeComponent();
        }

        [Import]
        public QueueAreaByCallNumberViewModel DataSource
        {
            get { return this.DataContext as QueueAreaByCallNumberViewModel; }
            set { this.DataContext = value; }
        }
    }
}
