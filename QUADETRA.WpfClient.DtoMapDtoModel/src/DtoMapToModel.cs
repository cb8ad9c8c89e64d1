/*
 * Defines bindable data holders that derive from NotifyObject; each property setter stores its
 * value and then calls RaisePropertyChangedEvent with the property's own name. Every class gets a
 * fresh DynamicViewModel as its ViewTag when constructed. Parent classes build their nested
 * children and most of their collections in their constructors, so a newly created parent already
 * holds a full tree: a log item with three voucher parts, a print-settings list whose entries each
 * hold a printer and a printer setting, and a hand-over outline three levels deep. There is no
 * logic beyond get and set, so no call order is required, but a few list properties start as null
 * and must be assigned before use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    #region 取消核销的记录
    /// <summary>
    /// One cancel-after-verification log entry, assembled from three separate NotifyObject parts:
    /// the voucher, the voucher order and the consume record. Each part raises its own
    /// notifications, so a change inside CVoucher is reported by CVoucher itself and not by this
    /// item.
    /// </summary>
    public class RespondCancelAfterVerificationLogsItemDTOViewModel : NotifyObject
    {
        /// <summary>
        /// ViewTag is assigned through its property, so RaisePropertyChangedEvent("ViewTag") runs
        /// while the object is still being constructed. The three nested parts are written straight
        /// to their fields and raise nothing. After construction there are four DynamicViewModel
        /// instances: this item's own, plus one made by each nested constructor.
        /// </summary>
        public RespondCancelAfterVerificationLogsItemDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            cvoucher = new RespondCancelAfterVerificationLogsCVoucherDTOViewModel();
            cvoucherorder = new RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel();
            cvoucherorderconsume = new RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel();
        }
        /// <summary>
        /// Typed as Object rather than DynamicViewModel, so the setter accepts any value, including
        /// null, in place of the constructor's default. Code that reads ViewTag has to cast it and
        /// should not assume the default type is still there.
        /// </summary>
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                // There is no equality check, so assigning the same value again still calls
                // RaisePropertyChangedEvent.
                this.viewtag = value;
                // The name is a string literal that the compiler does not check against the
                // property. If the property is renamed, this literal has to be changed with it, or
                // notifications will carry a name that no longer exists.
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        private RespondCancelAfterVerificationLogsCVoucherDTOViewModel cvoucher;
        public RespondCancelAfterVerificationLogsCVoucherDTOViewModel CVoucher
        {
            get { return cvoucher; }
            set
            {
                // Assigning a new CVoucher replaces the whole reference. Code still holding the
                // previous object keeps editing an instance this item no longer points to. Null is
                // accepted here and overrides the non-null default set by the constructor.
                this.cvoucher = value;
                this.RaisePropertyChangedEvent("CVoucher");
            }
        }


        private RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel cvoucherorder;
        public RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel CVoucherOrder
        {
            get { return cvoucherorder; }
            set
            {
                this.cvoucherorder = value;
                this.RaisePropertyChangedEvent("CVoucherOrder");
            }
        }


        private RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel cvoucherorderconsume;
        public RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel CVoucherOrderConsume
        {
            get { return cvoucherorderconsume; }
            set
            {
                this.cvoucherorderconsume = value;
                this.RaisePropertyChangedEvent("CVoucherOrderConsume");
            }
        }

    }

    /// <summary>
    /// The voucher part of a log entry: a name and a validity window.
    /// </summary>
    public class RespondCancelAfterVerificationLogsCVoucherDTOViewModel : NotifyObject
    {
        public RespondCancelAfterVerificationLogsCVoucherDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }


        /// <summary>
        /// StartTime and EndTime are plain strings. This class does no date parsing and no
        /// start-before-end check, so any text, including empty or null, is stored exactly as
        /// given.
        /// </summary>
        private string starttime;
        public string StartTime
        {
            get { return starttime; }
            set
            {
                this.starttime = value;
                this.RaisePropertyChangedEvent("StartTime");
            }
        }


        private string endtime;
        public string EndTime
        {
            get { return endtime; }
            set
            {
                this.endtime = value;
                this.RaisePropertyChangedEvent("EndTime");
            }
        }

    }

    /// <summary>
    /// The order part of a log entry. Every field is a string, so values are shown exactly as
    /// received and nothing is converted or checked here.
    /// </summary>
    public class RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel : NotifyObject
    {
        public RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        private string mobile;
        public string Mobile
        {
            get { return mobile; }
            set
            {
                this.mobile = value;
                this.RaisePropertyChangedEvent("Mobile");
            }
        }


        /// <summary>
        /// Holding Number as a string keeps leading zeros and any non-digit characters intact. That
        /// would not be true if it were an int.
        /// </summary>
        private string number;
        public string Number
        {
            get { return number; }
            set
            {
                this.number = value;
                this.RaisePropertyChangedEvent("Number");
            }
        }


        private string created;
        public string Created
        {
            get { return created; }
            set
            {
                this.created = value;
                this.RaisePropertyChangedEvent("Created");
            }
        }


        /// <summary>
        /// This EndTime belongs to the order and is stored separately from CVoucher.EndTime.
        /// Nothing keeps the two in step.
        /// </summary>
        private string endtime;
        public string EndTime
        {
            get { return endtime; }
            set
            {
                this.endtime = value;
                this.RaisePropertyChangedEvent("EndTime");
            }
        }

    }

    /// <summary>
    /// The consume part of a log entry: the remaining voucher value and a creation time.
    /// </summary>
    public class RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel : NotifyObject
    {
        public RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        /// <summary>
        /// VoucherRemaining is text, so no arithmetic is possible on it here. A caller that needs a
        /// number has to parse it and deal with values that fail to parse.
        /// </summary>
        private string voucherremaining;
        public string VoucherRemaining
        {
            get { return voucherremaining; }
            set
            {
                this.voucherremaining = value;
                this.RaisePropertyChangedEvent("VoucherRemaining");
            }
        }


        private string created;
        public string Created
        {
            get { return created; }
            set
            {
                this.created = value;
                this.RaisePropertyChangedEvent("Created");
            }
        }

    }

    /// <summary>
    /// Query parameters for fetching cancel-after-verification logs: a Mobile filter, a Start/End
    /// range and paging. The constructor creates Paging, so it is non-null until someone explicitly
    /// assigns null.
    /// </summary>
    public class RequestCancelAfterVerificationLogsDTOViewModel : NotifyObject
    {
        public RequestCancelAfterVerificationLogsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // Paging is written to the field directly, so no notification is raised for it during
            // construction. Only ViewTag notifies at that point.
            paging = new RequestPagingDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        private RequestPagingDTOViewModel paging;
        public RequestPagingDTOViewModel Paging
        {
            get { return paging; }
            set
            {
                this.paging = value;
                this.RaisePropertyChangedEvent("Paging");
            }
        }


        private string mobile;
        public string Mobile
        {
            get { return mobile; }
            set
            {
                this.mobile = value;
                this.RaisePropertyChangedEvent("Mobile");
            }
        }


        /// <summary>
        /// Start and End are free text with no format or ordering check in this class. An empty
        /// string and null are both stored as they are, and telling them apart is left to whoever
        /// consumes the request.
        /// </summary>
        private string start;
        public string Start
        {
            get { return start; }
            set
            {
                this.start = value;
                this.RaisePropertyChangedEvent("Start");
            }
        }


        private string end;
        public string End
        {
            get { return end; }
            set
            {
                this.end = value;
                this.RaisePropertyChangedEvent("End");
            }
        }

    }
    #endregion
    
    #region 前台功能设置序列化对象
    /// <summary>
    /// A container for a list of function-setting entries, each of which can be selected on its
    /// own.
    /// </summary>
    public class RespondFunctionSettingsDTOViewModel : NotifyObject
    {
        public RespondFunctionSettingsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            // An ObservableCollection raises CollectionChanged when items are added or removed.
            // Edits to the list's contents are therefore reported without going through the
            // ListDatas setter, which only runs when the whole collection is swapped.
            listdatas = new ObservableCollection<RespondFunctionSettingsArrayDTOViewModel>();
        }

        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private ObservableCollection<RespondFunctionSettingsArrayDTOViewModel> listdatas;
        public ObservableCollection<RespondFunctionSettingsArrayDTOViewModel> ListDatas
        {
            get { return listdatas; }
            set
            {
                this.listdatas = value;
                this.RaisePropertyChangedEvent("ListDatas");
            }
        }
        
    }

    /// <summary>
    /// One function-setting entry: ID, Name, Sort and IsSelect.
    /// </summary>
    public class RespondFunctionSettingsArrayDTOViewModel : NotifyObject
    {
        public RespondFunctionSettingsArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        private int id;
        public int ID
        {
            get { return id; }
            set
            {
                this.id = value;
                this.RaisePropertyChangedEvent("ID");
            }
        }
        
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }
        
        /// <summary>
        /// Sort defaults to 0, so entries that are never assigned all share the same value. This
        /// class only stores Sort and never reorders ListDatas by it.
        /// </summary>
        private int sort;
        public int Sort
        {
            get { return sort; }
            set
            {
                this.sort = value;
                this.RaisePropertyChangedEvent("Sort");
            }
        }
        
        /// <summary>
        /// IsSelect starts as false. Each entry keeps its own flag, and nothing here limits how
        /// many entries in a list can be selected at once.
        /// </summary>
        private bool isselect;
        public bool IsSelect
        {
            get { return isselect; }
            set
            {
                this.isselect = value;
                this.RaisePropertyChangedEvent("IsSelect");
            }
        }
        
    }
    #endregion

    #region 前台一些UI设置
    /// <summary>
    /// UI settings for choosing port names. Unlike most list holders in this file, the constructor
    /// does not create LocalComList, so it is null until it is assigned.
    /// </summary>
    public class OtherSettinsUIDTOViewModel : NotifyObject
    {
        public OtherSettinsUIDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// This field stays null after construction. Enumerating LocalComList before anything
        /// assigns it throws NullReferenceException.
        /// </summary>
        private List<string> localcomlist;
        public List<string> LocalComList
        {
            get { return localcomlist; }
            set
            {
                // Because this is a List and not an ObservableCollection, calling Add on it raises
                // nothing. Only assigning a new list goes through this setter and calls
                // RaisePropertyChangedEvent.
                this.localcomlist = value;
                this.RaisePropertyChangedEvent("LocalComList");
            }
        }
        
        /// <summary>
        /// SelectCustomerCom and SelectPhoneCom are independent strings. Nothing checks that either
        /// one appears in LocalComList, or that the two differ from each other.
        /// </summary>
        private string selectcustomercom;
        public string SelectCustomerCom
        {
            get { return selectcustomercom; }
            set
            {
                this.selectcustomercom = value;
                this.RaisePropertyChangedEvent("SelectCustomerCom");
            }
        }

        private string selectphonecom;
        public string SelectPhoneCom
        {
            get { return selectphonecom; }
            set
            {
                this.selectphonecom = value;
                this.RaisePropertyChangedEvent("SelectPhoneCom");
            }
        }

    }
    #endregion
    
    #region MO电子称设置
    /// <summary>
    /// Settings for the DCB device: a serial port name, a network address, a count, three on/off
    /// flags and the list of local port names to choose from.
    /// </summary>
    public class RespondDCBSettingsDTOViewModel : NotifyObject
    {
        public RespondDCBSettingsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        /// <summary>
        /// SerialPort is just text. It is not checked against LocalCOMName or any other list here.
        /// </summary>
        private string serialport;
        public string SerialPort
        {
            get { return serialport; }
            set
            {
                this.serialport = value;
                this.RaisePropertyChangedEvent("SerialPort");
            }
        }
        
        /// <summary>
        /// AutoStartDcb, AutoOrderPrint and CheckoutOrder all default to false on a new instance.
        /// They stay false until something assigns them.
        /// </summary>
        private bool autostartdcb;
        public bool AutoStartDcb
        {
            get { return autostartdcb; }
            set
            {
                this.autostartdcb = value;
                this.RaisePropertyChangedEvent("AutoStartDcb");
            }
        }
        
        private bool autoorderprint;
        public bool AutoOrderPrint
        {
            get { return autoorderprint; }
            set
            {
                this.autoorderprint = value;
                this.RaisePropertyChangedEvent("AutoOrderPrint");
            }
        }
        
        private bool checkoutorder;
        public bool CheckoutOrder
        {
            get { return checkoutorder; }
            set
            {
                this.checkoutorder = value;
                this.RaisePropertyChangedEvent("CheckoutOrder");
            }
        }

        /// <summary>
        /// DCBCount is an int that defaults to 0. The setter has no range check, so negative values
        /// are stored as given.
        /// </summary>
        private int dcbcount;
        public int DCBCount
        {
            get { return dcbcount; }
            set
            {
                this.dcbcount = value;
                this.RaisePropertyChangedEvent("DCBCount");
            }
        }

        /// <summary>
        /// DCBIp is stored as text with no address validation. An empty string, null or a malformed
        /// value are all accepted.
        /// </summary>
        private string dcbip;
        public string DCBIp
        {
            get { return dcbip; }
            set
            {
                this.dcbip = value;
                this.RaisePropertyChangedEvent("DCBIp");
            }
        }

        /// <summary>
        /// Like LocalComList above, this list is not created by the constructor and is null until
        /// it is assigned. Adding items to it later raises no notification.
        /// </summary>
        private List<string> localcomname;
        public List<string> LocalCOMName
        {
            get { return localcomname; }
            set
            {
                this.localcomname = value;
                this.RaisePropertyChangedEvent("LocalCOMName");
            }
        }
    }
    #endregion

    #region 微信消息
    /// <summary>
    /// 获取微信消息
    /// </summary>
    public class RespondWechatMessageDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Creates the paging holder and an empty message list, so both are non-null after
        /// construction. The order of these assignments does not matter, because they write to
        /// fields directly and raise nothing.
        /// </summary>
        public RespondWechatMessageDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            pagingdata = new PagingDTOViewModel();
            listdatas = new List<RespondWechatMessageArrayDTOViewModel>();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private PagingDTOViewModel pagingdata;
        public PagingDTOViewModel PagingData
        {
            get { return pagingdata; }
            set
            {
                this.pagingdata = value;
                this.RaisePropertyChangedEvent("PagingData");
            }
        }

        
        /// <summary>
        /// This is a List, so adding or removing messages is not reported. To refresh a binding,
        /// assign a new list through the setter so that RaisePropertyChangedEvent("ListDatas")
        /// runs.
        /// </summary>
        private List<RespondWechatMessageArrayDTOViewModel> listdatas;
        public List<RespondWechatMessageArrayDTOViewModel> ListDatas
        {
            get { return listdatas; }
            set
            {
                this.listdatas = value;
                this.RaisePropertyChangedEvent("ListDatas");
            }
        }


    }

    /// <summary>
    /// One message row: type, content, a new-message flag, sender details and a creation time.
    /// </summary>
    public class RespondWechatMessageArrayDTOViewModel : NotifyObject
    {
        public RespondWechatMessageArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string msgtype;
        public string MsgType
        {
            get { return msgtype; }
            set
            {
                this.msgtype = value;
                this.RaisePropertyChangedEvent("MsgType");
            }
        }
        
        private string content;
        public string Content
        {
            get { return content; }
            set
            {
                this.content = value;
                this.RaisePropertyChangedEvent("Content");
            }
        }
        
        /// <summary>
        /// IsNew defaults to false and is only stored here. No code in this class clears it or sets
        /// it when a message is created.
        /// </summary>
        private bool isnew;
        public bool IsNew
        {
            get { return isnew; }
            set
            {
                this.isnew = value;
                this.RaisePropertyChangedEvent("IsNew");
            }
        }

        private string usernickname;
        public string UserNickname
        {
            get { return usernickname; }
            set
            {
                this.usernickname = value;
                this.RaisePropertyChangedEvent("UserNickname");
            }
        }
        
        private string membersid;
        public string MemberSid
        {
            get { return membersid; }
            set
            {
                this.membersid = value;
                this.RaisePropertyChangedEvent("MemberSid");
            }
        }
        
        private string mark;
        public string Mark
        {
            get { return mark; }
            set
            {
                this.mark = value;
                this.RaisePropertyChangedEvent("Mark");
            }
        }
        
        private string userhead;
        public string UserHead
        {
            get { return userhead; }
            set
            {
                this.userhead = value;
                this.RaisePropertyChangedEvent("UserHead");
            }
        }
        
        /// <summary>
        /// UserSex is a bool, so only two states can be held. This class gives neither value any
        /// meaning of its own.
        /// </summary>
        private bool usersex;
        public bool UserSex
        {
            get { return usersex; }
            set
            {
                this.usersex = value;
                this.RaisePropertyChangedEvent("UserSex");
            }
        }
        
        private string created;
        public string Created
        {
            get { return created; }
            set
            {
                this.created = value;
                this.RaisePropertyChangedEvent("Created");
            }
        }

    }
    #endregion

    #region 小二撑场消息
    /// <summary>
    /// Has the same shape as the message container above: a List of rows plus PagingData, both
    /// created in the constructor.
    /// </summary>
    public class RespondCallMessageDTOViewModel : NotifyObject
    {
        public RespondCallMessageDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            listdatas = new List<RespondCallMessageArrayDTOViewModel>();
            pagingdata = new PagingDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }


        /// <summary>
        /// Items added to this List after construction raise no notification. Only reassigning
        /// ListDatas does.
        /// </summary>
        private List<RespondCallMessageArrayDTOViewModel> listdatas;
        public List<RespondCallMessageArrayDTOViewModel> ListDatas
        {
            get { return listdatas; }
            set
            {
                this.listdatas = value;
                this.RaisePropertyChangedEvent("ListDatas");
            }
        }

        private PagingDTOViewModel pagingdata;
        public PagingDTOViewModel PagingData
        {
            get { return pagingdata; }
            set
            {
                this.pagingdata = value;
                this.RaisePropertyChangedEvent("PagingData");
            }
        }
    }

    /// <summary>
    /// One call row: creation time, role, content, a done flag, and the room name and seat number
    /// it refers to.
    /// </summary>
    public class RespondCallMessageArrayDTOViewModel : NotifyObject
    {
        public RespondCallMessageArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string created;
        public string Created
        {
            get { return created; }
            set
            {
                this.created = value;
                this.RaisePropertyChangedEvent("Created");
            }
        }
 
        
        private string role;
        public string Role
        {
            get { return role; }
            set
            {
                this.role = value;
                this.RaisePropertyChangedEvent("Role");
            }
        }
        
        private string content;
        public string Content
        {
            get { return content; }
            set
            {
                this.content = value;
                this.RaisePropertyChangedEvent("Content");
            }
        }
        
        /// <summary>
        /// IsDone starts as false and changes only when it is assigned. Nothing here ties it to
        /// Content or Created.
        /// </summary>
        private bool isdone;
        public bool IsDone
        {
            get { return isdone; }
            set
            {
                this.isdone = value;
                this.RaisePropertyChangedEvent("IsDone");
            }
        }

        private string roomname;
        public string RoomName
        {
            get { return roomname; }
            set
            {
                this.roomname = value;
                this.RaisePropertyChangedEvent("RoomName");
            }
        }

        /// <summary>
        /// SeatNo is text rather than a number, so mixed values such as letters with digits are
        /// kept as they are.
        /// </summary>
        private string seatno;
        public string SeatNo
        {
            get { return seatno; }
            set
            {
                this.seatno = value;
                this.RaisePropertyChangedEvent("SeatNo");
            }
        }

    }
    #endregion

    #region 打印历史记录
    /// <summary>
    /// Container of history rows with paging. Both Datas and PagingData are created in the
    /// constructor.
    /// </summary>
    public class RespondIncomingTelegramCenterDTOViewModel : NotifyObject
    {
        public RespondIncomingTelegramCenterDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            pagingdata = new PagingDTOViewModel();
            datas = new List<RespondIncomingTelegramCenterArrayDTOViewModel>();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        
        private PagingDTOViewModel pagingdata;
        public PagingDTOViewModel PagingData
        {
            get { return pagingdata; }
            set
            {
                this.pagingdata = value;
                this.RaisePropertyChangedEvent("PagingData");
            }
        }

        
        /// <summary>
        /// The property is named Datas here, not ListDatas as in the message containers. Bindings
        /// and mapping code must use the exact name "Datas".
        /// </summary>
        private List<RespondIncomingTelegramCenterArrayDTOViewModel> datas;
        public List<RespondIncomingTelegramCenterArrayDTOViewModel> Datas
        {
            get { return datas; }
            set
            {
                this.datas = value;
                this.RaisePropertyChangedEvent("Datas");
            }
        }
    }

    /// <summary>
    /// One history row: a member flag, name, level, phone number and creation time.
    /// </summary>
    public class RespondIncomingTelegramCenterArrayDTOViewModel : NotifyObject
    {
        public RespondIncomingTelegramCenterArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private bool ismember;
        public bool IsMember
        {
            get { return ismember; }
            set
            {
                this.ismember = value;
                this.RaisePropertyChangedEvent("IsMember");
            }
        }
        
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }
        
        /// <summary>
        /// Level is a string and is not checked against any fixed set of values, so whatever text
        /// arrives is stored.
        /// </summary>
        private string level;
        public string Level
        {
            get { return level; }
            set
            {
                this.level = value;
                this.RaisePropertyChangedEvent("Level");
            }
        }
        
        private string tel;
        public string Tel
        {
            get { return tel; }
            set
            {
                this.tel = value;
                this.RaisePropertyChangedEvent("Tel");
            }
        }
        
        private string created;
        public string Created
        {
            get { return created; }
            set
            {
                this.created = value;
                this.RaisePropertyChangedEvent("Created");
            }
        }

    }


    #endregion

    #region 声音设置
    /// <summary>
    /// Container for sound settings. Datas is created empty, so it can be enumerated right after
    /// construction.
    /// </summary>
    public class RespondSoundSettingsDTOViewModel : NotifyObject
    {
        public RespondSoundSettingsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            datas = new List<RespondSoundSettingsElementDTOViewModel>();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private List<RespondSoundSettingsElementDTOViewModel> datas;
        public List<RespondSoundSettingsElementDTOViewModel> Datas
        {
            get { return datas; }
            set
            {
                this.datas = value;
                this.RaisePropertyChangedEvent("Datas");
            }
        }
    }

    /// <summary>
    /// One sound setting: a Key, a display Name and an IsOpen switch.
    /// </summary>
    public class RespondSoundSettingsElementDTOViewModel : NotifyObject
    {
        public RespondSoundSettingsElementDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        /// <summary>
        /// Nothing enforces unique keys across Datas. Two elements with the same Key are both kept,
        /// and picking one is left to the caller.
        /// </summary>
        private string key;
        public string Key
        {
            get { return key; }
            set
            {
                this.key = value;
                this.RaisePropertyChangedEvent("Key");
            }
        }
        
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }
        
        /// <summary>
        /// IsOpen defaults to false, so a newly created element starts switched off until it is
        /// assigned.
        /// </summary>
        private bool isopen;
        public bool IsOpen
        {
            get { return isopen; }
            set
            {
                this.isopen = value;
                this.RaisePropertyChangedEvent("IsOpen");
            }
        }
    }
    #endregion

    #region 打印机设置
    /// <summary>
    /// 打印机设置
    /// </summary>
    public class RespondPrintSettingsArrayDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Starts PrintSettingsList as an empty ObservableCollection. Adding or removing printer
        /// entries is observable without replacing the list.
        /// </summary>
        public RespondPrintSettingsArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            printsettingslist = new ObservableCollection<RespondPrintSettingsArrayArrayDTOViewModel>();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private ObservableCollection<RespondPrintSettingsArrayArrayDTOViewModel> printsettingslist;
        public ObservableCollection<RespondPrintSettingsArrayArrayDTOViewModel> PrintSettingsList
        {
            get { return printsettingslist; }
            set
            {
                this.printsettingslist = value;
                this.RaisePropertyChangedEvent("PrintSettingsList");
            }
        }
    
    }

    /// <summary>
    /// One printer entry pairs a CPrinter with its CPrinterSetting. Both are created here, so a new
    /// entry never starts with either one null.
    /// </summary>
    public class RespondPrintSettingsArrayArrayDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsArrayArrayDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            cprinter = new RespondPrintSettingsArrayCPrinterDTOViewModel();
            cprintersetting = new RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        /// <summary>
        /// CPrinter and CPrinterSetting are separate objects that are not linked to each other.
        /// Replacing one leaves the other untouched.
        /// </summary>
        private RespondPrintSettingsArrayCPrinterDTOViewModel cprinter;
        public RespondPrintSettingsArrayCPrinterDTOViewModel CPrinter
        {
            get { return cprinter; }
            set
            {
                this.cprinter = value;
                this.RaisePropertyChangedEvent("CPrinter");
            }
        }
        
        private RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel cprintersetting;
        public RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel CPrinterSetting
        {
            get { return cprintersetting; }
            set
            {
                this.cprintersetting = value;
                this.RaisePropertyChangedEvent("CPrinterSetting");
            }
        }
    }

    /// <summary>
    /// The printer's own data: numeric Id and Times, with Ip, Mark, Active, Name, Brand and Type as
    /// text.
    /// </summary>
    public class RespondPrintSettingsArrayCPrinterDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsArrayCPrinterDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private int id;
        public int Id
        {
            get { return id; }
            set
            {
                this.id = value;
                this.RaisePropertyChangedEvent("Id");
            }
        }
        
        private string ip;
        public string Ip
        {
            get { return ip; }
            set
            {
                this.ip = value;
                this.RaisePropertyChangedEvent("Ip");
            }
        }
        
        private string mark;
        public string Mark
        {
            get { return mark; }
            set
            {
                this.mark = value;
                this.RaisePropertyChangedEvent("Mark");
            }
        }
        
        /// <summary>
        /// Active is held as a string, whereas PrintActive on the setting class is a bool. No
        /// conversion between the two happens here.
        /// </summary>
        private string active;
        public string Active
        {
            get { return active; }
            set
            {
                this.active = value;
                this.RaisePropertyChangedEvent("Active");
            }
        }
        
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }
        
        private string brand;
        public string Brand
        {
            get { return brand; }
            set
            {
                this.brand = value;
                this.RaisePropertyChangedEvent("Brand");
            }
        }

        private string type;
        public string Type
        {
            get { return type; }
            set
            {
                this.type = value;
                this.RaisePropertyChangedEvent("Type");
            }
        }

        /// <summary>
        /// Times is an int that defaults to 0. The setter accepts any value, including 0 and
        /// negatives, without checking.
        /// </summary>
        private int times;
        public int Times
        {
            get { return times; }
            set
            {
                this.times = value;
                this.RaisePropertyChangedEvent("Times");
            }
        }
    }

    /// <summary>
    /// Per-printer settings: a cut type as text, an on/off flag and the label for a button.
    /// </summary>
    public class RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string printcuttype;
        public string PrintCutType
        {
            get { return printcuttype; }
            set
            {
                this.printcuttype = value;
                this.RaisePropertyChangedEvent("PrintCutType");
            }
        }
        
        /// <summary>
        /// PrintActive starts as false on a newly created setting, including the one that
        /// RespondPrintSettingsArrayArrayDTOViewModel creates automatically.
        /// </summary>
        private bool printactive;
        public bool PrintActive
        {
            get { return printactive; }
            set
            {
                this.printactive = value;
                this.RaisePropertyChangedEvent("PrintActive");
            }
        }
        
        private string  btnname;
        public string BtnName
        {
            get { return btnname; }
            set
            {
                this.btnname = value;
                this.RaisePropertyChangedEvent("BtnName");
            }
        }
    }
    #endregion

    #region 出品部设置查询本地打印机配置
    /// <summary>
    /// Wraps a single Info object, which is created in the constructor so that Info is non-null by
    /// default.
    /// </summary>
    public class RespondPrintSettingsForModifyCookroomPrintDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForModifyCookroomPrintDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            info = new RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel info;
        public RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel Info
        {
            get { return info; }
            set
            {
                this.info = value;
                this.RaisePropertyChangedEvent("Info");
            }
        }
        
    }

    /// <summary>
    /// A category reference that holds only a CateId string.
    /// </summary>
    public class RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string cateid;
        public string CateId
        {
            get { return cateid; }
            set
            {
                this.cateid = value;
                this.RaisePropertyChangedEvent("CateId");
            }
        }
        
    }

    /// <summary>
    /// A goods reference that holds only a GoodsId string. Like CateId, it is stored as text with
    /// no format check.
    /// </summary>
    public class RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string goodsid;
        public string GoodsId
        {
            get { return goodsid; }
            set
            {
                this.goodsid = value;
                this.RaisePropertyChangedEvent("GoodsId");
            }
        }
        
    }
    #endregion

    #region 本地打印机
    /// <summary>
    /// The local printer selection: the list of printer names, the chosen name and the current
    /// brand. LocalPrint is not created in the constructor and stays null until it is assigned.
    /// </summary>
    public class LocalPrintElementDTOViewModel : NotifyObject
    {
        public LocalPrintElementDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private List<string> localprint;
        public List<string> LocalPrint
        {
            get { return localprint; }
            set
            {
                this.localprint = value;
                this.RaisePropertyChangedEvent("LocalPrint");
            }
        }
        
        /// <summary>
        /// CurSelectPrintName is not validated against LocalPrint, so it can name a printer that is
        /// not in the list, or be set while the list is still null.
        /// </summary>
        private string curselectprintname;
        public string CurSelectPrintName
        {
            get { return curselectprintname; }
            set
            {
                this.curselectprintname = value;
                this.RaisePropertyChangedEvent("CurSelectPrintName");
            }
        }
        
        private string currentbrand;
        public string CurrentBrand
        {
            get { return currentbrand; }
            set
            {
                this.currentbrand = value;
                this.RaisePropertyChangedEvent("CurrentBrand");
            }
        }

        
    }
    #endregion

    #region 查询通讯配置
    /// <summary>
    /// A simple Key/Name pair, shaped like the sound setting element but without an on/off flag.
    /// </summary>
    public class SettingsCommDTOViewModel : NotifyObject
    {
        public SettingsCommDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        private string key;
        public string Key
        {
            get { return key; }
            set
            {
                this.key = value;
                this.RaisePropertyChangedEvent("Key");
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }

    }
    #endregion
    
    #region 交班导出数据
    /// <summary>
    /// The top of a hand-over export. Constructing it builds Body, which builds Survey, which
    /// builds Items, so the whole chain exists as soon as the outline is created.
    /// </summary>
    public class RespondHandOverOutLineDTOViewModel : NotifyObject
    {
        public RespondHandOverOutLineDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            body = new HandOverBodyDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }

        private string cashiername;
        public string CashierName
        {
            get { return cashiername; }
            set
            {
                this.cashiername = value;
                this.RaisePropertyChangedEvent("CashierName");
            }
        }

        private string starttime;
        public string StartTime
        {
            get { return starttime; }
            set
            {
                this.starttime = value;
                this.RaisePropertyChangedEvent("StartTime");
            }
        }

        private string endtime;
        public string EndTime
        {
            get { return endtime; }
            set
            {
                this.endtime = value;
                this.RaisePropertyChangedEvent("EndTime");
            }
        }

        /// <summary>
        /// Duration is stored as text and is not calculated from StartTime and EndTime here. It
        /// keeps whatever value was last assigned, even if the times change afterwards.
        /// </summary>
        private string duration;
        public string Duration
        {
            get { return duration; }
            set
            {
                this.duration = value;
                this.RaisePropertyChangedEvent("Duration");
            }
        }

        
        private HandOverBodyDTOViewModel body;
        public HandOverBodyDTOViewModel Body
        {
            get { return body; }
            set
            {
                this.body = value;
                this.RaisePropertyChangedEvent("Body");
            }
        }

    }

    /// <summary>
    /// The middle level of the hand-over tree, holding only Survey.
    /// </summary>
    public class HandOverBodyDTOViewModel : NotifyObject
    {
        public HandOverBodyDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            survey=new HandOverSurveyDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private HandOverSurveyDTOViewModel survey;
        public HandOverSurveyDTOViewModel Survey
        {
            get { return survey; }
            set
            {
                this.survey = value;
                this.RaisePropertyChangedEvent("Survey");
            }
        }
        
    }

    /// <summary>
    /// The lowest shown level of the tree: a Name and a single Items object created in the
    /// constructor.
    /// </summary>
    public class HandOverSurveyDTOViewModel : NotifyObject
    {
        public HandOverSurveyDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
            this.items=new HandOverItemDTOViewModel();
        }
        private Object viewtag;
        public Object ViewTag
        {
            get
            {
                return viewtag;
            }

            set
            {
                this.viewtag = value;
                this.RaisePropertyChangedEvent("ViewTag");
            }
        }
        
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                this.name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }
        
        /// <summary>
        /// Despite the plural name, Items holds one HandOverItemDTOViewModel and not a collection.
        /// Replacing it swaps the whole object.
        /// </summary>
        private HandOverItemDTOViewModel items;
        public HandOverItemDTOViewModel Items
        {
            get { return items; }
            set
            {
                this.items = value;
                this.RaisePropertyChangedEvent("Items");
            }
        }
        
    }
    #endregion
}
