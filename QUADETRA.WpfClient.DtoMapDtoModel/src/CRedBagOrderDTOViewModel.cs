/*
 * Holds one red-packet order record as bindable properties: each setter stores the value in its
 * backing field and then calls the inherited RaisePropertyChangedEvent with the property's name,
 * and each getter returns the field unchanged. No setter validates, converts or compares against
 * the old value, so assigning the same value again still calls RaisePropertyChangedEvent. Most
 * fields are strings; only TotalPrice and Pages are integers. RedBagInfoDTOViewModel creates one
 * of these in its constructor and exposes it as CRedBagOrder.
 */
namespace DtoMapDtoModel
{
    public class CRedBagOrderDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                // The field is written before the call, so a listener that reads ViewTag in
                // response already sees the new value. The string argument must stay identical to
                // the property name for name-based listeners to match it.
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        /// <summary>
        /// Assigning through the property rather than the field means RaisePropertyChangedEvent
        /// runs even during construction. Every new instance gets its own DynamicViewModel, so
        /// ViewTag is non-null until a caller sets it otherwise.
        /// </summary>
        public CRedBagOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// ID
        /// </summary>
        private string id;
        public string Id
        {
            set
            {
                id = value;
                RaisePropertyChangedEvent("Id");
            }
            get { return id; }
        }
        /// <summary>
        /// 电话号码
        /// </summary>
        private string mobile;
        public string Mobile
        {
            set
            {
                mobile = value;
                RaisePropertyChangedEvent("Mobile");
            }
            get { return mobile; }
        }
        /// <summary>
        /// 主题码
        /// </summary>
        private string discerncode;
        public string DiscernCode
        {
            set
            {
                discerncode = value;
                RaisePropertyChangedEvent("DiscernCode");
            }
            get { return discerncode; }
        }
        /// <summary>
        /// 是否被抢  0：未被抢 1：已被抢
        /// </summary>
        private string active;
        /// <summary>
        /// Kept as text, so the two states are the strings "0" and "1". Comparing against the
        /// integers 0 or 1 without parsing will not match, and any other string is stored as given.
        /// </summary>
        public string Active
        {
            set
            {
                active = value;
                RaisePropertyChangedEvent("Active");
            }
            get { return active; }
        }
        /// <summary>
        /// 发送日期
        /// </summary>
        private string sendtime;
        /// <summary>
        /// The date is held as a string with no parsing, so its format is whatever the caller
        /// assigns. Comparing or ordering it works on the text, not on a date.
        /// </summary>
        public string SendTime
        {
            set
            {
                sendtime = value;
                RaisePropertyChangedEvent("SendTime");
            }
            get { return sendtime; }
        }
        /// <summary>
        /// 查看次数
        /// </summary>
        private string visitednum;
        /// <summary>
        /// Counts here are strings, so a caller doing arithmetic must parse them first; "3" and "4"
        /// concatenate to "34" rather than summing to 7.
        /// </summary>
        public string VisitedNum
        {
            set
            {
                visitednum = value;
                RaisePropertyChangedEvent("VisitedNum");
            }
            get { return visitednum; }
        }
        /// <summary>
        /// 凭证次数
        /// </summary>
        private string vouchernumber;
        public string VoucherNumber
        {
            set
            {
                vouchernumber = value;
                RaisePropertyChangedEvent("VoucherNumber");
            }
            get { return vouchernumber; }
        }

        /// <summary>
        /// 新会员领取数量
        /// </summary>
        private string newmembernum;
        public string NewMemberNum
        {
            set
            {
                newmembernum = value;
                RaisePropertyChangedEvent("NewMemberNum");
            }
            get { return newmembernum; }
        }

        /// <summary>
        /// 二维码
        /// </summary>
        private string qrcode;
        public string QrCode
        {
            set
            {
                qrcode = value;
                RaisePropertyChangedEvent("QrCode");
            }
            get { return qrcode; }
        }

        /// <summary>
        /// 门店带商城二维码
        /// </summary>
        private string companyqrcode;
        public string CompanyQrCode
        {
            set
            {
                companyqrcode = value;
                RaisePropertyChangedEvent("CompanyQrCode");
            }
            get { return companyqrcode; }
        }

        /// <summary>
        /// 总金额
        /// </summary>
        private int totalprice;
        /// <summary>
        /// Unlike the other values here, TotalPrice is an int. It defaults to 0 on a new instance
        /// and cannot hold a fractional amount.
        /// </summary>
        public int TotalPrice
        {
            set
            {
                totalprice = value;
                RaisePropertyChangedEvent("TotalPrice");
            }
            get { return totalprice; }
        }

        /// <summary>
        /// 领取人
        /// </summary>
        private string staffname;
        public string StaffName
        {
            set
            {
                staffname = value;
                RaisePropertyChangedEvent("StaffName");
            }
            get { return staffname; }
        }

        /// <summary>
        /// 页面个数
        /// </summary>
        private int pages;
        /// <summary>
        /// Defaults to 0 until set, and no check stops a negative value.
        /// </summary>
        public int Pages
        {
            set
            {
                pages = value;
                RaisePropertyChangedEvent("Pages");
            }
            get { return pages; }
        }
        
        
      
    }
}
