/*
 * Data contracts for the JSON that the network printer query returns, plus a bindable printer row.
 * NetPrinterModel holds a result flag, a message and PrinterData, whose list pairs each CPrinter
 * record with its CPrinterSetting. PrintedItemService.GetNetPrinter maps each CPrinter into a
 * PrinterModel. The PrinterModel setters raise PropertyChanged only when the value actually
 * changes, so the repeated status refreshes that rewrite Active notify bound views only when
 * something differs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WpfClient.Modules.PrintMgtModule.Model
{
    /// 打印机数据
    [DataContract]
    public class CPrinter
    {
        /// 标识
        [DataMember(Name="id")]
        public int Id { get; set; }
        /// IP地址
        [DataMember(Name = "ip")]
        public string Ip { get; set; }
        /// 备注
        [DataMember(Name = "mark")]
        public string Mark { get; set; }
        /// 活动
        [DataMember(Name = "active")]
        public string Active { get; set; }
        /// 品牌
        [DataMember(Name = "brand")]
        public string Brand { get; set; }
        /// 名称
        [DataMember(Name="name")]
        public string Name { get; set; }
        /// 类型
        [DataMember(Name="type")]
        public string Type { get; set; }
    }

    /// 打印机设置
    [DataContract]
    public class CPrinterSetting
    {
        /// 切纸类型
        [DataMember(Name = "print_cut_type")]
        public string PrintCutType { get; set; }

        /// 是否启用
        [DataMember(Name = "print_active")]
        public bool PrintActive { get; set; }
    }

    /// 打印机列表
    [DataContract]
    public class PrinterList
    {
        /// 打印机数据
        [DataMember(Name="CPrinter")]
        public CPrinter CPrinter { get; set; }

        /// 打印机设置
        [DataMember(Name = "CPrinterSetting")]
        public CPrinterSetting CPrinterSetting { get; set; }
    }

    /// 打印机数据
    [DataContract]
    public class PrinterData
    {
        /// 打印机列表
        [DataMember(Name="list")]
        public IList<PrinterList> List { get; set; }
    }

    /// 查询网络打印机返回数据模型
    [DataContract]
    public class NetPrinterModel
    {
        /// 结果
        [DataMember(Name="result")]
        public bool Result { get; set; }

        /// 打印机数据
        [DataMember(Name="data")]
        public PrinterData Data { get; set; }

        /// 消息
        [DataMember(Name="msg")]
        public string Msg { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    /// 打印机列表
     public class PrinterModel : Microsoft.Practices.Prism.ViewModel.NotificationObject
     {
        /// 名称
        private string name;
        /// 备注
        private string mark;
        /// 可用性
        private string active;
        /// 品牌
        private string brand;
        /// <summary>
        /// Display name. GetNetPrinter fills it with the printer IP when the server name is empty.
        /// The status checks pass it as the local printer name or, for network printers, as the
        /// address.
        /// </summary>
        public string Name
         {
             get { return name; }
             set
             {
                 // Setting an equal string returns early and raises no PropertyChanged; the other
                 // setters follow the same pattern.
                 if (name == value) return;
                 name = value;
                 RaisePropertyChanged(()=>Name);
             }
         }

        /// 备注
         public string Mark
         {
             get { return mark; }
             set
             {
                 if (mark == value) return;
                 mark = value;
                 RaisePropertyChanged(()=>Mark);
             }
         }

         /// <summary>
         /// Holds the status string from the checks. PublishPrinterStatus overwrites it on every
         /// refresh, then compares it with "异常", "未知" and "缺纸" to derive the overall status.
         /// </summary>
         public string Active
         {
             get { return active; }
             set
             {
                 if (active == value) return;
                 active = value;
                 RaisePropertyChanged(()=>Active);
             }
         }


         public string Brand
         {
             get { return brand; }
             set
             {
                 if (brand == value) return;
                 brand = value;
                 RaisePropertyChanged(()=>Brand);
             }
         }

        /// 类型
         private string _Type;
         /// <summary>
         /// PublishPrinterStatus compares this with "网络打印" to choose between the address-based
         /// status service and the WMI lookup.
         /// </summary>
         public string Type { get { return _Type; } set
             {
                 if(_Type==value)return;
                 _Type=value;
                 RaisePropertyChanged(()=>Type);
             } }
     }
}
