/*
 * Fetches print logs and the printer list over synchronous HTTP and deserialises the JSON into the
 * module's contracts. Both calls block their caller, so the view model runs them off the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.PrintMgtModule.Model
{
    public class PrintedItemService
    {
        /// 根据打印类型，获取打印日志
        /// <param name="pageIndex">当前页码</param>
        /// <param name="contentType">打印类型</param>
        /// <returns>打印日志数据CPrinterTask</returns>
        public PrintedItemsModel GetPrintedData(int pageIndex, string contentType)
        {
            // Page size is fixed at 20; for example, page 2 of type "err" sends
            // page=2&limit=20&type=err.
            var param = string.Format("page={0}&limit=20&type={1}", pageIndex, contentType);
            var url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CPrintersTask/getPrintList");
            JObject serverResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            var response = SingleJsonConvertHelper.Instance.ConvertToJson<PrintedItemsModel>(serverResult.ToString());
            return response;
        }

        /// <summary>
        /// 获取网络打印机
        /// </summary>
        public List<PrinterModel> GetNetPrinter()
        {
            JObject serverResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterPrinterList,"");
            var response = SingleJsonConvertHelper.Instance.ConvertToJson<NetPrinterModel>(serverResult.ToString());
            // A missing data block or an empty list gives an empty list rather than null.
            if (response.Data == null || response.Data.List == null || !response.Data.List.Any())
                return new List<PrinterModel>();
            // On the main host, Active comes from a WMI check per printer, and each check can
            // block up to 30 seconds; on other hosts it is empty. PublishPrinterStatus overwrites
            // it afterwards.
            return response.Data.List.Select(item => new PrinterModel()
            {
                Name = !string.IsNullOrEmpty(item.CPrinter.Name) ? item.CPrinter.Name : item.CPrinter.Ip,
                Mark = item.CPrinter.Mark,
                Brand = item.CPrinter.Brand,
                Active = SystemValue.IsMainHost ? new CheckPrinterStatus().CheckPrinterStaus(item.CPrinter.Name) : "",
                Type = item.CPrinter.Type
            }).ToList();
        }
    }
}
