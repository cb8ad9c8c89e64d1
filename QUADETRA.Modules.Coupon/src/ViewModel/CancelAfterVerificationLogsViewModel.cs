/*
 * Loads CancelAfterVerification logs one page at a time from a remote endpoint and maps each
 * response into RespondCancelAfterVerificationLogsDTOViewModel for the view to bind. Search
 * reloads page 1 with the current date range and keyword. The previous and next commands step from
 * the page number in the last response and are gated by its PrevPage and NextPage flags. Because
 * the constructor already fetches page 1, creating the view model makes a blocking HTTP request.
 * The filter properties are read only when a load runs.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using Newtonsoft.Json.Linq;
using DtoMapDtoModel;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// 核销纪录VM
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CancelAfterVerificationLogsViewModel : ScViewModelBase
    {
        /// <summary>
        /// Page size, sent as Limit on every request.
        /// </summary>
        readonly int OnePageCount = 20;

        [ImportingConstructor]
        public CancelAfterVerificationLogsViewModel()
        {
            RequestCancelAfterVerificationLogsDTOViewModel = new RequestCancelAfterVerificationLogsDTOViewModel();
            RespondCancelAfterVerificationLogsDTOViewModel = new RespondCancelAfterVerificationLogsDTOViewModel();
            SearchCommand = new RelayCommand(DoSearchCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand, CanPrevPage);
            NextPageCommand = new RelayCommand(DoNextPageCommand, CanNextPage);
            // The commands and the response object must exist before this first request. The
            // filters are still null here, so page 1 is requested without dates or keyword.
            LoadLogsDatas(1);
        }
        public RequestCancelAfterVerificationLogsDTOViewModel RequestCancelAfterVerificationLogsDTOViewModel
        {
            get;
            set;
        }

        public RespondCancelAfterVerificationLogsDTOViewModel RespondCancelAfterVerificationLogsDTOViewModel
        {
            get;
            set;
        }
        public ICommand SearchCommand
        {
            get;
            set;
        }

        public ICommand UpPageCommand
        {
            get;
            set;
        }
        public ICommand NextPageCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The page number comes from the last mapped response. CanNextPage is passed to the
        /// command as its can-execute check.
        /// </summary>
        void DoNextPageCommand()
        {
            LoadLogsDatas(RespondCancelAfterVerificationLogsDTOViewModel.Paging.Page + 1);
        }
        /// <summary>
        /// Returns false until a response with paging has been mapped, then follows that response's
        /// NextPage flag.
        /// </summary>
        bool CanNextPage()
        {
            if (RespondCancelAfterVerificationLogsDTOViewModel == null || RespondCancelAfterVerificationLogsDTOViewModel.Paging == null)
                return false;
            return RespondCancelAfterVerificationLogsDTOViewModel.Paging.NextPage;
        }

        void DoUpPageCommand()
        {
            LoadLogsDatas(RespondCancelAfterVerificationLogsDTOViewModel.Paging.Page - 1);
        }
        /// <summary>
        /// Same rule as CanNextPage, using the PrevPage flag.
        /// </summary>
        bool CanPrevPage()
        {
            if (RespondCancelAfterVerificationLogsDTOViewModel == null || RespondCancelAfterVerificationLogsDTOViewModel.Paging == null)
                return false;
            return RespondCancelAfterVerificationLogsDTOViewModel.Paging.PrevPage;
        }

        /// <summary>
        /// Search always restarts at page 1, so a new filter never starts from an old page number.
        /// </summary>
        void DoSearchCommand()
        {
            LoadLogsDatas(1);
        }

        /// <summary>
        /// Builds the request from the current filters, sends it as a JSON string, and maps the
        /// result into the bound response view model only if the helper reports success. On failure
        /// the error message is discarded and the previous page stays visible.
        /// </summary>
        void LoadLogsDatas(int pageID)
        {
            var requestStr = new RequestCancelAfterVerificationLogsDTO();

            // The start date gets " 0:00:00" appended and the end date " 23:59:59", so a start and
            // end on the same day cover that whole day. An empty date sends no bound at all.
            if (!string.IsNullOrEmpty(StartDate))
            {
                requestStr.Start = StartDate + " 0:00:00";
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                requestStr.End = EndDate + " 23:59:59" ;
            }
            // KeyWord is sent as the mobile filter and may be null.
            requestStr.Mobile = KeyWord;

            requestStr.Paging = new RequestPagingDTO() { Limit = OnePageCount, Page = pageID };
            var para = SingleJsonConvertHelper.Instance.ConvertToStringForObject(requestStr);
            var jreRequestJObjectSync = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnVoucherOrderConsumesListClick, para);
            RespondCancelAfterVerificationLogsDTO tipformation = null;
            string errorMessage = null;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jreRequestJObjectSync, out tipformation, out errorMessage))
            {
                // The existing instance is passed in, so the view's binding to this property keeps
                // the same object.
                DtoAndViewModelMapper.MapDTOToViewModel(RespondCancelAfterVerificationLogsDTOViewModel, tipformation);
            }
        }

        private string startDate;
        /// <summary>
        /// 起始时间
        /// </summary>
        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; this.RaisePropertyChangedEvent("StartDate"); }
        }

        private string endDate;
        /// <summary>
        /// 终止时间
        /// </summary>
        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; this.RaisePropertyChangedEvent("EndDate"); }
        }

        private string keyword;
        /// <summary>
        /// 电子凭证关键字
        /// </summary>
        public string KeyWord
        {
            get { return keyword; }
            set { keyword = value; this.RaisePropertyChangedEvent("KeyWord"); }
        }
    }
}
