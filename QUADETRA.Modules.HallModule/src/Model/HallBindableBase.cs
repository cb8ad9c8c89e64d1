/*
 * Gives hall models a change-notifying base: derived setters call UpdateProper, which stores the
 * value and raises PropertyChanged only when it differs. OnPropertyChanged can also be called
 * directly, either with a name string or with a lambda whose member name is taken from the
 * expression.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace WpfClient.Modules.HallModule.Model
{
    public abstract class HallBindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="properValue"></param>
        /// <param name="newValue"></param>
        /// <param name="properName"></param>
        /// <returns></returns>
        protected bool UpdateProper<T>(ref T properValue, T newValue, string properName = "")
        {
            // object.Equals handles nulls on either side, so assigning null over null counts as
            // unchanged and raises nothing.
            if (Equals(properValue, newValue))
                return false;

            properValue = newValue;
            // With the default empty name, WPF treats the event as "all properties changed" and
            // refreshes every binding on the object.
            OnPropertyChanged(properName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The cast needs a plain member access such as () => Name; an expression like () => a
            // + b is not a MemberExpression and throws.
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
