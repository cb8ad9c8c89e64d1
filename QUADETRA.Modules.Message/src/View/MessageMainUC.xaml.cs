/*
 * Navigation view registered under the name "MessageMainUC" with a shared creation policy, so MEF
 * hands out a single instance; its imported MessageMainViewModel is only written into DataContext
 * and has no getter.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Moudlues.Message.ViewModel;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;

namespace WpfClient.Moudlues.Message.View
{
    /// <summary>
    /// MessageMainUC.xaml 的交互逻辑
    /// </summary>
     [NavigateExport(ViewName = "MessageMainUC")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class MessageMainUC : UserControl, INavigatorView
    {
        public MessageMainUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MEF can set this import even though the property and its setter are private.
        /// </summary>
        [Import]
        private MessageMainViewModel DataSource
        {
            set { DataContext = value; }
        }
    }
}
