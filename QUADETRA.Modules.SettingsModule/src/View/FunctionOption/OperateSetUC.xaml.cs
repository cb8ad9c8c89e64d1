/*
 * View that MEF creates fresh for each import under the contract name OperateSetUC, with the
 * imported view model stored as its DataContext. Every Loaded event queues LoadInitDatas on the
 * dispatcher, so the data loads after the current layout pass.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.FunctionOption;
using System.Windows.Threading;

namespace WpfClient.Modules.SettingsModule.View.FunctionOption
{
    /// <summary>
    /// OperateSetUC.xaml 的交互逻辑
    /// </summary>
    [Export("OperateSetUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OperateSetUC : UserControl
    {
        [Import]
        public OperateSetViewModel DataSource
        {
            get { return DataContext as OperateSetViewModel; }
            set { DataContext = value; }
        }

        public OperateSetUC()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }
        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, so the view model may
        /// be asked to load its data more than once.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,(Action) (()=> 
            {
                //加载界面数据
                DataSource.LoadInitDatas();
            }));           
        }
    }
}
