/*
 * Represents one seat in a bindable hall view. DataMember properties are filled from payload keys
 * such as no, active and total_price. IgnoreDataMember properties hold display state that the
 * client sets, such as selection, combined state, icon size and page index. Most setters assign
 * the value and raise a Prism PropertyChanged event only when it differs, using string or value
 * equality. Two members are derived: HasReservation pushes a Visibility into ShowReservation on
 * every set, and HasPaid recomputes a paid label from TotalPrice, Discount and Earnest each time
 * it is read.
 */
using System.Runtime.Serialization;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class SeatDTOViewModel : NotificationObject
    {
       
        private bool _isHaveGoods;
        [DataMember(Name = "has_goods")]
        public bool IsHaveGoods
        {
            get { return _isHaveGoods; }
            set
            {
                if (_isHaveGoods != value)
                {
                    _isHaveGoods = value;
                    RaisePropertyChanged(() => this.IsHaveGoods);
                }
            }
        }

        private bool _hasReservation;


        /// <summary>
        /// This setter has no equality check and raises no event for HasReservation itself. Every
        /// assignment, even a repeat, recomputes ShowReservation: true gives Visible and false
        /// gives Collapsed. ShowReservation's own guard then suppresses the event when the
        /// visibility is unchanged.
        /// </summary>
        [DataMember(Name = "has_reservation")]
        public bool HasReservation
        {
            get { return _hasReservation; }
            set
            {              
                _hasReservation = value;
                ShowReservation = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Starts Collapsed, so a seat with no reservation data hides whatever binds to
        /// ShowReservation.
        /// </summary>
        private Visibility _showReservation = Visibility.Collapsed;

        /// <summary>
        /// Runs before members are read from the payload and writes the Collapsed default straight
        /// to the field. A serializer that creates the object without running field initializers
        /// would otherwise leave the field at Visibility's default, Visible. If has_reservation is
        /// present, the HasReservation setter overwrites this value afterwards; if the key is
        /// absent, Collapsed stays. No event is raised, because the field is written directly.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingSeat(StreamingContext context)
        {
            _showReservation = Visibility.Collapsed;
        }

        /// <summary>
        /// Has no DataMember, so under the data-contract opt-in it never travels with the payload.
        /// It changes only through HasReservation or a direct assignment.
        /// </summary>
        public Visibility ShowReservation
        {
            get { return _showReservation; }
            set
            {
                if (_showReservation != value)
                {
                    _showReservation = value;
                    RaisePropertyChanged(() => this.ShowReservation);
                }
            }
        }
       
        private string _roomName;
        /// <summary>
        /// RoomName and ShowNo are excluded from the payload; they start null until the client sets
        /// them.
        /// </summary>
        [IgnoreDataMember]
        public string RoomName
        {
            get { return _roomName; }
            set
            {
                if (_roomName != value)
                {
                    _roomName = value;
                    RaisePropertyChanged(() => this.RoomName);
                }
            }
        }
        private string _showNo;
        [IgnoreDataMember]
        public string ShowNo
        {
            get { return _showNo; }
            set
            {
                if (_showNo != value)
                {
                    _showNo = value;
                    RaisePropertyChanged(() => this.ShowNo);
                }
            }
        }

        /// <summary>
        /// Id and the string members after it keep the raw text as sent. The != guard compares
        /// strings by value, so reassigning equal text raises no event.
        /// </summary>
        private string _id ; 
        [DataMember(Name="id")]
        public string Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged(() => this.Id);
                }
            }
        }
        string _no ; 
        [DataMember(Name="no")]
        public string No
        {
            get { return _no; }
            set
            {
                if (_no != value)
                {
                    _no = value;
                    RaisePropertyChanged(() => this.No);
                }
            }
        }
        string _active ;
        [DataMember(Name="active")]
        public string Active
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
        string _code ;
        [DataMember(Name="code")]
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    RaisePropertyChanged(() => this.Code);
                }
            }
        }
        string _combineId ;
        [DataMember(Name="combine_id")]
        public string CombineId
        {
            get { return _combineId; }
            set
            {
                if (_combineId != value)
                {
                    _combineId = value;
                    RaisePropertyChanged(() => this.CombineId);
                }
            }
        }
      bool _preCheckFlg ;
        
        [DataMember(Name="pre_check_flg")]
        public bool PreCheckFlg
        {
            get { return _preCheckFlg; }
            set
            {
                if (_preCheckFlg != value)
                {
                    _preCheckFlg = value;
                    RaisePropertyChanged(() => this.PreCheckFlg);
                }
            }
        }
       string _maximul ;
       
        [DataMember(Name="maximum")]
        public string Maximum
        {
            get { return _maximul; }
            set
            {
                if (_maximul != value)
                {
                    _maximul = value;
                    RaisePropertyChanged(() => this.Maximum);
                }
            }
        }
       string _cReservationId ; 

        [DataMember(Name="c_reservation_id")]
        public string CReservationId
        {
            get { return _cReservationId; }
            set
            {
                if (_cReservationId != value)
                {
                    _cReservationId = value;
                    RaisePropertyChanged(() => this.CReservationId);
                }
            }
        }
       string _moblie ; 
        [DataMember(Name="mobile")]
        public string Mobile
        {
            get { return _moblie; }
            set
            {
                if (_moblie != value)
                {
                    _moblie = value;
                    RaisePropertyChanged(() => this.Mobile);
                }
            }
        }
       string _name ; 
        [DataMember(Name="name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }
       string _number ; 
        [DataMember(Name="number")]
        public string Number
        {
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged(() => this.Number);
                }
            }
        }
       string _onTime ; 
        [DataMember(Name="ontime")]
        public string OnTime
        {
            get { return _onTime; }
            set
            {
                if (_onTime != value)
                {
                    _onTime = value;
                    RaisePropertyChanged(() => this.OnTime);
                }
            }
        }
        string _earnest ;
        [DataMember(Name="earnest")]
        public string Earnest
        {
            get { return _earnest; }
            set
            {
                if (_earnest != value)
                {
                    _earnest = value;
                    RaisePropertyChanged(() => this.Earnest);
                }
            }
        }
       string _discount ; 
        [DataMember(Name="discount")]
        public string Discount
        {
            get { return _discount; }
            set
            {
                if (_discount != value)
                {
                    _discount = value;
                    RaisePropertyChanged(() => this.Discount);
                }
            }
        }
        /// <summary>
        /// Computed on each read, with no backing field and no DataMember. Setting TotalPrice,
        /// Earnest or Discount raises events under those names only, not under HasPaid. Each string
        /// goes through double.TryParse with the current culture, and null or unparsable text
        /// counts as 0.
        /// </summary>
        public string HasPaid
        {
            get
            {
                double totalPrice;
                double.TryParse(TotalPrice, out totalPrice);
                // A total that is empty, zero or negative returns early, so a seat with an earnest
                // but no total shows no label.
                if (totalPrice<=0) return string.Empty;
                double earnest;
                double.TryParse(Earnest, out earnest);
                double discount;
                double.TryParse(Discount, out discount);
                // Returns 已付 when TotalPrice minus Discount is not above Earnest. With total 100,
                // discount 10 and earnest 90, the check 90 > 90 is false, so the result is 已付.
                // With earnest 50, 90 > 50 is true and the result is empty.
                return (totalPrice - discount) > earnest ? string.Empty : "已付";
            }
        }
       string _created ;
        [DataMember(Name="created")]
        public string Created
        {
            get { return _created; }
            set
            {
                if (_created != value)
                {
                    _created = value;
                    RaisePropertyChanged(() => this.Created);
                }
            }
        }
       string _currentNumber ; 

        [DataMember(Name="current_number")]
        public string CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                if (_currentNumber != value)
                {
                    _currentNumber = value;
                    RaisePropertyChanged(() => this.CurrentNumber);
                }
            }
        }
       string _totalPrice ;
        [DataMember(Name="total_price")]
        public string TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                if (_totalPrice != value)
                {
                    _totalPrice = value;
                    RaisePropertyChanged(() => this.TotalPrice);
                }
            }
        }
        /// <summary>
        /// ShowCombined and IsDeskChecked below are client-only flags, never read from or written
        /// to the payload.
        /// </summary>
        private bool _showCombined;
        /// <summary>
        /// 得到该台位是否存在合台
        /// </summary>
        [IgnoreDataMember]
        public bool ShowCombined
        {
            get { return _showCombined; }
            set
            {
                if (_showCombined != value)
                {
                    _showCombined = value;
                    RaisePropertyChanged(() => this.ShowCombined);
                }
            }
        }

        private bool _isDeskChecked;
        /// <summary>
        /// 台位是否被选中
        /// </summary>
        [IgnoreDataMember]
        public bool IsDeskChecked
        {
            get { return _isDeskChecked; }
            set
            {
                if (_isDeskChecked != value)
                {
                    _isDeskChecked = value;
                    RaisePropertyChanged(() => this.IsDeskChecked);
                }
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SeatDTOViewModel()
        {
            // Both flags already default to false, so these assignments hit the equality guards
            // and raise no events; they only restate the starting state.
            IsDeskChecked = ShowCombined = false;
        }

        /// <summary>
        /// PageIndex is client-only text; nothing in this class parses it.
        /// </summary>
        private string _pageIndex;
        /// <summary>
        /// 页码
        /// </summary>
        [IgnoreDataMember]
        public string PageIndex
        {
            get { return _pageIndex; }
            set
            {
                if (_pageIndex != value)
                {
                    _pageIndex = value;
                    RaisePropertyChanged(() => this.PageIndex);
                }
            }
        }

        /// <summary>
        /// 台位ICON高
        /// </summary>
        private int _iconHeight;
        /// <summary>
        /// IconHeight, IconWidth and IconFontSize start at 0, are set by the client and never come
        /// from the payload.
        /// </summary>
        [IgnoreDataMember]
        public int IconHeight
        {
            get { return _iconHeight; }
            set
            {
                if (_iconHeight != value)
                {
                    _iconHeight = value;
                    RaisePropertyChanged(() => this.IconHeight);
                }
            }
        }

        /// <summary>
        /// 台位ICON宽
        /// </summary>
        private int _iconWidth;
        [IgnoreDataMember]
        public int IconWidth
        {
            get { return _iconWidth; }
            set
            {
                if (_iconWidth != value)
                {
                    _iconWidth = value;
                    RaisePropertyChanged(() => this.IconWidth);
                }
            }
        }
        /// <summary>
        /// 台位ICON字体大小
        /// </summary>
        private int _iconFontSize;
        [IgnoreDataMember]
        public int IconFontSize
        {
            get { return _iconFontSize; }
            set
            {
                if (_iconFontSize != value)
                {
                    _iconFontSize = value;
                    RaisePropertyChanged(() => this.IconFontSize);
                }
            }
        }

        /// <summary>
        /// 台位ICON名称是否显示
        /// </summary>
        private Visibility _isShowDeskCode;
        /// <summary>
        /// Unlike ShowReservation, this field has no initializer. It starts at Visibility's default
        /// value, Visible, until the client sets it.
        /// </summary>
        [IgnoreDataMember]
        public Visibility IsShowDeskCode
        {
            get { return _isShowDeskCode; }
            set
            {
                if (_isShowDeskCode != value)
                {
                    _isShowDeskCode = value;
                    RaisePropertyChanged(() => this.IsShowDeskCode);
                }
            }
        }
    }
}
