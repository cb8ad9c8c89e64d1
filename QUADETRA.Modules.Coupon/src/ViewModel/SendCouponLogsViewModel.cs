/*
 * Shows sent coupon voucher records page by page, filtered by an active flag, a date range and a
 * mobile number. SearchDatas is the one loading path. It builds a form-encoded query string from
 * RequestSendCouponLogsDTOViewModel, calls the list URL synchronously, and maps the returned DTO
 * into RespondSendCouponLogsDTOViewModel. The paging commands work out the target page from the
 * Paging.Page of the last response. Resend and cancel post a voucher number and, on success,
 * reload page 1.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Newtonsoft.Json.Linq;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// 电子优惠卷优惠卷发送记录ViewModel
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class SendCouponLogsViewModel : ScViewModelBase
    {
        /// <summary>
        /// Records per page, sent as limit.
        /// </summary>
        private const int int_OnePageCount = 20;
        /// <summary>
        /// 构造函数
        /// </summary>
        [ImportingConstructor]
        public SendCouponLogsViewModel()
        {
            RespondSendCouponLogsDTOViewModel = new RespondSendCouponLogsDTOViewModel();
            // Active starts at 0, and that value is sent as active in the first query.
            RequestSendCouponLogsDTOViewModel = new RequestSendCouponLogsDTOViewModel() {Active = 0};
            SearchCommand = new RelayCommand(DoSearchCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            ResendVoucherCommand = new RelayCommand(ResendVoucher);
            CancelVoucherCommand = new RelayCommand(CancelVoucher);
            // The first page is loaded synchronously while the view model is being constructed.
            SearchDatas(1);
        }

        /// <summary>
        /// 作废询问单
        /// </summary>
        /// <param name="obj"></param>
        private void CancelVoucher(object obj)
        {
            string message;
            // The command parameter is appended as voucher_number through its string form. Excute
            // reports success through its return value and failure text through message.
            string url = UrlPathInfo.Instance.UrlBasePath + "ScreenVoucher/onVoucherOrderCancelClick";
            if (url.Excute("voucher_number=" + obj, out message))
            {
                HttpBaseHelper.Instance.ShowMessage("作废操作成功","");
                // Returns to page 1 after a successful cancellation.
                SearchDatas(1);
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("作废操作失败：" + message,"");
            }
        }

        /// <summary>
        /// 重新发送询问单
        /// </summary>
        /// <param name="obj"></param>
        private void ResendVoucher(object obj)
        {
            string message;
            string url = UrlPathInfo.Instance.UrlBasePath + "ScreenVoucher/onReVoucherOrderClick";
            if (url.Excute("voucher_number=" + obj, out message))
            {
                HttpBaseHelper.Instance.ShowMessage("发送成功","");
                // Returns to page 1 after a successful resend.
                SearchDatas(1);
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("发送失败：" + message,"");
            }
        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        public ICommand SearchCommand { get; set; }

        /// <summary>
        /// 上一页按钮
        /// </summary>
        public ICommand UpPageCommand { get; set; }

        /// <summary>
        /// 下一页按钮
        /// </summary>
        public ICommand NextPageCommand { get; set; }

        /// <summary>
        /// 重发询问单
        /// </summary>
        public ICommand ResendVoucherCommand { get; private set; }

        /// <summary>
        /// 作废询问单
        /// </summary>
        public ICommand CancelVoucherCommand { get; private set; }

        /// <summary>
        /// 发送记录DTO-ViewModel
        /// </summary>
        public RespondSendCouponLogsDTOViewModel RespondSendCouponLogsDTOViewModel { get; set; }

        /// <summary>
        /// 请求发送记录DTO-ViewModel
        /// </summary>
        public RequestSendCouponLogsDTOViewModel RequestSendCouponLogsDTOViewModel { get; set; }

        /// <summary>
        /// 下一页处理
        /// </summary>
        private void DoNextPageCommand()
        {
            // Target page is the last response's Page plus one. For example, page 3 gives 4, and
            // the zeroed paging set for an empty result gives 1.
            SearchDatas(RespondSendCouponLogsDTOViewModel.Paging.Page + 1);
        }

        /// <summary>
        /// 上一页处理
        /// </summary>
        private void DoUpPageCommand()
        {
            // Target page is the last response's Page minus one. For example, page 3 gives 2.
            SearchDatas(RespondSendCouponLogsDTOViewModel.Paging.Page - 1);
        }

        /// <summary>
        /// 查询按钮处理
        /// </summary>
        private void DoSearchCommand()
        {
            SearchDatas(1);
        }

        /// <summary>
        /// 向服务器索取发送记录
        /// </summary>
        /// <param name="pageID">页码ID</param>
        private void SearchDatas(int pageID)
        {
            String strRequestJson = String.Empty;
            // Every key is always present, with an empty value when unset. For example, page 2
            // with active 0 starts as "page=2&limit=20&active=0".
            strRequestJson = "page=" + pageID + "&limit=" + int_OnePageCount + "&active=" + RequestSendCouponLogsDTOViewModel.Active;
            if (!String.IsNullOrEmpty(RequestSendCouponLogsDTOViewModel.Start))
            {
                // Slashes in the date text become dashes, and " 0:00:00" is appended so the start
                // day counts from midnight.
                strRequestJson += "&start=" + RequestSendCouponLogsDTOViewModel.Start.Replace("/", "-") + " 0:00:00";
            }
            else
                strRequestJson += "&start=";
            if (!String.IsNullOrEmpty(RequestSendCouponLogsDTOViewModel.End))
            {
                // The end date gets " 23:59:59" so the whole end day is included.
                strRequestJson += "&end=" + RequestSendCouponLogsDTOViewModel.End.Replace("/", "-") + " 23:59:59";
            }
            else
                strRequestJson += "&end=" ;
            if (!String.IsNullOrEmpty(RequestSendCouponLogsDTOViewModel.Mobile))
            {
                strRequestJson += "&mobile=" + RequestSendCouponLogsDTOViewModel.Mobile;
            }
            else
                strRequestJson += "&mobile=";
            // The request is synchronous and blocks the calling thread until the response arrives.
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnVoucherOrdersListClick, strRequestJson,0);
            RespondSendCouponLogsDTO RespondSendCouponLogsDTO;
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(result, out RespondSendCouponLogsDTO, out msg))
            {
                if (RespondSendCouponLogsDTO != null)
                {
                    // When both Items and Paging are null, a zeroed Paging with Page 0 is
                    // supplied. This gives the mapping and later page arithmetic a Paging to work
                    // with.
                    if (RespondSendCouponLogsDTO.Items == null && RespondSendCouponLogsDTO.Paging == null)
                    {
                        RespondSendCouponLogsDTO.Paging = new PagingDTO();
                        RespondSendCouponLogsDTO.Paging.Count = 0;
                        RespondSendCouponLogsDTO.Paging.Current = 0;
                        RespondSendCouponLogsDTO.Paging.Limit = 0;
                        RespondSendCouponLogsDTO.Paging.NextPage = false;
                        RespondSendCouponLogsDTO.Paging.Order = "CVoucherOrder.id desc";
                        RespondSendCouponLogsDTO.Paging.Page = 0;
                        RespondSendCouponLogsDTO.Paging.PageCount = 0;
                        RespondSendCouponLogsDTO.Paging.PrevPage = false;
                    }
                }
                DtoAndViewModelMapper.MapDTOToViewModel(RespondSendCouponLogsDTOViewModel, RespondSendCouponLogsDTO);
            }
            else
            {
                // On failure the error is shown, and RespondSendCouponLogsDTOViewModel keeps its
                // previous contents.
                msg = string.Format("查询失败：{0}", msg);
                messageBoxService.Show(msg, "错误提示");
            }
        }
    }
}
