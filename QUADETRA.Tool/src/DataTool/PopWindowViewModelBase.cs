/*
 * Bindable state for a pop-up window: its title, shown flag, modal flag, XAML address and close
 * command. Each setter goes through the inherited SetProperty, which assigns and raises
 * PropertyChanged without comparing, so even an unchanged value notifies listeners. The property
 * names are passed as literal strings, so renaming a property also needs its matching string
 * changed.
 */
using System;
using System.Windows.Input;
namespace LorveZo.Tool.DataTool
{
    /// <summary>
    /// 弹出窗口的模型, 若窗口需要弹出继承该类，然后设定相应的属性和命令即可
    /// </summary>
    public class PopWindowViewModelBase:ScViewModelBase
    {
        /// <summary>
        /// 标题
        /// </summary>
        private string title;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value, "Title"); }
        }

        /// <summary>
        /// UI是否显示
        /// </summary>
        private bool isShowing;
        public bool IsShowing
        {
            get { return isShowing; }
            set { SetProperty(ref isShowing, value, "IsShowing"); }
        }

        /// <summary>
        /// 以模态窗口显示
        /// </summary>
        private bool isShowModel;
        public bool IsShowModel
        {
            get { return isShowModel; }
            set { SetProperty(ref isShowModel, value, "IsShowModel"); }
        }

        /// <summary>
        /// 窗口地址，对应XMAL
        /// </summary>
        private Uri windowUri;
        public Uri WindowUri
        {
            get { return windowUri; }
            set { SetProperty(ref windowUri, value, "WindowUri"); }
        }


        /// <summary>
        /// 关闭事件
        /// </summary>
        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get { return closeCommand; }
            set { SetProperty(ref closeCommand, value, "CloseCommand"); }
        }

    }
}
