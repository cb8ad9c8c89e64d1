/*
 * Adds a Header caption to tab view models built on ScViewModelBase, raising
 * RaisePropertyChangedEvent only when the text changes; PointViewModel and RechargeRecordViewModel
 * set it in their constructors.
 */
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    /// <summary>
    /// Tab页基类
    /// </summary>
    public class TabItemBaseVM : ScViewModelBase
    {

        private string _header;
        /// <summary>
        /// 页头
        /// </summary>
        public string Header
        {
            get { return _header; }

            set
            {
                if (_header != value)
                {
                    _header = value;
                    RaisePropertyChangedEvent("Header");
                }
            }
        }

    }
}
