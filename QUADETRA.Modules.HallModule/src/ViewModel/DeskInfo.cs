/*
 * Plain data holder for one desk's identifiers, room name and seat number as strings, with no
 * logic; every property stays null until set.
 */
namespace WpfClient.Modules.HallModule.ViewModel
{
    public class DeskInfo
    {
        public string CombineId
        {
            get;
            set;
        }

        public string SeatNo
        {
            get;
            set;
        }

        public string RoomName
        {
            get;
            set;
        }

        public string SeatId
        {
            get;
            set;
        }

        public string OrderId
        {
            get;
            set;
        }

    }
}
