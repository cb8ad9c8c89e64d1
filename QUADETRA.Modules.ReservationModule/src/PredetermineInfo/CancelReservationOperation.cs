using System.Collections.Generic;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    /// <summary>
    /// 预订详情窗口的样式，与预订记录的Tab页一一对应（0全部、1已到店、2未到店、3过期）
    /// </summary>
    public enum PredetermineInfoViewModelStyle
    {
        Style1 = 0,
        Style2 = 1,
        Style3 = 2,
        Style4 = 3,
    }
}

namespace WpfClient.Modules.ReservationModule.ViewModel.PredetermineInfo
{
    /// <summary>
    /// 请求超时参数：0 表示使用默认超时
    /// </summary>
    public static class TicketValidate
    {
        public const int TicketValidationNeeded = 0;
    }

    /// <summary>
    /// 预订的签收、拒绝和取消操作（无订金）
    /// </summary>
    public class CancelReservationOperation
    {
        /// <summary>
        /// 订单类型：预订单
        /// </summary>
        internal const string OrderType = "c_reservation";

        /// <summary>
        /// 最近的取消原因和本次取消原因
        /// </summary>
        public RespondCancelReservationOperationGetNearnestDTOViewModel RespondCancelReservationOperationGetNearnestDTOViewModel { get; set; }

        public CancelReservationOperation()
        {
            RespondCancelReservationOperationGetNearnestDTOViewModel = LoadNearnestCancelReason();
        }

        /// <summary>
        /// 读取最近的取消原因
        /// </summary>
        internal static RespondCancelReservationOperationGetNearnestDTOViewModel LoadNearnestCancelReason()
        {
            var viewModel = new RespondCancelReservationOperationGetNearnestDTOViewModel();
            string strParam = SingleJsonConvertHelper.Instance.ConvertToString(new RequestCancelReservationOperationGetNearnestDTO { OrderType = OrderType });
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleGetNearnestCancelReason, strParam);
            RespondCancelReservationOperationGetNearnestDTO result;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jResult, out result))
            {
                viewModel.MapDTOToViewModel(result);
            }
            return viewModel;
        }

        /// <summary>
        /// 拒绝预订
        /// </summary>
        public bool RefuseReservation(string reservationId)
        {
            return ChangeActive(reservationId, "-1");
        }

        /// <summary>
        /// 签收预订：预订转为有效预订（active = 3）
        /// </summary>
        public bool AcceptReservation(string reservationId)
        {
            return ChangeActive(reservationId, "3");
        }

        /// <summary>
        /// 确认取消预订；没有权限时返回 false，alias 为需要验证的权限
        /// </summary>
        public bool ConfirmCancel(string reservationId, out string alias)
        {
            alias = string.Empty;
            string strPara = string.Format("cancel_reason={0}&id={1}", RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause, reservationId);
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelReservationOrderClick, strPara);
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                HttpBaseHelper.Instance.ShowMessage("取消成功", "提示");
                return true;
            }
            if (msg != null && msg.Contains("权限"))
            {
                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                if (dict != null && dict.ContainsKey("alias"))
                {
                    alias = dict["alias"];
                    return false;
                }
            }
            HttpBaseHelper.Instance.ShowMessage(string.Format("取消失败：{0}", msg), "错误提示");
            return false;
        }

        /// <summary>
        /// 修改预订状态
        /// </summary>
        private bool ChangeActive(string reservationId, string active)
        {
            var request = new RequestCancelReservationOperationDTO
            {
                ID = reservationId,
                Active = active,
                CancelReason = RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause ?? string.Empty,
            };
            string strParam = SingleJsonConvertHelper.Instance.ConvertToString(request);
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleChangeReservationActive, strParam);
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                return true;
            }
            HttpBaseHelper.Instance.ShowMessage(string.Format("操作失败：{0}", msg), "错误提示");
            return false;
        }
    }

    /// <summary>
    /// 收了订金的预订的取消操作：取消原因由 PredetermineInfoViewModel 连同预订号提交
    /// </summary>
    public class CancelReservationOperationHasEarnest
    {
        public string ReservationId { get; private set; }

        /// <summary>
        /// 最近的取消原因和本次取消原因
        /// </summary>
        public RespondCancelReservationOperationGetNearnestDTOViewModel RespondCancelReservationOperationGetNearnestDTOViewModel { get; set; }

        public CancelReservationOperationHasEarnest(string reservationId)
        {
            ReservationId = reservationId;
            RespondCancelReservationOperationGetNearnestDTOViewModel = CancelReservationOperation.LoadNearnestCancelReason();
        }
    }
}
