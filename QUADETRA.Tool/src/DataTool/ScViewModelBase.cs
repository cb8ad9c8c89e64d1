using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.Extension;
using LorveZo.Tool.ViewTool;

namespace LorveZo.Tool.DataTool
{
    /// <summary>
    /// Deriving from DependencyObject ties each instance to the thread that created it, normally
    /// the UI thread.
    /// </summary>
    public class ScViewModelBase:DependencyObject,INotifyPropertyChanged
    {
        public IMessageBoxService messageBoxService;
        public ScViewModelBase()
        {
            // Each view model gets its own message box service instance.
            messageBoxService = new MessageBoxService();
        }
        #region 字段

        /// <summary>
        /// App服务
        /// </summary>
        protected IServiceLocator serviceLocator ;

        /// <summary>
        /// 界面切换
        /// </summary>
        protected IRegionManager regionManager { get; set; }

        /// <summary>
        /// 是否显示等待提示
        /// </summary>
        private bool isShowWaiting;
        public bool IsShowWaiting
        {
            get { return isShowWaiting; }
            set { SetProperty(ref isShowWaiting, value, "IsShowWaiting"); }
        }

        /// <summary>
        /// 等待提示文字
        /// </summary>
        private string waitingMsg = "数据加载中，请稍等...";
        /// <summary>
        /// Defaults to a loading message, so the waiting prompt has text before any is set.
        /// </summary>
        public string Message
        {
            get { return waitingMsg; }
            set { SetProperty(ref waitingMsg, value, "Message"); }
        }


        /// <summary>
        /// 显示alert确定框
        /// </summary>
        /// <returns> </returns>
        protected void ShowMessageBox(string msg,string title= "提示")
        {
            // Null or empty messages are dropped silently.
            if(string.IsNullOrEmpty(msg)) return;

            // Posted through the application dispatcher at Send priority so callers on background
            // threads can show the box; the call returns before the box is shown.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(()=>messageBoxService.Show(msg,title)));
        }
        #endregion

        /// <summary>
        /// Generic method for setting a property and raising the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <typeparam name="T">
        /// Type of property being set.
        /// </typeparam>
        /// <param name="property">
        /// Property being set.
        /// </param>
        /// <param name="value">
        /// Value for the property.
        /// </param>
        /// <param name="propertyName">
        /// Name of the <see cref="PropertyChanged" /> event.
        /// </param>
        public void SetProperty<T>(ref T property, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // No equality check: every assignment notifies, so bindings refresh even on an
            // unchanged value.
            property = value;
            RaisePropertyChangedEvent(propertyName);
        }

        /// <summary>
        /// Same as above, the name taken from a lambda such as () => Title.
        /// </summary>
        public void SetProperty<T>(ref T property, T value, Expression<Func<T>> propertyExpression)
        {
            property = value;
            RaisePropertyChanged(propertyExpression);
        }

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the <see cref="PropertyChanged" /> event.</param>
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyExpression">Expression selecting the changed property.</param>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // Takes the name from a lambda such as () => Title, so renaming the property keeps the
            // notification correct.
            string propertyName = PropertyNameExtractor.Extract(propertyExpression);
            RaisePropertyChangedEvent(propertyName);
        }

        #endregion

        private ICommand closeWindowCommand;
        public ICommand CloseWindowCommand
        {
            get { return closeWindowCommand; }
            set { SetProperty(ref closeWindowCommand, value, () => CloseWindowCommand); }
        }
    }
}
