/*
 * Holds two counts, active and total, from the room_status entries of a hall seat response. Each
 * setter notifies only when the integer changes, so setting the same number twice notifies once.
 */
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.DataTransportObject.Hall
{

   [DataContract]
    public class RoomStatusDTO : NotificationObject
    {
       int _active;

       int _total;       
     
       [DataMember(Name="active")]
       public int Active
       {
           get { return _active; }
           set
           {
               if (_active != value)
               {
                   _active = value;
                   RaisePropertyChanged(() => this.Active);
               }
           }
       }
       [DataMember(Name="total")]
       public int Total
       {
           get { return _total; }
           set
           {
               if (_total != value)
               {
                   _total = value;
                   RaisePropertyChanged(() => this.Total);
               }
           }
       }
       
    }
}
