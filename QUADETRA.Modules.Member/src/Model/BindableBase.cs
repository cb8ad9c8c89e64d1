using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// Base class providing property change notification.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Updates the property value and raises the change notification.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="properValue">The proper value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="properName">Name of the proper.</param>
        /// <returns></returns>
        protected bool UpdateProper<T>(ref T properValue, T newValue, string properName = "")
        {
            // Equal values raise no notification and return false, so callers can tell whether
            // anything changed.
            if (object.Equals(properValue, newValue)) return false;

            properValue = newValue;
            this.OnPropertyChanged(properName);
            return true;
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a direct member access such as () => Name; any other
            // expression throws an InvalidCastException.
            var memberExpression = (MemberExpression)propertyExpression.Body;
            this.OnPropertyChanged(memberExpression.Member.Name);
        }
    }
}
