/*
 * Takes order JSON from page script, deserializes it into a list of orders and prints the first
 * one. Each row of the reception print setting table gets a front-desk ticket, and the first row
 * of the printer table gets a back-desk ticket sized from its paper columns. Every ticket is sent
 * through PrintDriveService.
 */
using System; 
using System.Collections.Generic; 
using WpfClient.Modules.Meituan.Business;
using WpfClient.Modules.Meituan.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using MiviDor.Printer;
using LorveZo.DataTransportObject.Hall;
using System.Data; 

namespace WpfClient.Modules.Meituan.NativeCode
{
    public class MeituanPrinter
    {
        /// <summary>
        /// 使用JSON传递生成订单，用于打印
        /// </summary>
        /// <param name="json"></param>
        public void PrintJsonOrders(string json)
        {
            // The raw JSON is logged before the empty check, so even empty input leaves a log
            // entry.
            SysLogsManager.Instance.AddLogs(string.Format("收到美团订单数据{0}:", json));
            if (!string.IsNullOrEmpty(json))
            {
                var orders = MeituanBusiness.DeserializeAndExtract<List<MeituanOrder>>(json);
                // Only orders[0] is printed; any further orders in the same JSON are ignored.
                if (orders.Count > 0)
                {
                    var order = orders[0];
                    PrintOrder(order);
                }
            }
        }

        /// <summary>
        /// 打印订单
        /// </summary>
        /// <param name="order"></param>
        private void PrintOrder(MeituanOrder order)
        {
            if (order == null) return;
            //处理美团前台小票打印，请在后台管理系统里设置前台小票打印类型
            DataSet dsfront = MySqlHelper.ExecuteDataSet("SELECT name FROM `c_reception_print_setting`");

            if (dsfront.Tables.Count > 0)
            {
                // The ticket text is built once and sent to every front-desk row, with the name
                // column dr[0] passed as Ip.
                string content = MeituanBusiness.BuildFrontDeskPrintContent(order);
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

            // With limit 1, each order gets at most one back-desk ticket.
            DataSet ds = MySqlHelper.ExecuteDataSet("SELECT name,paper_width,paper_height,type FROM `c_printer` limit 1");

            if (ds.Tables.Count > 0)
            {
                string content = MeituanBusiness.BuildBackDeskPrintContent(order);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Width and Height come from paper_width and paper_height through
                    // Convert.ToInt32, so a null or non-numeric value throws.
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
