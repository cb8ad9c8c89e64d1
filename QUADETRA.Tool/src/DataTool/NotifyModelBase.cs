using System.ComponentModel;
using System.Runtime.Serialization;

namespace LorveZo.Tool.DataTool
{
    /// <summary>
    /// Only the class is marked DataContract; derived members need their own DataMember attributes
    /// to be serialized.
    /// </summary>
    [DataContract]
    public class NotifyModelBase : INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the <see cref="PropertyChanged" /> event.</param>
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            // Copying the handler first keeps the null check and the call on the same delegate if
            // a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
