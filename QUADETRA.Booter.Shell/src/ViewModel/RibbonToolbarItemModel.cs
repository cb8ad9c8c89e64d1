/*
 * Bindable item for the top toolbar. Four of its properties raise PropertyChanged through
 * NotifyModelBase on every set, even when the value is unchanged, so bound views refresh. The rest
 * are plain storage whose later changes bindings do not see, so they should be filled in before
 * the item is bound.
 */
namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    using System;
    using System.Windows.Input;
    using LorveZo.Tool.DataTool;

    /// <summary>
    /// 顶部工具条Item对象
    /// </summary>
    public class RibbonToolbarItemModel : NotifyModelBase
    {

        private string _messageCount;
        /// <summary>
        /// 需要显示的消息数
        /// </summary>
        public string MessageCount
        {
            get
            {
                return _messageCount;
            }
            set
            {
                _messageCount = value;
                // The string must match the property name exactly; a misspelling leaves bindings
                // on MessageCount stale without any error.
                RaisePropertyChangedEvent("MessageCount");
            }
        }
        /// <summary>
        /// 排序Index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isChecked = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                RaisePropertyChangedEvent("IsChecked");
            }
        }

        /// <summary>
        /// 命令
        /// </summary>
        public ICommand Command { get; set; }

        private bool _isLoaded;
        /// <summary>
        /// 是否已经加载
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { _isLoaded = value; }
        }

        private string _image;
        /// <summary>
        /// 默认图片
        /// </summary>
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Image and SelectedImage are separate paths; nothing here switches between them when
        /// IsChecked changes, so that choice is left to the view.
        /// </summary>
        private string _selectedImage;
        /// <summary>
        /// 选中的图片地址
        /// </summary>
        public string SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; }
        }

        private string _loadName;
        /// <summary>
        /// 加载的UI名称
        /// </summary>
        public string LoadName
        {
            get { return _loadName; }
            set { _loadName = value; }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a Name binding shows blank text before
        /// any set.
        /// </summary>
        private string _nameCore = "";
        /// <summary>
        /// 用来显示的菜单名
        /// </summary>
        public string Name
        {
            get
            {
                return _nameCore;
            }
            set
            {
                _nameCore = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        private bool _IsNewBorder = false;

        public bool IsNewBorder
        {
            get { return _IsNewBorder; }
            set { _IsNewBorder = value; RaisePropertyChangedEvent("IsNewBorder"); }
        }
    }
}
