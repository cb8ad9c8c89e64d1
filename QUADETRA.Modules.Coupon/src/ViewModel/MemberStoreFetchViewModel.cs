/*
 * Handles taking stored goods back out of a storage record. The user enters a quantity, an
 * optional remark and a handling staff member. The FetchAmount setter gives colored hints as the
 * user types, and ConfirmFetchCommand runs the same checks again before it sends anything. On
 * confirm, the parameters are serialized to JSON and passed to
 * StoreGoodsRemoteService.TakeOutStoreGoods through AsyncInvokingHelper. On success the receipt is
 * printed and the view is closed; on failure a message is shown. The record comes in through the
 * importing constructor, and its s_num (remaining quantity) bounds every quantity check.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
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
    /// With CreationPolicy.Shared, MEF gives out one instance per container, so the constructor and
    /// Init run once and later imports share the same record, amount and staff selection.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MemberStoreFetchViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator = null;

        /// <summary>
        /// Starts as null. The first assignment of "" in Init therefore counts as a change and runs
        /// the validation below.
        /// </summary>
        private string _FetchAmount;
        public MemberStoreFetchView FetchGoodsView { get; set; }
        public ICommand ConfirmFetchCommand { get; set; }

        /// <summary>
        /// 取出数量
        /// </summary>
        public string FetchAmount
        {
            get { return _FetchAmount; }
            // The checks run in this order: empty text, then not a decimal, then not positive,
            // then above the remaining quantity. For example, with s_num "5", input "3" clears the
            // hint and turns it green; "7" shows the over-limit text in red; "0", "-1" or "abc"
            // show the bad-input text in red. The hint never blocks input; only
            // ConfirmFetchCommand_Invoked enforces the limits.
            set
            {
                if (this._FetchAmount != value)
                {
                    this._FetchAmount = value;
                    this.RaisePropertyChangedEvent("FetchAmount");
                    if (!string.IsNullOrEmpty(_FetchAmount))
                    {
                        decimal d;
                        if (decimal.TryParse(_FetchAmount, out d))
                        {
                            if (d > decimal.Zero)
                            {
                                // s_num must parse as a decimal. If it does not, decimal.Parse
                                // throws out of this setter while the user is typing.
                                if (d <= decimal.Parse(_StoreGoodRecord.s_num))
                                {
                                    FetchValidInfo = "";
                                    // NoteInfoFace holds a hex color string, green for valid and
                                    // red for invalid, that the view can bind to.
                                    NoteInfoFace = "#00FF00";
                                }
                                else
                                {
                                    FetchValidInfo = "取出数量超过剩余数量";
                                    NoteInfoFace = "#FF0000";
                                }
                            }
                            else
                            {
                                FetchValidInfo = "数量输入有误";
                                NoteInfoFace = "#FF0000";
                            }
                        }
                        else
                        {
                            FetchValidInfo = "数量输入有误";
                            NoteInfoFace = "#FF0000";
                        }
                    }
                    else
                    {
                        FetchValidInfo = "请输入取出数量";
                        NoteInfoFace = "#FF0000";
                    }
                }
            }
        }

        private string _FetchRemark;
        public string FetchRemark
        {
            get { return _FetchRemark; }
            set
            {
                if (this._FetchRemark != value)
                {
                    this._FetchRemark = value;
                    this.RaisePropertyChangedEvent("FetchRemark");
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


        /// <summary>
        /// Supplies storage_id for the request and s_num for both quantity checks. The setter has
        /// no equality check, so every assignment raises a notification.
        /// </summary>
        private StoreRecord _StoreGoodRecord = null;
        public StoreRecord StoreGoodRecord
        {
            get { return _StoreGoodRecord; }
            set
            {
                _StoreGoodRecord = value;
                RaisePropertyChangedEvent("MemberDetail");
            }
        }

        string fetchValidInfo;
        public string FetchValidInfo
        {
            get { return fetchValidInfo; }
            set
            {
                fetchValidInfo = value;
                RaisePropertyChangedEvent("FetchValidInfo");
            }
        }

        string noteInfoFace;
        public string NoteInfoFace
        {
            get { return noteInfoFace; }
            set
            {
                noteInfoFace = value;
                RaisePropertyChangedEvent("NoteInfoFace");
            }
        }

        /// <summary>
        /// StoreRecord is imported by MEF like the services. The commands are created before Init
        /// so that they exist even if Init logs an error and returns early.
        /// </summary>
        [ImportingConstructor]
        public MemberStoreFetchViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager, StoreRecord storeRecord)
        {
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            this.StoreGoodRecord = storeRecord;
            this.InitCommand();
            Init();
        }

        private void Init()
        {
            try
            {
                // Makes FetchAmount non-null, which ConfirmFetchCommand_Invoked relies on when it
                // reads Length, and shows the "enter a quantity" hint in red.
                FetchAmount = "";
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

                    // Prefers the logged-in staff member by comparing string ids. For example,
                    // LoginStaffId 7 matches a StaffModel whose Id is "7". With no match, the
                    // first employee is used.
                    var currEmployee = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());
                    StaffSelected = currEmployee ?? StaffList.First();
                }
                else
                {
                    // With no employees the selection stays null, and confirming is refused by the
                    // StaffSelected check.
                    StaffSelected = null;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. StaffList may be left partly filled and StaffSelected
                // unset.
                SysLogsManager.Instance.AddLogs("StoreFetch:Init(): " + ex.Message);
            }
        }

        private void InitCommand()
        {
            this.ConfirmFetchCommand = new RelayCommand(ConfirmFetchCommand_Invoked);
        }
        /// <summary>
        /// Repeats the setter's checks in the same order, because the setter only displays hints.
        /// Each failed check shows its own message and stops before any request is built.
        /// </summary>
        private void ConfirmFetchCommand_Invoked()
        {
            if (FetchAmount.Length <= 0)
            {
                HttpBaseHelper.Instance.ShowMessage("请输入取出数量", "提示");
                return;
            }
            decimal amount;
            if (!decimal.TryParse(FetchAmount, out amount))
            {
                HttpBaseHelper.Instance.ShowMessage("取出数量输入有误", "提示");
                return;
            }
            if (amount <= decimal.Zero)
            {
                HttpBaseHelper.Instance.ShowMessage("请输入大于0的数量", "提示");
                return;
            }
            // Parses s_num again at click time, so a record whose remaining quantity does not
            // parse throws here as well.
            if (amount >decimal.Parse( StoreGoodRecord.s_num))
            {
                HttpBaseHelper.Instance.ShowMessage("取出数量不能大于剩余数量", "提示");
                return;
            }
            if (StaffSelected == null)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择经办员工", "提示");
                return;
            }
            // staff_id is read from StaffSelected. The request needs a
            // handling staff member chosen by Init or by the user.
            var takeoutPara = new TakeOutStorePara
            {
                DeviceSid = ConfigManager.Instance.Config.GUID,
                Token = SystemValue.Token,
                storage_id = StoreGoodRecord.storage_id,
                num = amount,
                remark = FetchRemark,
                staff_id = StaffSelected.Id,
            };

            // Turns on the waiting indicator. The completion callback turns it off whatever the
            // outcome.
            IsShowWaiting = true;
            Message = "正在提取……";
            // The first delegate builds and sends the request and returns the result object with
            // the server's message text. The second delegate receives that tuple.
            AsyncInvokingHelper.Instance.AsyncTaskCall<Tuple<TakeoutGoodsReturn, string>>(
                () =>
                {
                    var paraInfo = SingleJsonConvertHelper.Instance.ConvertToString(takeoutPara);
                    // The status starts as a request failure, and the service overwrites it as an out
                    // argument. Only the returned object and the message text are passed on.
                    RemoteAccessStatuses status = RemoteAccessStatuses.HttpRequestException;
                    string result = "";
                    var goodsResult = StoreGoodsRemoteService.TakeOutStoreGoods(paraInfo, out status, out result);
                    return new Tuple<TakeoutGoodsReturn, string>(goodsResult, result);
                },
                result =>
                {
                    IsShowWaiting = false;
                    Message = "";
                    // Printing and closing the view touch WPF objects, so they are run through the
                    // application dispatcher.
                    Application.Current.Dispatcher.Invoke(new System.Action(() =>
                    {
                        if (result.Item1 != null)
                        {
                            // FetchGoodsView must have been set by whoever opened the view;
                            // otherwise Close cannot be called after a successful take-out.
                            PrintHelper.PrintFetchGoods(result.Item1);
                            FetchGoodsView.Close();
                        }
                        else
                        {
                            // A null result is read as failure. The connectivity check decides
                            // whether to show the server's message or a generic
                            // network-unavailable message.
                            bool isConnected = WorkerManClient.Instance.ConnectToWorkMan();

                            HttpBaseHelper.Instance.ShowMessage(isConnected ? result.Item2 : "当前网络不可用，请检查你的网络设置", "提示");
                        }
                    }));
                });
        }
    }
}
