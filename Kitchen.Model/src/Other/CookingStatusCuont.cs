/*
 * Holds two int counts, WaitDish and HadDish, both starting at 0. Their setters store the value
 * without raising PropertyChanged, so a bound view does not refresh when they change.
 */
using System.ComponentModel;

namespace Kitchen.Model.Other
{
    public class CookingStatusCuont : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }
        /// <summary>
        /// Accepts any int, negatives included.
        /// </summary>
        private int _WaitDish;
        /// <summary>
        /// 等待
        /// </summary>
        public int WaitDish
        {
            get { return _WaitDish; }
            set
            {
                _WaitDish = value;
            }
        }

        private int _HadDish;
        /// <summary>
        /// 切菜完成
        /// </summary>
        public int HadDish
        {
            get { return _HadDish; }
            set
            {
                _HadDish = value;
            }
        }
    }
}
