/*
 * Fetches the details of one refunded-deposit order and shows them in a popup window. ShowWindow
 * creates a fresh RespondRefundOrderInfoDTOViewModel, starts an asynchronous request with the
 * order id, and marks the window as showing without waiting for the reply. RequestCallback later
 * maps a successful response into that same instance; a response that fails the check leaves it
 * empty.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Composition;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// 退订金查询
    /// </summary>
    public class RefundOrderInfoViewModel : PopWindowViewModelBase
    {
        /// <summary>
        /// 消息代理
        /// </summary>
        private IEventAggregator _eventAggregator = null;

        /// <summary>
        /// Holds the details of the order being shown; ShowWindow replaces it each time it is
        /// called.
        /// </summary>
        public RespondRefundOrderInfoDTOViewModel RespondRefundOrderInfoDTOViewModel { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator">消息代理</param> 
        [ImportingConstructor]
        public RefundOrderInfoViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator; 
        }


        #region 加载数据

        /// <summary>
        /// 加载列表数据       
        /// </summary>
        /// <param name="orderID">退订单Id</param>
        private void LoadInformation(int orderID)
        {
            // The query string carries only the order id, e.g. id=15 for order 15.
            string strParm = string.Format("id={0}", orderID);

            // Asynchronous request: RequestCallback receives the JObject later, so this method
            // returns before any data is mapped.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.CRefundInfo, strParm, RequestCallback, null);
        }
        private void RequestCallback(JObject resultObj)
        {
            RespondRefundOrderInfoDTO resultDto = null;
            // Only a result that passes the check is mapped; otherwise the window stays empty and
            // nothing is logged or shown.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondRefundOrderInfoDTO>(resultObj, out resultDto))
            {
                DtoAndViewModelMapper.MapDTOToViewModel(RespondRefundOrderInfoDTOViewModel, resultDto);

               
            }
        }

        #endregion

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="orderID"></param>
        public void ShowWindow(int orderID)
        {
            // Replaced before the request starts so the callback fills a new instance instead of
            // overwriting the previous order's data.
            RespondRefundOrderInfoDTOViewModel = new RespondRefundOrderInfoDTOViewModel();

            LoadInformation(orderID);

            // Set right after the request starts, so the window can appear before the details
            // arrive.
            this.IsShowing = true;
        }
    }
}
