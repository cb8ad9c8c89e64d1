/*
 * Holds the count of unhandled new orders and raises PropertyChanged only when that count actually
 * changes, so a bound view refreshes without repeat notices.
 */
using System.ComponentModel;

namespace WpfClient.Modules.Baidu.NativeCode
{
    /// <summary>
    /// 新订单提醒（页面脚本通过 reminder.newOrderCount 写入未处理订单数）
    /// </summary>
    public class BaiduNewOrderReminder : INotifyPropertyChanged
    {
        private int _newOrderCount;
        public int NewOrderCount
        {
            get { return _newOrderCount; }
            set
            {
                // Writing the same count again fires no event.
                if (_newOrderCount != value)
                {
                    _newOrderCount = value;
                    OnPropertyChanged("NewOrderCount");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
