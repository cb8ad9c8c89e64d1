/*
 * Shows one member's consumption records as a paged list of OrderViewModel items, 15 per page.
 * Assigning a new MemberId, or either page command of PageViewModel, calls LoadData. LoadData
 * queries the records on a background task using the current page index. It then fills
 * OrderViewModels and the page totals on completion.
 */
using WpfClient.Modules.Member.Model;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Business;
using System;
using System.Collections.ObjectModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.Dto;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.Config;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.BaseDto;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    public class ConsumeViewModel : TabItemBaseVM
    {
        MemberLogic _memberLogic;
        int _memberId;
        /// <summary>
        /// 会员Id
        /// </summary>
        public int MemberId
        {
            get { return _memberId; }
            set
            {

                // Setting a different MemberId resets PageIndex to 1 and reloads at once.
                if (_memberId != value)
                {
                    // LoadData reads MemberId through this field, so the assignment must come
                    // before the call. Assigning the same id again does not reload.
                    _memberId = value;
                    PageViewModel.PageIndex = 1;
                    LoadData();

                    RaisePropertyChangedEvent("MemberId");
                }
            }
        }

        ObservableCollection<OrderViewModel> _orderViewModels;

        public ObservableCollection<OrderViewModel> OrderViewModels
        {
            get { return _orderViewModels; }
            set
            {
                if (_orderViewModels != value)
                {
                    _orderViewModels = value;
                    RaisePropertyChangedEvent("OrderViewModels");
                }
            }
        }

        PageViewModel _pageViewModel;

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
        public ConsumeViewModel()
        {
            Header = "消费记录";
            OrderViewModels = new ObservableCollection<OrderViewModel>();
            _memberLogic = new MemberLogic();
            // PageViewModel must exist before MemberId is first assigned, because the setter
            // writes its PageIndex.
            PageViewModel = new PageViewModel();
            PageViewModel.PageSize = 15;
            PageViewModel.PageIndex = 1;
            PageViewModel.OnNextPageCmdHandler += PageViewModel_OnNextPageCmdHandler;
            PageViewModel.OnUpPageCmdHandler += PageViewModel_OnUpPageCmdHandler;
        }

        /// <summary>
        /// Both page handlers reload with whatever PageIndex the PageViewModel holds when it raises
        /// the event.
        /// </summary>
        private void PageViewModel_OnUpPageCmdHandler(object sender, EventArgs e)
        {
            LoadData();
        }

        private void PageViewModel_OnNextPageCmdHandler(object sender, EventArgs e)
        {
            LoadData();
        }
        public void LoadData()
        {
            Message = "正在加载数据...";
            IsShowWaiting = true;

            AsyncInvokingHelper.Instance.AsyncTaskCall<PageDto<MemberConsumRecordDto>>(() =>
            {
                // The query carries the session token and device GUID; the member and page values
                // are read on the background thread when the task runs.
                BaseCondDto<MemberConsumCondDto> cond = new BaseCondDto<MemberConsumCondDto>()
                {
                    Token = LorveZo.Tool.Config.SystemValue.Token,
                    DeviceId = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID,
                    Param = new MemberConsumCondDto()

                };
                cond.Param.MemberId = this.MemberId;
                cond.Param.PageSize = this.PageViewModel.PageSize;
                cond.Param.PageIndex = this.PageViewModel.PageIndex;
                cond.Param.SearchType = "consume";//按照消费（充值）时间，充值、消费来搜索

                return _memberLogic.QueryMemberConsumRecord(cond);





            }, (PageDto<MemberConsumRecordDto> result) =>
            {
                IsShowWaiting = false;
                // The list is cleared before the result is checked, so a null result or null Items
                // leaves it empty and the page counts unchanged.
                OrderViewModels.Clear();
                if (result != null)
                {
                    if (result.Items != null)
                    {
                        // A failure with a message is shown and stops here, leaving the list empty
                        // and the previous page counts in place.
                        if (result.IsSuccess == false && !string.IsNullOrEmpty(result.Message))
                        {
                            HttpBaseHelper.Instance.ShowMessage(result.Message,"");
                            return;
                        }
                        foreach (var a in result.Items)
                        {

                            OrderViewModels.Add(Util.TransSourceToDes<OrderViewModel>(a));
                        }

                        // PageCount and TotalCont come from the server's totals, not from the
                        // number of items added here.
                        this.PageViewModel.PageCount = result.ToalPage;
                        this.PageViewModel.TotalCont = result.TotalItem;
                    }

                }

            });
        }
      
    }
}
