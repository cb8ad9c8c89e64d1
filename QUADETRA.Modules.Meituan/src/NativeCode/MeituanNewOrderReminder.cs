/*
 * Page script sets the new-order count through the registered reminder object. PropertyChanged for
 * NewOrderCount is raised only when the value differs from the stored one.
 */
using System.ComponentModel;
using System.Windows;

namespace WpfClient.Modules.Meituan.NativeCode
{
    public class MeituanNewOrderReminder : INotifyPropertyChanged
    {
        private int _newOrderCount;
        public int NewOrderCount
        {
            get { return _newOrderCount; }
            set
            {
                // For example, setting 2 and then 2 raises one event, while 2 and then 0 raises
                // two.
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
                PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
