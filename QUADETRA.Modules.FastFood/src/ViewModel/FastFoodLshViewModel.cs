/*
 * Backs a pop-up window that collects an Lsh string and hands it, together with the caller-set
 * intLx value, to whatever callback the owner stored in build. The constructor sets the window URI
 * and wires two commands: CloseCommand only hides the window, while EnsureCommand checks Lsh,
 * calls build and then hides the window.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public class FastFoodLshViewModel : PopWindowViewModelBase
    {
        public delegate void BuildLsh(string strLsh,int strLx);
        /// <summary>
        /// Assigned by the owner of this view model; EnsureCommand passes it the entered Lsh and
        /// intLx, so it and intLx must be set before the user confirms.
        /// </summary>
        public BuildLsh build;
        public int intLx;
        private bool isShowCreatOrderWindow;
        private string lsh;
        private Uri windowUricreateorder;

        [ImportingConstructor]
        public FastFoodLshViewModel(IEventAggregator eventAggregator)
        {
           WindowUricreateorder = new Uri("QUADETRA.Modules.FastFood;component/View/FastFoodLshView.xaml", UriKind.RelativeOrAbsolute);
            CloseCommand = new RelayCommand(() =>
            {
                IsShowCreatOrderWindow = false;
            });
            EnsureCommand = new RelayCommand(() =>
            {
                // Null or empty input shows a prompt and keeps the window open; whitespace-only
                // input passes this check.
                if (string.IsNullOrEmpty(Lsh))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入流水号", "提示");
                    return;
                }
                // With no callback assigned, confirming does nothing and the window stays open.
                if (build != null)
                {
                    build(Lsh,intLx);
                    IsShowCreatOrderWindow = false;
                }
                
            });

            
        }

        public ICommand EnsureCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        

        #region     是否显示下单界面
        /// <summary>
        /// Both commands hide the window by setting this to false through SetProperty, which
        /// notifies the bound view.
        /// </summary>
        public bool IsShowCreatOrderWindow
        {
            get
            {
                return isShowCreatOrderWindow;
            }
            set
            {
                SetProperty(ref isShowCreatOrderWindow, value, "IsShowCreatOrderWindow");
            }
        }
        #endregion

        public string Lsh
        {
            get
            {
                return lsh;
            }
            set
            {
                SetProperty(ref lsh, value, "Lsh");
            }
        }

        public Uri WindowUricreateorder
        {
            get { return windowUricreateorder; }
            set { SetProperty(ref windowUricreateorder, value, "WindowUricreateorder"); }
        }
    }
}
