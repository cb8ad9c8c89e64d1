/*
 * Holds a member's profile for display: identity, creation time, mobile, card numbers, balance,
 * points and level name, all as strings. Setters store the value and call
 * RaisePropertyChangedEvent with the property name. None of them parse or validate, so a null or
 * malformed value is kept as given. RespondMemberInfoDTOViewModel creates one of these as its
 * MemberInfo.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class MemberInfoDTOViewModel : NotifyObject
    {
        private object viewtag;
        private string id;
        private string name;
        /// <summary>
        /// Created is text, not a DateTime; this class does no date parsing or formatting.
        /// </summary>
        private string created;
        private string mobile;
        private string sid;
        private string serialnumber;
        /// <summary>
        /// AccountAmount and TotalPoint are held as strings, so sorting or summing them needs a
        /// conversion outside this class.
        /// </summary>
        private string accountamount;
        private string totalpoint;
        private string levelname;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public MemberInfoDTOViewModel()
        {
            // ViewTag is the only member the constructor sets; every string field starts as null.
            ViewTag = new DynamicViewModel();
        }

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                RaisePropertyChangedEvent("ID");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        public string Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
                RaisePropertyChangedEvent("Created");
            }
        }

        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                RaisePropertyChangedEvent("Mobile");
            }
        }

        /// <summary>
        /// Sid and SerialNumber are separate fields; nothing here links them or derives one from
        /// the other.
        /// </summary>
        public string Sid
        {
            get
            {
                return sid;
            }
            set
            {
                sid = value;
                RaisePropertyChangedEvent("Sid");
            }
        }

        public string SerialNumber
        {
            get
            {
                return serialnumber;
            }
            set
            {
                serialnumber = value;
                RaisePropertyChangedEvent("SerialNumber");
            }
        }

        public string AccountAmount
        {
            get
            {
                return accountamount;
            }
            set
            {
                accountamount = value;
                RaisePropertyChangedEvent("AccountAmount");
            }
        }

        public string TotalPoint
        {
            get
            {
                return totalpoint;
            }
            set
            {
                totalpoint = value;
                RaisePropertyChangedEvent("TotalPoint");
            }
        }

        /// <summary>
        /// LevelName is a ready-made label; the class keeps no level number to derive it from.
        /// </summary>
        public string LevelName
        {
            get
            {
                return levelname;
            }
            set
            {
                levelname = value;
                RaisePropertyChangedEvent("LevelName");
            }
        }
    }
}
