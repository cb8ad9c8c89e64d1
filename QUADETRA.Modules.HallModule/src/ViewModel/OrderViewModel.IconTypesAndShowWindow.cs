using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.HallModule.ViewModel
{

    public partial class OrderViewModel : ScViewModelBase
    {
    }

    /// <summary>
    /// 前端Icon显示
    /// </summary>
    public class FrontIconType
    {
        //空白
        public const string none = "none";
        //换
        public const string change = "change";
        //加
        public const string give = "give";
    }

    /// <summary>
    /// 后端显示
    /// </summary>
    public class BehindStatusType
    {
        /// <summary>
        /// Empty string, unlike FrontIconType.none which is the literal "none"; code comparing tags
        /// must not mix the two.
        /// </summary>
        public const string none = "";
        /// <summary>
        /// 鸡（机）
        /// </summary>
        public const string ji_qi = "ji_qi";
        /// <summary>
        /// 交（椒）
        /// </summary>
        public const string change = "jiao_qi";
        /// <summary>
        /// 家（加）
        /// </summary>
        public const string jia_ji = "jia_ji";
        /// <summary>
        /// 急 ; 催
        /// </summary>
        public const string give = "hurry_dishes";


        //桌台相关
        /// <summary>
        /// 下单桌台_桌台 【机】
        /// </summary>
        public const string desk_ji_qi = "desk_ji_qi";
        /// <summary>
        /// 要换桌台_桌台 【椒】
        /// </summary>
        public const string desk_change = "desk_jiao_qi";
        /// <summary>
        /// 添加桌台_桌台【加】
        /// </summary>
        public const string desk_jia_ji = "desk_jia_ji";


    }

    /// <summary>
    /// 点菜详细信息显示窗口VM
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OrderViewShowWindowViewModel : PopWindowViewModelBase
    {
        private bool isShowView;
        private Uri showViewUri;
        /// <summary>
        /// NonShared export gives every import its own window model, so closing one popup never
        /// hides another.
        /// </summary>
        [ImportingConstructor]
        public OrderViewShowWindowViewModel(IEventAggregator eventAggregator)
        {
            // The URI must be set before the view binds, so it is assigned in the constructor
            // rather than lazily.
            InitUri();
            InitCommand();
        }

        private void InitUri()
        {
            // Pack URI naming the QUADETRA.Modules.HallModule assembly, not this namespace; if the
            // assembly is renamed the popup content fails to load.
            ShowViewUri = new Uri("QUADETRA.Modules.HallModule;component/View/OrderViewWindow/OrderViewWindow.xaml", UriKind.RelativeOrAbsolute);
        }

        private void InitCommand()
        {
            // Closing only clears IsShowView; the view model, its URI and any state stay alive for
            // reuse.
            CloseCommand = new RelayCommand(() =>
            {
                IsShowView = false;
            });
        }

        public bool IsShowView
        {
            get { return isShowView; }
            set
            {
                // The name string must match the property exactly or bindings never see the
                // change.
                SetProperty(ref isShowView, value, "IsShowView");
            }
        }

        /// <summary>
        /// 窗口内容的视图uri
        /// </summary>
        public Uri ShowViewUri
        {
            get { return showViewUri; }
            set
            {
                SetProperty(ref showViewUri, value, "ShowViewUri");
            }
        }
    }
}
