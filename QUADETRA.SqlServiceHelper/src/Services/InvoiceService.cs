/*
 * Requests an invoice QR code from the cloud backend and sorts the reply into a status value plus
 * an error message. The reply's Data field is turned back into text and parsed a second time into
 * InvoiceQrcodeModel. A non-empty url counts as success. The request URL and parameters are logged
 * once the call returns.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Model.InvoiceModel;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 发票数据库操作
    /// </summary>
    public static class InvoiceService
    {
        #region Public Methods
        /// <summary>
        /// 查询二维码
        /// </summary>
        public static InvoiceQrcodeModel GetInvoiceQrcode(string @params, out GetInvoiceQrcodeStatus payStatus, out string error)
        {
            try
            {
                var url = string.Format("{0}/CInvoice/qr", GlobalConfig.Instance.CloudIp);
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params);
                // This runs only after the helper returns, so a request that throws inside the
                // helper is never logged here.
                SysLogsManager.Instance.AddLogs(string.Format("域名：{0}，参数：{1}", url, @params));

                var barcodeResult = JsonConvert.DeserializeObject<ResponseResult<Object>>(result.ToString());
                if (barcodeResult != null)
                {
                    // The length test skips empty payloads. An empty JSON object prints as "{}",
                    // which is two characters, so only longer text is parsed as a model.
                    if (barcodeResult.Data != null && barcodeResult.Data.ToString().Length > 2)//{}空字符可能会传回
                    {
                        InvoiceQrcodeModel qr = JsonConvert.DeserializeObject<InvoiceQrcodeModel>(barcodeResult.Data.ToString());
                        if (qr != null)
                        {
                            // A parsed model is returned even when url is empty, together with
                            // GetFailed and the model's err_msg. Callers must therefore check
                            // payStatus, not null, to detect failure.
                            if (!string.IsNullOrEmpty(qr.url))
                            {
                                payStatus = GetInvoiceQrcodeStatus.GetOk;
                                error = "";
                            }
                            else//无效URL
                            {
                                error = qr.err_msg;
                                payStatus = GetInvoiceQrcodeStatus.GetFailed;
                            }
                            return qr;
                        }
                        else
                        {
                            // Unknown covers every case where no model could be built, including
                            // exceptions. Only GetOk and GetFailed come with a non-null model.
                            error = barcodeResult.Msg;
                            payStatus = GetInvoiceQrcodeStatus.Unknown;
                            return null;
                        }
                    }
                    else
                    {
                        error = barcodeResult.Msg;
                        payStatus = GetInvoiceQrcodeStatus.Unknown;
                        return null;
                    }
                }
                else
                {
                    error = "数据解析失败";
                    payStatus = GetInvoiceQrcodeStatus.Unknown;
                    return null;
                }
            }
            catch (Exception ex)
            {
                payStatus = GetInvoiceQrcodeStatus.Unknown;
                error = ex.Message;
                return null;
            }
        }
        #endregion
    }
}
