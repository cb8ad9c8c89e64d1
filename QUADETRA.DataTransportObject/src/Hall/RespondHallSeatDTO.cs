/*
 * Represents a hall seat response. The seat, room_status, conditions and paging keys fill four
 * notifying properties that a view can bind to. The constructor gives each of the four a fresh
 * empty object. Each setter compares by reference and raises PropertyChanged only when a different
 * instance is assigned. Adding or removing seats inside the existing collection is reported by
 * ObservableCollection itself, not by these setters.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class RespondHallSeatDTO:NotificationObject
    {
        ObservableCollection<SeatDTOViewModel> _seat; 
        ObservableCollection<RoomStatusDTO> _roomStatus;
        ConditionsDTO _conditions;
        //翻页对象
        PagingDTO _pages = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RespondHallSeatDTO()
      {
          // These assignments go through the setters, so each raises PropertyChanged during
          // construction, before any outside listener can hold a reference to the object.
          Seat=new ObservableCollection<SeatDTOViewModel>();
          RoomStatus=new ObservableCollection<RoomStatusDTO>();
          Conditions=new ConditionsDTO();
          //创建翻页对象
          Pages = new PagingDTO();
      }
        [DataMember(Name="seat")]
        public ObservableCollection<SeatDTOViewModel> Seat
        {
            get { return _seat; }
            set
            {
                if (_seat != value)
                {
                    _seat = value;
                    RaisePropertyChanged(() => this.Seat);
                }
            }
        }
        [DataMember(Name="room_status")]
        public ObservableCollection<RoomStatusDTO> RoomStatus
        {
            get { return _roomStatus; }
            set
            {
                if (_roomStatus != value)
                {
                    _roomStatus = value;
                    RaisePropertyChanged(() => this.RoomStatus);
                }
            }
        }
        [DataMember(Name="conditions")]
        public ConditionsDTO Conditions
        {
            get { return _conditions; }
            set
            {
                if (_conditions != value)
                {
                    _conditions = value;
                    RaisePropertyChanged(() => this.Conditions);
                }
            }
        }
        /// <summary>
        /// 翻页对象
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Pages
        {
            get { return _pages; }
            set
            {
                if (_pages != value)
                {
                    _pages = value;
                    RaisePropertyChanged(() => this.Pages);
                }
            }
        }
    }
}
