/*
 * Stores arbitrary members in a dictionary behind C# dynamic access and raises PropertyChanged on
 * every assignment, so WPF bindings to those names refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Reflection;

namespace DtoMapDtoModel
{
    public class DynamicViewModel : DynamicObject, INotifyPropertyChanged
    {
        public Dictionary<string, object> propertyDictionary = new Dictionary<string, object>();//属性字典
        public Dictionary<string, PropertyInfo> propertyInfoDictionary = new Dictionary<string, PropertyInfo>();
        private void SetMember(string name, object value)
        {
            propertyDictionary[name] = value;
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Always returns true, so any name can be assigned, whether new or existing. Every
        /// assignment notifies, even when the value is unchanged.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            SetMember(binder.Name, value);
            return true;
        }

        /// <summary>
        /// For a name never assigned this returns false, and the dynamic binder then throws at the
        /// call site.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return propertyDictionary.TryGetValue(binder.Name, out result);
        }



        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
