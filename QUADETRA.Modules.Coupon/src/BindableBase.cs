/*
 * Base class for bindable models: it raises PropertyChanged by name, and UpdateProper stores a new
 * value and notifies only when that value differs.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace WpfClient.Modules.Coupon
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool UpdateProper<T>(ref T properValue, T newValue, string properName = "")
        {
            // Equals(object, object) treats two nulls as equal, so nothing is raised. An empty
            // properName raises an event with an empty name, which WPF reads as all properties
            // having changed.
            if (Equals(properValue, newValue)) return false;

            properValue = newValue;
            OnPropertyChanged(properName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The body must be a member access such as () => Name, which yields "Name". Any other
            // body shape throws on the cast.
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
