/*
 * Shows a member's point history in pages of 15. Setting MemberId resets the view to page 1 and
 * loads it, and the previous and next page events reload using the PageIndex held at that moment.
 * LoadData runs the member consumption-record query with SearchType "point" off the UI thread. In
 * the callback it replaces the bound list and updates the page totals, or on failure shows a
 * server or network message.
 */
using System;
using System.Collections.ObjectModel;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.Config;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Dto;
using WpfClient.Modules.Member.Model;
using LorveZo.Service.Core.Condto;
using System.Windows;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    public class PointRecordViewModel : TabItemBaseVM
    {
        MemberLogic _memberLogic;

        /// <summary>
        /// 会员ID
        /// </summary>
        private int _memberId;
        public int MemberId
        {
            get { return _memberId; }
            set
            {
                // Only a changed id triggers a reload, so assigning the same member again keeps
                // the current page and rows. PageViewModel is created in the constructor, so it is
                // present when this runs.
                if (_memberId != value)
                {
                    _memberId = value;
                    RaisePropertyChangedEvent("MemberId");

                    //重新加载积分记录数据
                    PageViewModel.PageIndex = 1;
                    LoadData();
                }
            }
        }

        private ObservableCollection<Model.PointRecordDetailViewModel> _pointRecordViewModelList;
        /// <summary>
        /// 积分记录集合
        /// </summary>
        public ObservableCollection<Model.PointRecordDetailViewModel> PointRecordViewModelList
        {
            get { return _pointRecordViewModelList; }
            set
            {
                if (_pointRecordViewModelList != value)
                {
                    _pointRecordViewModelList = value;
                    RaisePropertyChangedEvent("PointRecordViewModelList");
                }
            }
        }
        private PageViewModel _pageViewModel;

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

        #region 方法
        /// <summary>
        /// Sets up paging and event handlers only; nothing loads until MemberId changes or LoadData
        /// is called.
        /// </summary>
        public PointRecordViewModel()
        {
            Header = "积分记录";
            _memberLogic = new MemberLogic();
            PageViewModel = new PageViewModel();
            PointRecordViewModelList = new ObservableCollection<Model.PointRecordDetailViewModel>();
            PageViewModel.PageIndex = 1;
            PageViewModel.PageSize = 15;
            PageViewModel.OnNextPageCmdHandler += PageViewModel_OnNextPageCmdHandler;
            PageViewModel.OnUpPageCmdHandler += PageViewModel_OnUpPageCmdHandler; 
        }

        /// <summary>
        /// Both page handlers only reload, reading PageIndex as it stands when the event is raised.
        /// </summary>
        void PageViewModel_OnUpPageCmdHandler(object sender, EventArgs e)
        {
            LoadData();
        }

        void PageViewModel_OnNextPageCmdHandler(object sender, EventArgs e)
        {
            LoadData();
        }


        /// <summary>
        /// 加载需要数据
        /// </summary>
        public void LoadData()
        {
            try
            {
                Message = "正在加载数据...";
                IsShowWaiting = true;

                // The first lambda builds the request and runs the query, and its return value is
                // passed as result to the second lambda, which updates the bound list and page
                // totals.
                AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
                {
                    BaseCondDto<MemberConsumCondDto> param = new BaseCondDto<MemberConsumCondDto>
                    {
                        Token = SystemValue.Token,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        Param = new MemberConsumCondDto()
                    };

                    param.Param.MemberId = MemberId;
                    param.Param.PageSize = PageViewModel.PageSize;
                    param.Param.PageIndex = PageViewModel.PageIndex;
                    // "point" selects point records from the consumption-record query, which takes
                    // a search type.
                    param.Param.SearchType = "point";

                    return _memberLogic.QueryMemberConsumRecord(param);

                }, result =>
                {
                    // The list is cleared before the result is checked, so a failed load leaves an
                    // empty grid rather than the previous page.
                    IsShowWaiting = false;
                    //消耗记录集合
                    PointRecordViewModelList.Clear();
                    if (result != null && result.IsSuccess)
                    {
                        if (result.Items != null)
                        {
                            foreach (var it in result.Items)
                            {
                                // A positive Value is labelled "赠送" and a zero or negative one
                                // "扣除". The date keeps only the day, so "yyyy-MM-dd" drops the
                                // time.
                                PointRecordDetailViewModel pd = new PointRecordDetailViewModel()
                                {
                                    PointType = it.Value > 0 ? "赠送" : "扣除",
                                    PointCount = it.PointCount,
                                    CreateTime = it.Created.ToString("yyyy-MM-dd"),
                                    OperatorName = it.CashierName,
                                    Value = it.Value,
                                    AvailablePoint = it.Balance,
                                    Mark = it.Mark
                                };
                                PointRecordViewModelList.Add(pd);

                            }
                            // The page totals change only when Items is non-null; otherwise the
                            // previous counts remain.
                            PageViewModel.PageCount = result.ToalPage;
                            PageViewModel.TotalCont = result.TotalItem;
                        }
                    }
                    else
                    {
                        // On failure a connection probe decides which message to show: the
                        // server's own message, or a network warning if the probe fails. This
                        // branch also runs when result is null, and then the default message is shown.
                        bool isSuccess = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                        HttpBaseHelper.Instance.ShowMessage(isSuccess ? (result != null && !string.IsNullOrEmpty(result.Message) ? result.Message : "获取积分记录失败")
                            : ("当前网络不可用，请检查你的网络设置"), "");
                    }
                });
            }
            catch (Exception ex)
            {
                LorveZo.Service.Core.LogHelper.Instance.LogError("查询积分记录失败", ex);
            }
        }


        #endregion
    }
}
