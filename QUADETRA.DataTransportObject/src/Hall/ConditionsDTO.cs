/*
 * Holds one room-type filter value read from the c_room_type_id key. Its setter raises a Prism
 * property-changed notification only when an assignment changes the string. RespondHallSeatDTO
 * carries one of these as Conditions.
 */
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.ViewModel;


namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class ConditionsDTO:NotificationObject
    {
        string _cRoomTypeId;
        [DataMember(Name="c_room_type_id")]
        public string CRoomTypeId
        {
            get { return _cRoomTypeId; }
            set
            {
                if (_cRoomTypeId != value)
                {
                    _cRoomTypeId = value;
                    RaisePropertyChanged(() => this.CRoomTypeId);
                }
            }
        }
    }
}
