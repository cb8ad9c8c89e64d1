/*
 * A restaurant room record: Id and Name are tagged with DataField keys, while IsChecked is a
 * UI-only selection flag and is the only property that raises change notifications.
 */
using Microsoft.Practices.Prism.ViewModel;
using LorveZo.Tool.Common;

namespace WpfClient.Modules.HallModule.Model
{
    /// <summary>
    /// 餐厅实体
    /// </summary>
    public class RoomModel : NotificationObject
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataField("id")]
        public int Id { get; set; }

        /// <summary>
        /// 餐厅名称
        /// </summary>
        [DataField("name")]
        public string Name { get; set; }

        private bool _isChecked;

        /// <summary>
        /// 复选框是否选
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Notifies only on a real toggle, so setting the same value twice does not refresh
                // bindings.
                if (!Equals(_isChecked, value))
                {
                    _isChecked = value;
                    // The lambda form yields "IsChecked" from the expression itself.
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
    }
}
