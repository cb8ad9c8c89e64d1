/*
 * Holds the room list from hall initialization as an observable collection of IdAndNameDTO. Each
 * item's IsChecked raises change notifications so bound views update. Neither type carries
 * data-contract attributes.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Practices.Prism.ViewModel;








namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 获取普通房间接口
    /// </summary>
    public class RespondHallInitDTO
    {
        public RespondHallInitDTO()
        {
            RoomList = new System.Collections.ObjectModel.ObservableCollection<IdAndNameDTO>();
        }

        public System.Collections.ObjectModel.ObservableCollection<IdAndNameDTO> RoomList { get; set; }
    }

    public class IdAndNameDTO : NotificationObject
    {
        public string Id { get; set; }

        public string Name { get; set; }

        private bool _isChecked;

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // The equality check means setting an unchanged value raises no event; Id and Name
                // never notify.
                if (_isChecked!=value)
                {
                    _isChecked = value;
                    RaisePropertyChanged(()=>IsChecked);
                }
            }
        }

    }
}
