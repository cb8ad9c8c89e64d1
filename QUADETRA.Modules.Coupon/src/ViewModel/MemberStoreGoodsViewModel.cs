/*
 * Builds a deposit of goods for either a member, found by sid, or a walk-in customer identified by
 * name and mobile. Items are gathered into ToStoreFoods through AddStoreGoodCommand. Each item
 * gets a default expiry of the end of the next day, and the user can edit its quantity, expiry and
 * note. StoreGoodsCommand validates the customer, the items and the staff member, normalizes each
 * expiry to a "yyyy-MM-dd 23:59:59" form, and sends an AddStoragePara whose items are a nested
 * JSON string. IsMember, MemberSid and SelectMemInfo clear and refill one another's fields through
 * their setters, so the order of assignments matters. On success a receipt is printed if the
 * server returned items, and the view is closed.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using WpfClient.Modules.Coupon.View;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Member;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;
using MiviDor.PrintHelper;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// Shared creation means one instance per MEF container, so the item list and customer fields
    /// stay with that instance between imports.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MemberStoreGoodsViewModel : ScViewModelBase
    {

        private IEventAggregator _eventAggregator = null;

        public MemberStoreGoodsView StoreGoodsView { get; set; }


        public RelayCommand AddStoreGoodCommand { get; set; }
        public RelayCommand StoreGoodsCommand { get; set; }
        public RelayCommand DelToStoreCommand { get; set; }
        public RelayCommand SearchSidCommand { get; set; }

        /// <summary>
        /// The working list of items to deposit. Init empties it, and DelToStoreCommand removes
        /// entries from it.
        /// </summary>
        private ObservableCollection<ToStoreFood> _toStoreFoods;
        public ObservableCollection<ToStoreFood> ToStoreFoods
        {
            get { return _toStoreFoods; }
            set
            {
                if (_toStoreFoods != value)
                {
                    _toStoreFoods = value;
                    RaisePropertyChangedEvent("ToStoreFoods");
                }
            }
        }


        private ObservableCollection<StaffModel> _staffList;

        public ObservableCollection<StaffModel> StaffList
        {
            get { return _staffList; }
            set
            {
                if (_staffList != value)
                {
                    _staffList = value;
                    RaisePropertyChangedEvent("StaffList");
                }
            }
        }

        private StaffModel _staffSelected;

        public StaffModel StaffSelected
        {
            get { return _staffSelected; }
            set
            {
                if (_staffSelected != value)
                {
                    _staffSelected = value;
                    RaisePropertyChangedEvent("StaffSelected");
                }
            }
        }

        private string _keyWord;
        public string KeyWord
        {
            get { return _keyWord; }
            set
            {
                if (_keyWord != value)
                {
                    _keyWord = value;
                    RaisePropertyChangedEvent("KeyWord");
                }
            }
        }

        private string _keyWordSelected;
        public string KeyWordSelected
        {
            get { return _keyWordSelected; }
            set
            {
                if (_keyWordSelected != value)
                {
                    _keyWordSelected = value;
                    RaisePropertyChangedEvent("KeyWorkSelected");
                }
            }
        }

        bool isPopupMemberOpen;
        public bool IsPopupMemberOpen
        {
            get { return isPopupMemberOpen; }
            set
            {
                isPopupMemberOpen = value;
                RaisePropertyChangedEvent("IsPopupMemberOpen");
            }
        }

        bool isPopupFoodOpen;
        public bool IsPopupFoodOpen
        {
            get { return isPopupFoodOpen; }
            set
            {
                isPopupFoodOpen = value;
                RaisePropertyChangedEvent("IsPopupFoodOpen");
            }
        }
        /// <summary>
        /// A plain public field with no change notification. Whoever handles the food search must
        /// set it, and AddStoreGoodCommand_Invoked resets it to null after each add.
        /// </summary>
        public SearchStoreFood SelectStoreFood = null;
        private SearchMemInfo _SelectMemInfo;
        /// <summary>
        /// Copies the member's id, sid, name and mobile into the visible fields. MemberSid is
        /// assigned before name and mobile because its setter blanks both. Assigning null changes
        /// nothing else.
        /// </summary>
        public SearchMemInfo SelectMemInfo
        {
            get
            {
                return _SelectMemInfo;
            }
            set
            {
                _SelectMemInfo = value;
                if (_SelectMemInfo != null)
                {
                    _MemberSelId = _SelectMemInfo.Id;

                    MemberSid = _SelectMemInfo.Sid;
                    MemberName = _SelectMemInfo.Name;
                    MemberMobile = _SelectMemInfo.Mobile;
                }
            }
        }

        private string _currentFullName;
        public string CurrentFullName
        {
            get { return _currentFullName; }
            set
            {
                _currentFullName = value;
                RaisePropertyChangedEvent("CurrentFullName");
            }
        }

        /// <summary>
        /// Switches the form between member mode and walk-in mode. It swaps the two Visibility
        /// values and blanks the fields of the mode being entered. Blanking MemberSid also blanks
        /// the member's name and mobile and disables sid search.
        /// </summary>
        private bool _IsMember = false;
        public bool IsMember
        {
            get { return _IsMember; }
            set
            {
                _IsMember = value;
                RaisePropertyChangedEvent("IsMember");

                ShowMemberUser = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                ShowCommonUser = value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                if (value)
                {
                    MemberSid = "";
                    MemberName = "";
                    MemberMobile = "";

                }
                else
                {
                    CommonUserName = "";
                    CommonUserMobile = "";
                }
            }
        }

        private System.Windows.Visibility _ShowMemberUser;

        public System.Windows.Visibility ShowMemberUser
        {
            get { return _ShowMemberUser; }
            set
            {
                _ShowMemberUser = value;
                RaisePropertyChangedEvent("ShowMemberUser");
            }
        }

        private System.Windows.Visibility _ShowCommonUser;

        public System.Windows.Visibility ShowCommonUser
        {
            get { return _ShowCommonUser; }
            set { _ShowCommonUser = value; RaisePropertyChangedEvent("ShowCommonUser"); }
        }

        private string _CommonUserName;

        public string CommonUserName
        {
            get { return _CommonUserName; }
            set { _CommonUserName = value; RaisePropertyChangedEvent("CommonUserName"); }
        }

        private string _CommonUserMobile;

        public string CommonUserMobile
        {
            get { return _CommonUserMobile; }
            set
            {
                _CommonUserMobile = value;
                RaisePropertyChangedEvent("CommonUserMobile");

                // The hint is recomputed on every assignment, including the blanking done by
                // IsMember, so switching to walk-in mode shows a mobile hint at once.
                if (!value.IsMobile())
                {
                    MobileValidInfo = "请输入正确的手机号";
                    NoteInfoFace = "#FF0000";
                }
                else
                {
                    NoteInfoFace = "#00FF00";
                    MobileValidInfo = "√";
                }
            }
        }

        private string mobileValidInfo;

        public string MobileValidInfo
        {
            get { return mobileValidInfo; }
            set { mobileValidInfo = value; RaisePropertyChangedEvent("MobileValidInfo"); }
        }


        private string noteInfoFace;

        public string NoteInfoFace
        {
            get { return noteInfoFace; }
            set { noteInfoFace = value; RaisePropertyChangedEvent("NoteInfoFace"); }
        }


        private string _MemberSid;

        /// <summary>
        /// Any new sid, typed or assigned, invalidates the previous lookup. It resets _MemberSelId
        /// to 0, blanks name and mobile, and enables the search command only when the sid is
        /// non-empty.
        /// </summary>
        public string MemberSid
        {
            get { return _MemberSid; }
            set
            {
                _MemberSid = value;
                _MemberSelId = 0;
                MemberName = "";
                MemberMobile = "";
                RaisePropertyChangedEvent("MemberSid");
                SearchSidEnable = !string.IsNullOrEmpty(_MemberSid);
            }
        }

        private string _MemberName;

        public string MemberName
        {
            get { return _MemberName; }
            set { _MemberName = value; RaisePropertyChangedEvent("MemberName"); }
        }

        private string _MemberMobile;

        public string MemberMobile
        {
            get { return _MemberMobile; }
            set { _MemberMobile = value; RaisePropertyChangedEvent("MemberMobile"); }
        }

        private bool _SearchSidEnable;
        public bool SearchSidEnable
        {
            get { return _SearchSidEnable; }
            set { _SearchSidEnable = value; RaisePropertyChangedEvent("SearchSidEnable"); }
        }

        private int _MemberSelId = 0;


        /// <summary>
        /// Commands are created before Init. Init sets IsMember to true, so the form always opens
        /// in member mode with empty member fields.
        /// </summary>
        [ImportingConstructor]
        public MemberStoreGoodsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            this.InitCommand();
            Init();

        }

        private void Init()
        {
            IsMember = true;
            if (ToStoreFoods == null)
            {
                ToStoreFoods = new ObservableCollection<ToStoreFood>();
            }
            // Clears the list even when it already existed, so items from an earlier use of this
            // shared instance are dropped.
            ToStoreFoods.Clear();
            StaffList = new ObservableCollection<StaffModel>();
            var employeeList = EmployeeLogic.Instance.GetEmployees();
            if (employeeList.Any())
            {
                employeeList.ForEach(it => StaffList.Add(new StaffModel
                {
                    Id = it.Id,
                    Name = it.Name,
                    WorkerNum = it.Worker_num
                }));

                // Selects the logged-in staff member when their id, as a string, is in the list;
                // otherwise the first employee. With no employees it stays null, and storing is
                // refused later.
                var currEmployee = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                StaffSelected = currEmployee ?? StaffList.First();
            }
            else
            {
                StaffSelected = null;
            }
        }

        private void InitCommand()
        {
            this.DelToStoreCommand = new RelayCommand(DelToStoreCommand_Invoked);
            this.AddStoreGoodCommand = new RelayCommand(AddStoreGoodCommand_Invoked);
            this.StoreGoodsCommand = new RelayCommand(StoreGoodsCommand_Invoked);
            this.SearchSidCommand = new RelayCommand(SearchSidCommand_Invoked);
        }

        /// <summary>
        /// Passes the pattern straight to GoodsDataService and returns its list. Nothing is cached
        /// or filtered here.
        /// </summary>
        public List<SearchStoreFood> GetFoodDetailList(string foodNamePattern)
        {
            return GoodsDataService.GetSearchStoreFoods(foodNamePattern);
        }

        /// <summary>
        /// Member lookup by sid or mobile, delegated the same way with no local filtering.
        /// </summary>
        public List<SearchMemInfo> GetMemBriefList(string memSidOrMobile)
        {
            return GoodsDataService.GetSearchMemInfos(memSidOrMobile);
        }

        /// <summary>
        /// obj is the command parameter, the row to remove. Nothing is removed without OK in the
        /// confirmation box. A parameter that is not a ToStoreFood becomes null, and Remove(null)
        /// leaves the list unchanged.
        /// </summary>
        private void DelToStoreCommand_Invoked(object obj)
        {
            if (obj == null)
                return;

            MessageBoxService msm = new MessageBoxService();
            if (msm.Show("确认删除该商品寄存？", "提示", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                var item = obj as ToStoreFood;
                ToStoreFoods.Remove(item);
            }
        }

        /// <summary>
        /// Both checks must pass: CurrentFullName holds the typed name, and SelectStoreFood must
        /// have been set by a search selection.
        /// </summary>
        private void AddStoreGoodCommand_Invoked()
        {
            if (string.IsNullOrEmpty(CurrentFullName))
            {
                HttpBaseHelper.Instance.ShowMessage("请输入寄存商品名", "提示");
                return;
            }
            if (SelectStoreFood == null)
            {
                HttpBaseHelper.Instance.ShowMessage("没有该商品", "提示");
                return;
            }
            // The default expiry is the end of the next day. An item added on day D gets "D+1
            // 23:59:59", which passes the later rule that the expiry date must be after today.
            var newFood = new ToStoreFood()
            {
                SearchFood = SelectStoreFood,
                ExpireTime = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 23:59:59")
            };
            ToStoreFoods.Add(newFood);

            // Clearing both the typed name and the selection forces a new search before the next
            // add.
            CurrentFullName = "";
            SelectStoreFood = null;
        }


        /// <summary>
        /// Validation runs in a fixed order: customer fields for the current mode, then a non-empty
        /// item list, then the staff member, then each item's quantity and expiry. The first
        /// failure shows a message and returns before anything is sent.
        /// </summary>
        private void StoreGoodsCommand_Invoked()
        {
            if (IsMember)
            {
                // Member mode needs name and mobile to be filled, which in practice happens
                // through a sid search or SelectMemInfo.
                if (string.IsNullOrEmpty(MemberName) || string.IsNullOrEmpty(MemberMobile))
                {
                    HttpBaseHelper.Instance.ShowMessage("请搜索填充会员信息", "提示");
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(CommonUserMobile))
                {
                    HttpBaseHelper.Instance.ShowMessage("请填写寄存人电话", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(CommonUserName))
                {
                    HttpBaseHelper.Instance.ShowMessage("请填写寄存人姓名", "提示");
                    return;
                }
            }
            if (!ToStoreFoods.Any())
            {
                HttpBaseHelper.Instance.ShowMessage("请添加寄存商品", "提示");
                return;
            }

            if (StaffSelected == null)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择经手员工", "提示");
                return;
            }
            // A quantity must be non-empty and parse as a decimal. The first item that fails stops
            // the whole submit.
            foreach (ToStoreFood food in ToStoreFoods)
            {
                decimal storeNumber;
                if (string.IsNullOrEmpty(food.StoreNumber) || !decimal.TryParse(food.StoreNumber, out storeNumber))
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("请填写商品‘{0}’的寄存数量", food.SearchFood.FullName), "提示");
                    return;
                }
                try
                {
                    // Cuts the expiry at the last space to drop any time part. For example,
                    // "yyyy/MM/dd HH:mm:ss" becomes "yyyy/MM/dd". Text with no space, or whose
                    // only space is at index 0, is left as it is.
                    int index = food.ExpireTime.LastIndexOf(' ');
                    if (index > 0)
                    {
                        food.ExpireTime = food.ExpireTime.Substring(0, index);
                    }

                    // Compares dates only. An expiry of today is refused, and one of tomorrow or
                    // later is accepted. When refused, the item keeps the trimmed text.
                    if (DateTime.Parse(food.ExpireTime).Date <= DateTime.Now.Date)
                    {
                        HttpBaseHelper.Instance.ShowMessage(string.Format("商品‘{0}’的超时时间至少在一天以后",food.SearchFood.FullName), "提示");
                        return;
                    }

                    // Normalizes slashes to dashes and adds back the end-of-day time, so
                    // "yyyy/MM/dd" becomes "yyyy-MM-dd 23:59:59". This rewrites the item itself,
                    // so the list shows the normalized value afterwards.
                    food.ExpireTime = food.ExpireTime.Replace('/', '-');
                    food.ExpireTime += " 23:59:59";
                }
                catch (Exception exx)
                {
                    // A parse failure is only logged. The loop goes on with the item's expiry left
                    // as trimmed, and the request is still sent.
                    SysLogsManager.Instance.AddLogs("%%%%%$$$$$ D: " + exx.Message);
                }
            }
            //存储
            var goodList = new List<GoodItem>();
            foreach (ToStoreFood food in ToStoreFoods)
            {
                // The ids are parsed here and throw on non-numeric text; the quantity was checked
                // above. An empty kind becomes 0 and a unit of 0 becomes 1.
                var goodInfo = new GoodItem
                {
                    goods_id = int.Parse(food.SearchFood.GoodId),
                    expire_time = food.ExpireTime,
                    kinds_id = string.IsNullOrEmpty(food.SearchFood.KindId) ? 0 : int.Parse(food.SearchFood.KindId),
                    num = decimal.Parse(food.StoreNumber),
                    storage_location = string.IsNullOrEmpty(food.NoteAndLocation) ? "" : food.NoteAndLocation,
                    unit_id = food.SearchFood.UnitId == 0 ? 1 : food.SearchFood.UnitId
                };
                goodList.Add(goodInfo);
            }

            // Builds the request from the fields of the current mode. member_id comes from
            // SelectMemInfo only in member mode and is 0 otherwise or when nothing was selected.
            // staff_id parses the string Id of the selected staff member.
            var storagePara = new AddStoragePara
            {
                DeviceSid = ConfigManager.Instance.Config.GUID,
                Token = SystemValue.Token,
                member_id = IsMember ? SelectMemInfo == null ? 0 : SelectMemInfo.Id : 0,
                mobile = IsMember ? MemberMobile : CommonUserMobile,
                name = IsMember ? MemberName : CommonUserName,
                staff_id = int.Parse(StaffSelected.Id),
                storage_location = "",
                goodsItems = JsonConvert.SerializeObject(goodList.ToArray())
            };

            IsShowWaiting = true;
            Message = "正在寄存……";
            // The first delegate sends the deposit request and returns the result object with the
            // server's message text. The second delegate receives that tuple and handles the UI.
            AsyncInvokingHelper.Instance.AsyncTaskCall<Tuple<StoreGoodsReturn, string>>(
                () =>
                {
                    var paraInfo = SingleJsonConvertHelper.Instance.ConvertToString(storagePara);
                    RemoteAccessStatuses status = RemoteAccessStatuses.HttpRequestException;
                    string result = "";
                    var goodsResult = StoreGoodsRemoteService.AddStoreGoods(paraInfo, out status, out result);
                    return new Tuple<StoreGoodsReturn, string>(goodsResult, result);
                },
                (result) =>
                {
                    IsShowWaiting = false;
                    Message = "";
                    // Printing and closing the view touch WPF objects, so they are run through the
                    // application dispatcher.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            if (result.Item1 != null)
                            {
                                // A receipt is printed only when the server returns at least one
                                // item. The view is closed on any non-null result, and
                                // StoreGoodsView must have been set before then.
                                if (result.Item1.goodsItems.Any())
                                {
                                    PrintHelper.PrintStoreGoods(result.Item1);
                                }
                                StoreGoodsView.Close();
                            }
                            else
                            {
                                // A null result is read as failure. The connectivity check decides
                                // between the server's message and a generic network-unavailable
                                // message.
                                bool isConnected = WorkerManClient.Instance.ConnectToWorkMan();

                                HttpBaseHelper.Instance.ShowMessage(isConnected ? result.Item2 : "当前网络不可用，请检查你的网络设置", "提示");
                            }
                        }));
                });

        }

        /// <summary>
        /// Does nothing for an empty sid. Otherwise it looks up one member by sid, and a null
        /// result leaves the fields unchanged.
        /// </summary>
        private void SearchSidCommand_Invoked()
        {
            if (!string.IsNullOrEmpty(MemberSid))
            {
                var memInfo = GoodsDataService.GetSearchMemInfo(MemberSid);
                if (memInfo != null)
                {
                    MemberName = memInfo.Name;
                    MemberMobile = memInfo.Mobile;
                    // Setting MemberSid blanks the name and mobile assigned just above. The
                    // SelectMemInfo assignment that follows fills them in again, so it must stay
                    // last.
                    MemberSid = memInfo.Sid;
                    SelectMemInfo = memInfo;
                }
            }
        }
    }
}
