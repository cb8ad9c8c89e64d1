/*
 * Reads printer rows from the local MySQL table and turns each one into a bindable PrinterModel.
 * GetPrinterList runs one parameterised query and converts every row it returns. Only Active
 * raises change notifications, so after the list is built only changes to Active reach a bound
 * view.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.Prism.ViewModel;
using MySql.Data.MySqlClient;

namespace WpfClient.Modules.SettingsModule.Model
{
    /// <summary>
    /// 打印机列表项
    /// </summary>
    public class PrinterModel : NotificationObject
    {
        private string _active;

        /// <summary>
        /// 编号
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 打印机地址：网络打印机为IP，驱动打印机为驱动名称
        /// </summary>
        public string PrinterName { get; set; }
        /// <summary>
        /// 连接方式：网络、驱动
        /// </summary>
        public string PrintType { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        /// 状态：正常、异常、未知
        /// </summary>
        public string Active
        {
            get { return _active; }
            set
            {
                // Assigning the same status again raises no PropertyChanged.
                if (_active == value) return;
                _active = value;
                RaisePropertyChanged(() => Active);
            }
        }
    }

    /// <summary>
    /// 本地c_printer打印机查询
    /// </summary>
    public class PrinterService
    {
        /// <summary>
        /// 打印机列表
        /// </summary>
        /// <param name="type">1 后厨打印机，2 标签打印机</param>
        public List<PrinterModel> GetPrinterList(int type)
        {
            const string sql = "SELECT id,ip,type,name,brand,mark FROM c_printer WHERE is_print_label=@isLabel ORDER BY id;";
            // Any type other than 2 queries is_print_label = 0, so both 1 and unexpected values
            // return non-label printers; for example, type 2 gives @isLabel 1.
            DataSet ds = LorveZo.Tool.Common.MySqlHelper.ExecuteDataSet(sql, new MySqlParameter("@isLabel", type == 2 ? 1 : 0));
            var list = new List<PrinterModel>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Only the exact text network counts as a network printer; any other type value,
                // including empty, is treated as a driver printer.
                bool isNetwork = row["type"].ToString() == "network";
                // A non-numeric id makes int.Parse throw, which aborts the whole list. Every row
                // starts with the unknown status.
                list.Add(new PrinterModel
                {
                    ID = int.Parse(row["id"].ToString()),
                    Name = row["name"].ToString(),
                    PrinterName = isNetwork ? row["ip"].ToString() : row["name"].ToString(),
                    PrintType = isNetwork ? "网络" : "驱动",
                    Brand = row["brand"].ToString(),
                    Mark = row["mark"].ToString(),
                    Active = "未知"
                });
            }
            // With no matching rows the list is empty, never null.
            return list;
        }
    }
}
