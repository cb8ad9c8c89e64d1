/*
 * Shows one member's recharge history in pages of 15 and lets the operator reprint a recharge
 * slip. Setting MemberId resets to page 1 and calls LoadData, and the PageViewModel's previous and
 * next events call LoadData again, so every load reads the current member and page from shared
 * state. LoadData sends the query in the background, refills the bound list with the returned rows
 * and copies the page and item totals back into PageViewModel. ReprintCmd asks the remote service
 * for the slip content of the chosen row and prints it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WpfClient.Modules.Member.Model;
using WpfClient.Modules.Member.ViewModel.Tabs;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Member;
using LorveZo.Service.Core;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;
using MiviDor.PrintHelper;
using System.Windows;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    /// <summary>
    /// 充值记录模型
    /// </summary>
    public class RechargeRecordViewModel : TabItemBaseVM
    {
        /// <summary>
        /// 会员业务组件
        /// </summary>
        MemberLogic _memberLogic;

        /// <summary>
        /// 构造
        /// </summary>
        public RechargeRecordViewModel()
        {
            this.Header = "充值记录";
            _memberLogic = new MemberLogic();
            PageViewModel = new Model.PageViewModel();
            // Paging starts at page 1 with 15 rows, and LoadData sends these values with every
            // query.
            PageViewModel.PageIndex = 1;
            PageViewModel.PageSize = 15;
            // Both page events only trigger a reload; the new PageIndex is read from PageViewModel
            // when LoadData runs.
            PageViewModel.OnNextPageCmdHandler += new EventHandler(PageViewModel_OnNextPageCmdHandler);
            PageViewModel.OnUpPageCmdHandler += new EventHandler(PageViewModel_OnUpPageCmdHandler);
            MemberRechargeRecordExViewModelList = new ObservableCollection<MemberRechargeRecordExViewModel>();

            //补打
            ReprintCmd = new RelayCommand(s =>
                {
                    // The parameter is cast directly, so it must be the row view model or null;
                    // null does nothing.
                    MemberRechargeRecordExViewModel memberRechargeRecordExViewModel = (MemberRechargeRecordExViewModel)s;
                    if (memberRechargeRecordExViewModel != null)
                    {
                        // The request carries this device's GUID, the session token and the
                        // recharge id of the row, and is serialized to JSON before sending.
                        RechargeReprintModel asd = new RechargeReprintModel()
                        {
                            DeviceSid = ConfigManager.Instance.Config.GUID,
                            Token = SystemValue.Token,
                            Id = memberRechargeRecordExViewModel.RechargeId
                        };
                        string req = SingleJsonConvertHelper.Instance.ConvertToString(asd);
                        RechargeReprintStatuses responseCode = RechargeReprintStatuses.networkError;
                        string message = null;
                        // responseCode starts as networkError and message as null before the call
                        // fills them; a null return means no slip came back.
                        RechargeReprintReturn ss = CheckoutRemoteService.RemoteRechargeReprint(req, out responseCode, out message, 2000);
                        if (ss != null)
                        {
                            try
                            {
                                // Any exception while reading the nested print content or printing
                                // ends the command without a message.
                                PrintManager.Instance.RePrintRechargeRecord(ss.PrintContent.CMemberRecharge.PrintContent, ss.Title);
                            }
                            catch (Exception)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // On failure a message is shown only when the service supplied
                            // non-empty text; otherwise the command ends silently.
                            if (!string.IsNullOrEmpty(message))
                            {
                                HttpBaseHelper.Instance.ShowMessage(message, "");
                            }
                        }
                    }

                });

            this.CancellationCmd = new RelayCommand(s =>
            {
                MemberRechargeRecordExViewModel memberRechargeRecordExViewModel = (MemberRechargeRecordExViewModel)s;
                if (memberRechargeRecordExViewModel != null)
                {
                }
            });

        }

        #region property

        /// <summary>
        /// 补打命令
        /// </summary>
        public ICommand ReprintCmd { get; set; }

        /// <summary>
        ///作废命令
        /// </summary>
        public ICommand CancellationCmd { get; set; }

        private int _memberId;
        /// <summary>
        /// 会员Id
        /// </summary>
        public int MemberId
        {
            get { return _memberId; }
            set
            {
                if (_memberId != value)
                {
                    _memberId = value;
                    // PageIndex is reset before loading so a newly chosen member starts at page 1;
                    // assigning the same id again neither resets nor reloads.
                    this.PageViewModel.PageIndex = 1;
                    RaisePropertyChangedEvent("MemberId");
                    this.LoadData();
                }
            }
        }

        /// <summary>
        /// Bound row collection; LoadData clears and refills this same instance rather than
        /// replacing it.
        /// </summary>
        private ObservableCollection<MemberRechargeRecordExViewModel> _memberRechargeRecordExViewModelList;
        /// <summary>
        /// MemberRechargeRecordExViewModelList
        /// </summary>
        public ObservableCollection<MemberRechargeRecordExViewModel> MemberRechargeRecordExViewModelList
        {
            get { return _memberRechargeRecordExViewModelList; }
            set
            {
                if (_memberRechargeRecordExViewModelList != value)
                {
                    _memberRechargeRecordExViewModelList = value;
                    RaisePropertyChangedEvent("MemberRechargeRecordExViewModelList");
                }
            }
        }

        private PageViewModel _pageViewModel;
        /// <summary>
        /// 分页模型
        /// </summary>
        public PageViewModel PageViewModel
        {
            get { return _pageViewModel; }
            set
            {
                if (_pageViewModel != value)
                {
                    _pageViewModel = value;
                    RaisePropertyChangedEvent("PageViewModel");
                }
            }
        }

        #endregion

        private void PageViewModel_OnUpPageCmdHandler(object sender, EventArgs e)
        {
            this.LoadData();
        }

        private void PageViewModel_OnNextPageCmdHandler(object sender, EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData()
        {
            try
            {
                // The query is built on the calling thread from the current PageIndex, PageSize
                // and MemberId; Types "amount" is sent as a fixed filter.
                BaseCondDto<MemberRechargeRecordCSCondDto> condDto = new BaseCondDto<MemberRechargeRecordCSCondDto>();
                condDto.Token = SystemValue.Token;
                condDto.DeviceId = ConfigManager.Instance.Config.GUID;
                condDto.Param = new MemberRechargeRecordCSCondDto();
                condDto.Param.PageIndex = this.PageViewModel.PageIndex;
                condDto.Param.PageSize = this.PageViewModel.PageSize;
                condDto.Param.MemberId = MemberId;
                condDto.Param.Types = "amount";

                Message = "正在加载...";
                IsShowWaiting = true;
                AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                {
                    return _memberLogic.GetMemberRechargeRecordExList(condDto);

                }, result =>
                {
                    // The waiting overlay is lowered in the callback before any result check.
                    IsShowWaiting = false;
                    // Rows are cleared first, so a failed or empty response leaves an empty list.
                    MemberRechargeRecordExViewModelList.Clear();

                    if (result != null)
                    {
                        // A failed result is reported only when it has a message: the WorkMan
                        // connection check decides between that message and a network warning, and
                        // the page totals are left unchanged. A failure without a message falls
                        // through to the row handling below.
                        if (!result.IsSuccess && !string.IsNullOrEmpty(result.Message))
                        {
                            var isNewWork = WorkerManClient.Instance.ConnectToWorkMan();

                            HttpBaseHelper.Instance.ShowMessage(isNewWork ? result.Message : "当前网络不可用，请检查你的网络设置", "");
                            return;
                        }
                        if (result.Items != null)
                        {
                            foreach (MemberRechargeRecordExDto item in result.Items)
                            {
                                // Util.TransSourceToDes builds the row view model from the DTO.
                                MemberRechargeRecordExViewModel viewModel = Util.TransSourceToDes<MemberRechargeRecordExViewModel>(item);

                                MemberRechargeRecordExViewModelList.Add(viewModel);


                            }
                        }

                        // Page count and total item count are taken from the response as sent, not
                        // computed here.
                        this.PageViewModel.PageCount = result.ToalPage;
                        this.PageViewModel.TotalCont = result.TotalItem;
                    }

                }
              );
            }
            catch (Exception ex)
            {
                // Exceptions caught here are logged, not shown, so the list keeps its previous
                // contents if building the query fails.
                LogHelper.Instance.LogError("充值记录查询", ex);
            }

        }

    }
}
