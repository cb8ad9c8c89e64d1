/*
 * Turns order JSON from the page into printed tickets by logging it, deserializing it and
 * rendering it twice. A front-desk receipt goes to each printer listed in
 * c_reception_print_setting, and a back-of-house ticket goes to the first row of c_printer, sized
 * by that row's width and height.
 */
using System;
using System.Data;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using MiviDor.Printer;
using WpfClient.Modules.Baidu.Business;
using WpfClient.Modules.Baidu.Model;

namespace WpfClient.Modules.Baidu.NativeCode
{
    /// <summary>
    /// 百度订单打印（页面脚本通过 printer.printJsonOrders 传入订单JSON）
    /// </summary>
    public class BaiduPrinter
    {
        /// <summary>
        /// 使用JSON传递生成订单，用于打印
        /// </summary>
        /// <param name="json"></param>
        public void PrintJsonOrders(string json)
        {
            SysLogsManager.Instance.AddLogs(string.Format("收到百度订单数据{0}:", json));
            // Null or empty JSON is still logged but never printed.
            if (!string.IsNullOrEmpty(json))
            {
                PrintOrder(BaiduBusiness.DeserializeOrder(json));
            }
        }

        /// <summary>
        /// 打印订单：前台小票打到每台前台打印机，后台配餐单打到一台打印机
        /// </summary>
        /// <param name="order"></param>
        private void PrintOrder(Order order)
        {
            // A null order from deserialization ends the job before any database query runs.
            if (order == null) return;
            DataSet dsfront = MySqlHelper.ExecuteDataSet("SELECT name FROM `c_reception_print_setting`");
            if (dsfront.Tables.Count > 0)
            {
                // The receipt text is built once and reused for every front printer.
                string content = order.BuildFrontDeskPrintContent();
                foreach (DataRow dr in dsfront.Tables[0].Rows)
                {
                    TaskDTO task = new TaskDTO()
                    {
                        Content = content,
                        PrintType = 1,
                        Ip = dr[0].ToString()
                    };
                    PrintDriveService.Instance.PrintByDriver(task);//执行前台小票打印
                }
            }

            // Because of limit 1, at most one back ticket is printed, however many printers are
            // configured.
            DataSet ds = MySqlHelper.ExecuteDataSet("SELECT name,paper_width,paper_height,type FROM `c_printer` limit 1");
            if (ds.Tables.Count > 0)
            {
                string content = order.BuildBackDeskPrintContent();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Width and height come from paper_width and paper_height, and Convert.ToInt32
                    // throws if either holds non-numeric text or a database null.
                    TaskDTO task = new TaskDTO()
                    {
                        Content = content,
                        PrintType = 3,
                        Ip = dr[0].ToString(),
                        Width = Convert.ToInt32(dr[1]),
                        Height = Convert.ToInt32(dr[2])
                    };
                    PrintDriveService.Instance.PrintByDriver(task);//执行后台小票打印
                }
            }
        }
    }
}
