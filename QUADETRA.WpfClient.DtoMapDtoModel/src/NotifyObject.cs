/*
 * Base class that gives derived types a PropertyChanged event and two protected raisers,
 * OnPropertyChanged and RaisePropertyChangedEvent, which behave identically.
 */
using System.ComponentModel;
using DtoMapDtoModel.Annotations;

namespace DtoMapDtoModel
{
    public class NotifyObject : INotifyPropertyChanged
    {
        #region Property Change Notification

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local before the null check avoids a race in which the last
            // handler unsubscribes between the check and the call.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
