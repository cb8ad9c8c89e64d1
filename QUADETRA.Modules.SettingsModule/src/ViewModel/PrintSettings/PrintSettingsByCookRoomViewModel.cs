/*
 * Drives the form for adding or editing one kitchen or label printer. It loads option lists and
 * the dish tree from the server and, when editing, loads a saved printer by id and ticks its saved
 * choices; on save it checks the form, turns it into a request and posts it to an add or edit
 * endpoint. InitAddPrinter and InitModifyPrinter are the entry points, and each resets the form
 * through InitData before LoadCookRoomInitDatas fills the lists, because the selection helpers can
 * only tick items already present. The b_IsModify flag and int_PrintID, set while loading, decide
 * whether DoSaveCommand calls the add or the edit endpoint. A printer is either driver-based,
 * picked by index from the locally installed printers, or network-based, reached by IP, and the
 * save and test paths read the ShowTab flags to tell which.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Settings.PrintSettings;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.SettingsModule.Model;
using MiviDor.Printer;
using MiviDor.PrintHelper;
using Microsoft.Expression.Interactivity.Core;
using System.Drawing.Printing;
using System.Reactive.Linq;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.SettingsModule.ViewModel.PrintSettings
{
    /// <summary>
    /// 打印机设置功能：后厨打印相关
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintSettingsByCookRoomViewModel : ScViewModelBase
    {
        /// <summary>
        /// Seeded once from SystemValue.IsSnackUser when the instance is built; the other methods
        /// of this class read SystemValue.IsSnackUser directly rather than this field.
        /// </summary>
        private bool _IsSnackView = SystemValue.IsSnackUser;
        #region property

        /// <summary>
        /// 个餐模式
        /// </summary>
        public bool IsSnackView
        {
            get
            {
                return _IsSnackView;
            }
            set
            {
                _IsSnackView = value;
                RaisePropertyChangedEvent("IsSnackView");
            }
        }

        private bool _IsTagPrinter;
        /// <summary>
        /// 新增或编辑：true 标签打印机
        /// </summary>
        public bool IsTagPrinter
        {
            get { return _IsTagPrinter; }
            // Turning tag mode on forces the driver tab, and AssembleValue reads ShowTabDriver to
            // choose driver printing; turning it off leaves both tab flags as they were.
            set
            {
                _IsTagPrinter = value;
                RaisePropertyChangedEvent("IsTagPrinter");
                if (_IsTagPrinter)
                {
                    ShowTabDriver = true;
                    ShowTabIp = false;
                }
            }
        }

        private bool _IsLoading;
        public bool IsLoading
        {
            get { return _IsLoading; }
            // Set true just before a test print starts and set back to false from the Rx callbacks
            // in TestPrint, which run on the background thread that Observable.Start uses.
            set
            {
                _IsLoading = value;
                RaisePropertyChangedEvent("IsLoading");
            }
        }

        private IEventAggregator eventAggregator;
        /// <summary>
        /// 吐品类打印开关
        /// </summary>
        private bool good_type;
        /// <summary>
        /// 出菜品打印开关
        /// </summary>
        private bool goods;
        /// <summary>
        /// 打印机开关
        /// </summary>
        private bool print;
        /// <summary>
        /// 打印机关闭
        /// </summary>
        private bool noprint;

        /// <summary>
        /// 吐品类打印开关
        /// </summary>
        public bool Good_type
        {
            get
            {
                return this.good_type;
            }
            // Good_type and Goods are set as opposites by InitData and the load path, but
            // AssembleValue and GetTestPage branch on Good_type alone, so Goods is not read by the
            // save path.
            set
            {
                this.good_type = value;
                this.RaisePropertyChangedEvent("Good_type");
            }
        }
        /// <summary>
        /// 出菜品打印开关
        /// </summary>
        public bool Goods
        {
            get
            {
                return this.goods;
            }
            set
            {
                this.goods = value;
                this.RaisePropertyChangedEvent("Goods");
            }
        }

        /// <summary>
        /// 打印机开关
        /// </summary>
        public bool Print
        {
            get
            {
                return this.print;
            }
            // Print and NoPrint are kept opposite by the constructor and the load path;
            // AssembleValue writes IsPrintCode from Print only, as "1" or "0".
            set
            {
                this.print = value;
                this.RaisePropertyChangedEvent("Print");
            }
        }
        /// <summary>
        /// 打印机关闭
        /// </summary>
        public bool NoPrint
        {
            get
            {
                return this.noprint;
            }
            set
            {
                this.noprint = value;
                this.RaisePropertyChangedEvent("NoPrint");
            }
        }

        private int int_PageIndex;
        public int PageIndex
        {
            get
            {
                return this.int_PageIndex;
            }
            set
            {
                this.int_PageIndex = value;
                this.RaisePropertyChangedEvent("PageIndex");
            }
        }
        /// <summary>
        /// Id of the printer being edited; set by LoadCookRoomInitDatasByPrintID and sent back by
        /// ModifyPrintForServer as the record's ID.
        /// </summary>
        private int int_PrintID;

        //菜品
        public PrintSettingsTreeViewNodeDTOViewModel PrintSettingsTreeViewNodeDTOViewModel { get; set; }

        /// <summary>
        /// 显示DTO
        /// </summary>
        public RespondPrintSettingsDTOViewModel RespondPrintSettingsDTOViewModel { get; set; }

        /// <summary>
        /// The chosen label template. AssembleValue refuses to save a tag printer while this is
        /// null, and the load path sets it to the template whose width and height strings both
        /// match the saved ones, or to null if none does.
        /// </summary>
        private TagPrinterTemModel _TagPrinterTem;
        /// <summary>
        /// 标签打印纸模板
        /// </summary>
        public TagPrinterTemModel TagPrinterTem
        {
            get { return _TagPrinterTem; }
            set
            {
                _TagPrinterTem = value;
                RaisePropertyChangedEvent("TagPrinterTem");
            }
        }
        /// <summary>
        /// 标签打印纸模板列表
        /// </summary>
        public List<TagPrinterTemModel> TagPrinterTemList
        {
            // Filled with a fixed set of sizes in the constructor; matching against it compares
            // strings exactly, so "40" and "40.0" count as different widths.
            get;
            set;
        }

        /// <summary>
        /// 返回命令
        /// </summary>
        public System.Windows.Input.ICommand ReturnCommand { get; set; }
        /// <summary>
        /// 选择打印区域命令
        /// </summary>
        public System.Windows.Input.ICommand SelectPrintAreaCommand { get; set; }
        /// <summary>
        /// 选择打印分类命令
        /// </summary>
        public System.Windows.Input.ICommand SelectCataCommand { get; set; }
        /// <summary>
        /// 后厨IP
        /// </summary>
        public System.Windows.Input.ICommand ShowCookRoomSettingsListCommand { get; set; }
        /// <summary>
        /// 驱动打印
        /// </summary>
        public System.Windows.Input.ICommand ShowTheStageSettingsCommand { get; set; }
        /// <summary>
        /// 保存
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand { get; set; }
        /// <summary>
        /// 测试打印命令
        /// </summary>
        public System.Windows.Input.ICommand TestPrintCommand { get; set; }
        /// <summary>
        /// 菜品分类选择事件
        /// </summary>
        public System.Windows.Input.ICommand GoodsCategorySelecteChangedCommand { get; set; }


        /// <summary>
        /// 初始化修改数据
        /// </summary>
        public void InitData()
        {
            // Resets the form to an empty new-printer state: code printing off, category mode, one
            // copy, driver mode, 80 mm paper and no range chosen. Cata is emptied outright rather
            // than unticked, so any categories shown afterwards come from the data
            // LoadCookRoomInitDatas maps in.
            Print = false;
            NoPrint = true;
            Good_type = true;
            Goods = false;

            RespondPrintSettingsDTOViewModel.UiIP = "";
            RespondPrintSettingsDTOViewModel.Times = 1;
            RespondPrintSettingsDTOViewModel.Name = "";
            RespondPrintSettingsDTOViewModel.UiMark = "";
            ShowControlIp = Visibility.Collapsed;
            ShowControlDriver = Visibility.Visible;
            ShowTabDriver = true;
            ShowTabIp = false;
            // Marks the form as a new printer, so DoSaveCommand uses the add endpoint unless a
            // later load by id sets this back to true.
            this.b_IsModify = false;
            //打印纸宽
            PrintPaperWidth80 = true;
            PrintPaperWidth58 = false;
            PrintPaperWidthAuto = false;
            // Print areas are hidden for snack users; AssembleValue demands an area only when
            // IsHallUser is set.
            IsShowPrintArea = SystemValue.IsSnackUser ? Visibility.Collapsed : Visibility.Visible;
            //贩卖机上菜打印 false
            RespondPrintSettingsDTOViewModel.SelectSnack = false;
            //堂食 false
            RespondPrintSettingsDTOViewModel.SelectSeatOrder = false;
            //外卖 false
            RespondPrintSettingsDTOViewModel.SelectTakeAway = false;
            //打印机品牌 索引 -1 
            PrinterSelectedIndex = -1;
            // -1 means no printer and no brand chosen. AssembleValue refuses to save a driver
            // printer with a -1 printer index and sends an empty Brand for a -1 brand index.
            BrandSelectedIndex = -1;

            //打印区域 false
            Goods = false;
            RespondPrintSettingsDTOViewModel.PrintArea.ToList().ForEach((X) =>
            {
                // Only the IsSelect flags are cleared here; the list of areas itself is kept.
                X.IsSelect = false;
            });

            //菜品分类 false
            RespondPrintSettingsDTOViewModel.Cata.Clear();

            //菜品 false
            if (PrintSettingsTreeViewNodeDTOViewModel.DataSource != null)
            PrintSettingsTreeViewNodeDTOViewModel.DataSource.ToList().ForEach((X) =>
            {
                // The tree is null until CreateTree first runs, hence the check; only category
                // nodes are unticked here, not the dishes under them.
                X.IsSelect = false;
            });

        }
        /// <summary>
        /// 获取打印范围
        /// </summary>
        /// <param name="uiValue">打印机配置模型</param>
        /// <returns></returns>
        private string GetPrintRange(RespondPrintSettingsDTOViewModel uiValue)
        {
            // Builds the list of order sources the printer serves. For a snack user the seat-order
            // tick is stored as c_snack, the same code the snack tick adds, so with both ticked
            // the list holds c_snack twice; other users get c_seat_order. Example: a hall user
            // with seat order and takeaway ticked yields c_seat_order, c_takeaway in that order.
            var printRangeList = new List<string>();
            if (uiValue.SelectSeatOrder)
            {
                if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
                {
                    printRangeList.Add("c_snack");
                }
                else
                {
                    printRangeList.Add("c_seat_order");
                }
            }
            if (uiValue.SelectSnack)
            {
                printRangeList.Add("c_snack");
            }
            if (uiValue.SelectTakeAway)
            {
                printRangeList.Add("c_takeaway");
            }

            //转换JObject
            return JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(printRangeList);
        }

        /// <summary>
        /// 显示打印区域
        /// </summary>
        /// <param name="uiValue">打印机配置模型</param>
        /// <returns></returns>
        private string GetPrintArea(RespondPrintSettingsDTOViewModel uiValue)
        {
            // Collects the integer ids of the ticked areas in list order; with none ticked the
            // list is empty, and AssembleValue rejects that for hall users.
            var printArea = new List<int>();
            foreach (var item in uiValue.PrintArea)
            {
                if (item.IsSelect) printArea.Add(item.Id);
            }

            //转换JObject
            return JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(printArea);
        }



        /// <summary>
        /// 组合数据为Value
        /// </summary>
        private RequestAddNewCookroomPrintDTO AssembleValue()
        {
            //驱动打印机
            if (this.ShowTabDriver == true)
            {
                //本机打印机数量
                int printId = LocalPrintElementDTOViewModel.LocalPrint.Count;

                //打印机索引大于-1且小于打印机数量
                if (PrinterSelectedIndex > -1 && printId > PrinterSelectedIndex)
                {
                    // Turns the form into an add request, or shows a message and returns null at
                    // the first missing or invalid choice, checking in this order: printer or IP,
                    // label template, cut type, range and area for hall users, then categories or
                    // dishes. The bounds check means a stale index, such as 3 when only 2 printers
                    // are listed, is reported as no printer chosen.
                    RespondPrintSettingsDTOViewModel.Name = LocalPrintElementDTOViewModel.LocalPrint[this.PrinterSelectedIndex];
                }
                else
                {
                    // Name is cleared before returning so the form no longer holds the name of a
                    // printer that is not selected.
                    RespondPrintSettingsDTOViewModel.Name = string.Empty;

                    HttpBaseHelper.Instance.ShowMessage("请选择打印机", "消息提示");
                    return null;
                }
            }
            else
            {
                // An empty IP gets its own message before the format check in ValidationHelper
                // runs.
                if (string.IsNullOrEmpty(RespondPrintSettingsDTOViewModel.UiIP))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入打印机IP", "消息提示");
                    return null;
                }

                if (!ValidationHelper.IsIPAddress(RespondPrintSettingsDTOViewModel.UiIP))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入正确的IP地址", "消息提示");
                    return null;
                }
            }
            // Fields are filled on a fresh request each time, so nothing carries over from an
            // earlier save attempt.
            var temp = new RequestAddNewCookroomPrintDTO();
            //标签打印纸宽高
            if (IsTagPrinter)
            {
                if (TagPrinterTem == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择打印纸模板", "消息提示");
                    return null;
                }
                // Label printers send the template's width and height; ordinary printers send only
                // a width and leave Height unset on the request.
                temp.Width = TagPrinterTem.Width.ToString();
                temp.Height = TagPrinterTem.Height.ToString();
            }
            else
            {
                // PrintPaperWidthAuto is not read here, so a non-label printer with the auto flag
                // set is saved as 80 mm.
                if (PrintPaperWidth58)
                {
                    temp.Width = "58";
                }
                else
                {
                    temp.Width = "80";
                }
            }
            //是否标签打印
            temp.IsPrintLabel = IsTagPrinter ? 1 : 0;
            temp.Mark = RespondPrintSettingsDTOViewModel.UiMark;

            //选择的切纸类型
            temp.PrintCutType = SelectCutType >= 0 ? RespondPrintSettingsDTOViewModel.PrintCutType[SelectCutType].Key : null;
            // A negative SelectCutType, as both entry points set before loading, gives a null key
            // here and blocks the save; so does a cut type whose Key is null.
            if (temp.PrintCutType == null)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择打印切纸", "消息提示");
                return null;
            }

            //打印范围                                
            temp.PrintRange = GetPrintRange(RespondPrintSettingsDTOViewModel);
            // The range and area checks apply only to hall users and test the serialised string
            // rather than the list: anything shorter than three characters, such as an empty JSON
            // array, counts as nothing selected.
            if (LorveZo.Tool.Config.SystemValue.IsHallUser && temp.PrintRange.Length < 3)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择打印范围", "消息提示");
                return null;
            }

            //打印区域
            temp.PrintArea = GetPrintArea(RespondPrintSettingsDTOViewModel);
            if (LorveZo.Tool.Config.SystemValue.IsHallUser && temp.PrintArea.Length < 3)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择打印区域", "消息提示");
                return null;
            }

            //打印份数
            temp.Times = RespondPrintSettingsDTOViewModel.Times;

            //打印机品牌
            temp.Brand = (BrandSelectedIndex > -1 && RespondPrintSettingsDTOViewModel.PrinterBrands.Count > 0) ? RespondPrintSettingsDTOViewModel.PrinterBrands[this.BrandSelectedIndex].Alias : string.Empty;

            //打印菜品code
            temp.IsPrintCode = this.Print ? "1" : "0";
            // Category mode sends the ticked category ids in Cate and an empty Goods list; dish
            // mode sends the reverse, so the request carries both fields in either mode.
            if (Good_type)
            {
                //选择打印的分类
                temp.PrintGoodsType = "cate";
                //所有选择的分类
                var cateIdList = RespondPrintSettingsDTOViewModel.Cata.Where(item => item.IsSelect).Select(item => item.Id).ToList();
                //至少选择一个分类
                if (!cateIdList.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请至少选择一个菜品分类", "消息提示");
                    return null;
                }

                //打印分类的id
                temp.Cate = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(cateIdList);
                //打印菜品的id
                temp.Goods = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(new List<string>());
            }
            else
            {
                //选择打印的菜品                
                temp.PrintGoodsType = "goods";
                //所有选择的菜品
                var goodsIdList = new List<string>();
                // Dish ids are gathered category by category. Example: category A fully ticked
                // with dishes 1 and 2, and category B unticked with only dish 5 ticked, gives 1,
                // 2, 5.
                foreach (var item in this.PrintSettingsTreeViewNodeDTOViewModel.DataSource)
                {
                    // A fully ticked category contributes every dish in it; otherwise only the
                    // ticked dishes. A category with no dishes has a null DataSource and is
                    // skipped.
                    if (item.DataSource == null)
                        continue;
                    if (item.IsSelect)
                    {
                        goodsIdList.AddRange(item.DataSource.Select(g => g.GoodsID));
                    }
                    else
                    {
                        goodsIdList.AddRange(item.DataSource.Where(s => s.IsSelect == true).Select(s => s.GoodsID));
                    }
                }

                //至少选择一个菜品
                if (!goodsIdList.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请至少选择一个菜品", "消息提示");
                    return null;
                }
                //打印菜品的id
                temp.Goods = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(goodsIdList);
                //打印分类的id
                temp.Cate = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJobject(new List<int>());
            }

            // Only the fields of the chosen mode are filled: a driver printer gets an empty IP and
            // a network printer an empty Name, and Type tells the server which applies.
            if (ShowTabDriver)
            {
                //驱动打印
                temp.Name = RespondPrintSettingsDTOViewModel.Name;
                temp.IP = "";
                temp.Type = "drive";
            }
            else
            {
                //网络打印
                temp.IP = RespondPrintSettingsDTOViewModel.UiIP;
                temp.Type = "network";
                temp.Name = "";
            }
            // Returned only when every check above passed; DoSaveCommand hands it to the add or
            // edit call unchanged.
            return temp;
        }

        /// <summary>
        /// 保存命令
        /// </summary>
        private void DoSaveCommand()
        {
            // The assembly and the add or edit call are queued on Dispatcher rather than run
            // inside the command handler. A null from AssembleValue means a message has already
            // been shown, so nothing is sent.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var temp = AssembleValue();
                if (temp == null)
                    return;

                // b_IsModify is set by LoadCookRoomInitDatasByPrintID and cleared by InitData, so
                // the edit endpoint is used only after a printer was loaded by id.
                if (b_IsModify == true)
                {
                    ModifyPrintForServer(temp);
                }
                else
                {
                    SavePrintForServer(temp);
                }
            }));

        }
        /// <summary>
        /// 显示菜品打印区域
        /// </summary>
        /// <param name="name"></param>
        private void DoSelectPrintAreaCommand(object name)
        {

        }
        /// <summary>
        /// 显示菜品分类打印区域
        /// </summary>
        /// <param name="name"></param>
        private void DoSelectCataCommand(object name)
        {

        }


        private void AddInit(WpfClientMessageEventArg obj)
        {
            // The event argument is ignored; InitAddPrinter calls this with null just to reset the
            // form.
            InitData();
        }


        /// <summary>
        /// 保存打印机数据
        /// </summary>
        private void SavePrintForServer(RequestAddNewCookroomPrintDTO value)
        {
            //转换为JSON返回字符串
            var jsonInfo = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(value);

            // Snack users post new printers to their own endpoint; everyone else uses the screen
            // printer add endpoint.
            string url = UrlPathInfo.Instance.ScreenPrinterAddPrinter;
            //快餐用户，新增保存取UrlPathInfo.KcAddPrinterForSnack
            if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
            {
                url = UrlPathInfo.Instance.KcAddPrinterForSnack;
            }
            //请求获取的打印机Json
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, jsonInfo, 0);


            String message;
            //解析成功。
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(result, out message))
            {
                HttpBaseHelper.Instance.ShowMessage("保存打印机成功", "消息提示");
                ReturnToSettingsList();
            }
            else
            {
                message = string.Format("保存打印机失败：{0}", message);
                HttpBaseHelper.Instance.ShowMessage(message, "错误提示");
            }
        }

        /// <summary>
        /// 修改打印机数据
        /// </summary>
        private void ModifyPrintForServer(RequestAddNewCookroomPrintDTO value)
        {
            //组合数据为Dto
            var dtoValue = new RequestModifyCookroomPrintDTO();
            // The edit request wraps the same add request together with the id loaded earlier; if
            // no printer was loaded, int_PrintID is still the default 0.
            dtoValue.ID = int_PrintID.ToString();
            dtoValue.ModifyValue = value;

            //序列化修改对象
            var jsonInfo = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToStringForObject(dtoValue);

            // As with adding, snack users use a separate edit endpoint.
            string url = UrlPathInfo.Instance.ScreenPrinterEditPrinter;
            //快餐用户，修改保存取UrlPathInfo.KcEditPrinterForSnack
            if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
            {
                url = UrlPathInfo.Instance.KcEditPrinterForSnack;
            }
            //请求获取的打印机Json
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, jsonInfo, 0);


            String message;
            //解析成功。
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(result, out message))
            {
                HttpBaseHelper.Instance.ShowMessage("修改打印机成功", "消息提示");
                // Success leaves the form the same way as a successful add, through
                // ReturnToSettingsList.
                ReturnToSettingsList();
            }
            else
            {
                message = string.Format("修改打印机失败：{0}", message);
                HttpBaseHelper.Instance.ShowMessage(message, "错误提示");
            }
        }

        /// <summary>
        /// 加载打印机信息
        /// </summary>
        private void LoadCookRoomInitDatasByPrintID(int printerId)
        {
            try
            {
                // The edit id and mode are set before the request, so they hold even if the
                // request or parsing below fails; any exception is caught at the end of this
                // method.
                int_PrintID = printerId;
                b_IsModify = true;

                //请求获取的打印机Json
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterGetPrinter, "id=" + int_PrintID.ToString(), 0);

                //接受
                RespondPrintSettingsForModifyCookroomPrintDTO ModifyValue;
                // Nothing below runs unless the reply parses; otherwise the form keeps whatever
                // InitData and LoadCookRoomInitDatas left in it.
                if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(result, out ModifyValue))
                {
                    //切纸方式
                    var cut = RespondPrintSettingsDTOViewModel.PrintCutType.FirstOrDefault(it => it.Key == ModifyValue.Info.PrintCutType);
                    // The saved cut type is found by Key; a key not in the list gives -1, which
                    // AssembleValue treats as not chosen.
                    SelectCutType = cut != null ? RespondPrintSettingsDTOViewModel.PrintCutType.IndexOf(cut) : -1;

                    //IP
                    RespondPrintSettingsDTOViewModel.UiIP = ModifyValue.Info.Ip;
                    //标识
                    RespondPrintSettingsDTOViewModel.UiMark = ModifyValue.Info.Mark;
                    //打印机名称
                    RespondPrintSettingsDTOViewModel.Name = ModifyValue.Info.Name;
                    //份数
                    RespondPrintSettingsDTOViewModel.Times = ModifyValue.Info.Times;

                    //类型
                    if (ModifyValue.Info.Type == "drive")
                    {
                        // Any Type other than drive, including null, is shown as a network
                        // printer.
                        ShowTabDriver = true;
                        ShowTabIp = false;
                        ShowControlDriver = Visibility.Visible;
                        ShowControlIp = Visibility.Collapsed;
                    }
                    else
                    {
                        ShowTabDriver = false;
                        ShowTabIp = true;
                        ShowControlDriver = Visibility.Collapsed;
                        ShowControlIp = Visibility.Visible;
                    }

                    if (ModifyValue.Info.IsPrintLabel == 1)
                    {
                        //标签打印纸，如果没有宽高，默认40x30
                        if (string.IsNullOrEmpty(ModifyValue.Info.Width) || ModifyValue.Info.Width == "0")
                        {
                            // Label printers with a missing or zero size fall back to 40 x 30,
                            // which is the first entry of TagPrinterTemList, so the template
                            // lookup below then finds a match.
                            ModifyValue.Info.Width = "40";
                        }
                        if (string.IsNullOrEmpty(ModifyValue.Info.Height) || ModifyValue.Info.Height == "0")
                        {
                            ModifyValue.Info.Height = "30";
                        }
                        //标签打印纸宽
                        PrintPaperWidth80 = false;
                        PrintPaperWidth58 = false;
                        PrintPaperWidthAuto = true;
                        RespondPrintSettingsDTOViewModel.Width = ModifyValue.Info.Width;
                        RespondPrintSettingsDTOViewModel.Height = ModifyValue.Info.Height;
                        // Example: a saved 45 and 20 matches the second template; a saved 50 and
                        // 30 matches none, leaving TagPrinterTem null and the save blocked until
                        // one is picked.
                        TagPrinterTem = TagPrinterTemList.FirstOrDefault(p => p.Width == ModifyValue.Info.Width && p.Height == ModifyValue.Info.Height);
                        ShowAuto = Visibility.Visible;
                    }
                    else
                    {
                        //80mm 或 58mm 打印纸

                        if (ModifyValue.Info.Width == "58" && ModifyValue.Info.Height == "0")
                        {
                            // Only width 58 with height exactly "0" restores the 58 mm choice;
                            // width 58 with an empty height, or any other size, is shown as 80 mm.
                            PrintPaperWidth58 = true;
                            PrintPaperWidth80 = false;
                            PrintPaperWidthAuto = false;
                            ShowAuto = Visibility.Collapsed;
                        }
                        else
                        {
                            PrintPaperWidth80 = true;
                            PrintPaperWidth58 = false;
                            PrintPaperWidthAuto = false;
                            ShowAuto = Visibility.Collapsed;
                        }
                    }

                    //打印范围
                    var seatOrder = "c_seat_order";
                    // For snack users the seat-order tick mirrors c_snack, matching how
                    // GetPrintRange saves it, and SelectSnack keeps the false that InitData set;
                    // other users get separate ticks for c_seat_order and c_snack.
                    if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
                    {
                        seatOrder = "c_snack";
                    }
                    else
                    {
                        RespondPrintSettingsDTOViewModel.SelectSnack = ModifyValue.Info.PrintRange.Contains("c_snack");
                    }
                    RespondPrintSettingsDTOViewModel.SelectSeatOrder = ModifyValue.Info.PrintRange.Contains(seatOrder);
                    RespondPrintSettingsDTOViewModel.SelectTakeAway = ModifyValue.Info.PrintRange.Contains("c_takeaway");

                    //打印区域
                    RespondPrintSettingsDTOViewModel.PrintArea.ToList().ForEach((X) =>
                    {
                        // All area, category and dish ticks are cleared before the saved ids are
                        // applied, so the select helpers called below only ever add ticks.
                        X.IsSelect = false;
                    });
                    //菜品分类
                    RespondPrintSettingsDTOViewModel.Cata.ToList().ForEach((X) =>
                    {
                        X.IsSelect = false;
                    });
                    //菜品
                    PrintSettingsTreeViewNodeDTOViewModel.DataSource.ToList().ForEach((X) =>
                    {
                        // Unlike InitData, this also unticks every dish under each category.
                        X.IsSelect = false;
                        if (X.DataSource != null)
                        {
                            foreach (var p in X.DataSource)
                            {
                                p.IsSelect = false;
                            }
                        }
                    });
                    //是否打印编号
                    if (ModifyValue.Info.IsPrintCode == "0")
                    {
                        // Any IsPrintCode other than "0", including null, turns code printing on.
                        NoPrint = true;
                    }
                    else
                    {
                        NoPrint = false;
                    }
                    Print = !NoPrint;

                    //打印分类还是打印菜品
                    if (ModifyValue.Info.PrintGoodsType.ToLower().Equals("cate"))
                    {
                        // PrintGoodsType is compared in lower case; any value other than cate
                        // selects dish mode.
                        Goods = false;
                        Good_type = true;
                        SelectCate(ModifyValue.Info.Cate);
                    }
                    else
                    {
                        Good_type = false;
                        Goods = true;
                        SelectGoods(ModifyValue.Info.Goods);
                    }

                    //选择菜品打印区域
                    SelectArea(ModifyValue.Info.PrintArea);

                    //品牌
                    SelectBrand(ModifyValue.Info.PrinterBrands, ModifyValue.Info.Brand);

                    //打印机 索引 
                    for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
                    {
                        // Printers are matched by name against the installed list with no break,
                        // so a repeated name ends on its last index, and with no match the index
                        // keeps the -1 from InitData. The index is later read against LocalPrint,
                        // which the constructor filled from the same enumeration.
                        if (System.Drawing.Printing.PrinterSettings.InstalledPrinters[i] == ModifyValue.Info.Name)
                        {
                            PrinterSelectedIndex = i;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The log entry gets message, source and stack trace; the user only sees a generic
                // failure message.
                SysLogsManager.Instance.AddLogs(string.Format("LoadCookRoomInitDatasByPrintID:Message:{0},Source:{1},StackTrace:{2}", e.Message, e.Source, e.StackTrace));
                HttpBaseHelper.Instance.ShowMessage("操作失败，请查看日志。", "错误提示");
            }
        }

        /// <summary>
        /// 选择打印机品牌
        /// </summary>
        /// <param name="result"></param>
        /// <param name="brand"></param>
        private void SelectBrand(IList<PrinterBrand> result, string brand)
        {
            // A null brand list leaves the current list and selection alone. Otherwise the list is
            // replaced by a copy of the given brands, and the first whose Alias equals the saved
            // brand, compared with case-sensitive Equals, becomes selected; with no match the
            // index stays as it was.
            if (result == null)
                return;

            RespondPrintSettingsDTOViewModel.PrinterBrands = new List<PrinterBrand>(result);

            for (int i = 0; i < RespondPrintSettingsDTOViewModel.PrinterBrands.Count; i++)
            {
                if (!RespondPrintSettingsDTOViewModel.PrinterBrands[i].Alias.Equals(brand))
                    continue;

                BrandSelectedIndex = i;
                break;
            }
        }

        /// <summary>
        /// 选择打印区域
        /// </summary>
        /// <param name="value"></param>
        private void SelectArea(IEnumerable<string> value)
        {
            // Area ids arrive as strings; entries that do not parse as integers, and ids with no
            // matching area, are skipped. Example: for "3", "x" and "99" with areas 1 to 5 loaded,
            // only area 3 is ticked.
            foreach (var item in value)
            {
                int areaID;
                if (int.TryParse(item, out areaID))
                {
                    var temp = RespondPrintSettingsDTOViewModel.PrintArea.FirstOrDefault(tmp => tmp.Id == areaID);
                    if (temp != null)
                    {
                        temp.IsSelect = true;
                    }
                }
            }
        }

        /// <summary>
        /// 选择打印类型
        /// </summary>
        /// <param name="dataSource"></param>
        private void SelectCate(IEnumerable<RespondPrintSettingsForModifyCookroomPrintCateDTO> dataSource)
        {
            foreach (var item in dataSource)
            {
                int areaID;
                // Follows the same rule as SelectArea, matched against Cata by CateId.
                if (!int.TryParse(item.CateId, out areaID))
                {
                    continue;
                }

                var temp = RespondPrintSettingsDTOViewModel.Cata.FirstOrDefault(tmp => tmp.Id == areaID);
                if (temp != null)
                {
                    temp.IsSelect = true;
                }
            }
        }

        /// <summary>
        /// 选择菜品
        /// </summary>
        /// <param name="value"></param>
        private void SelectGoods(IEnumerable<RespondPrintSettingsForModifyCookroomPrintGoodsDTO> value)
        {
            // Returns without changes when there are no saved dishes or no tree yet. For each
            // category it ticks the dishes whose GoodsID is in the saved set, then ticks the
            // category too once none of its dishes is unticked, the same rule the category-change
            // command applies; categories without dishes stay unticked.
            if (value == null)
                return;
            if (this.PrintSettingsTreeViewNodeDTOViewModel.DataSource == null)
                return;

            //获取所有选中菜品ID
            var selectGoodIds = value.Select(p => p.GoodsId);
            foreach (var nodeV in this.PrintSettingsTreeViewNodeDTOViewModel.DataSource)
            {
                //属性赋值(判断如果菜品在要打印的菜品ID列表中,则选中)
                if (nodeV.DataSource != null)
                {
                    // selectGoodIds is a deferred query, so each Contains walks the saved list
                    // again: for 200 dishes and 50 saved ids that is up to 10,000 comparisons.
                    nodeV.DataSource.Where(p => selectGoodIds.Contains(p.GoodsID)).ToList().ForEach(p => p.IsSelect = true);
                    if (!nodeV.DataSource.Any(p => p.IsSelect == false))
                    {
                        nodeV.IsSelect = true;
                    }
                }
            }
        }

        private void SelectGoods(RespondPrintSettingsForModifyCookroomPrintGoodsDTO value, IEnumerable<PrintSettingsTreeViewNodeDTOViewModel> datasource)
        {
            // Walks the nodes in order, descending into each node's children before moving on, and
            // at the first node of a level whose GoodsID matches the saved id it ticks that node
            // and stops scanning that level.
            foreach (var item in datasource)
            {
                if (item.GoodsID == value.GoodsId)
                {
                    item.IsSelect = true;
                    break;
                }

                if (item.DataSource != null)
                {
                    SelectGoods(value, item.DataSource);
                }
            }
        }

        //展示值对象
        private bool b_IsModify;

        /// <summary>
        /// 新增后厨打印机 IP->driver
        /// </summary>
        private void LoadCookRoomInitDatas()
        {
            //请求获取的打印机Json
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterInit, "", 0);

            //解析为Result 状态    
            RespondPrintSettingsDTO aPrintSettingsDTO;
            // Fetches the form's options from the server and, if the reply parses, maps them into
            // RespondPrintSettingsDTOViewModel and rebuilds the dish tree; if it does not parse,
            // the form keeps its previous lists.
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(result, out aPrintSettingsDTO))
            {
                //不显示rongta打印机品牌
                var temp = aPrintSettingsDTO.PrinterBrands.FirstOrDefault(it => it.Alias.ToUpper() == "RONGTA");
                // Only the first brand whose alias is RONGTA, in any letter case, is removed
                // before mapping.
                if (temp != null)
                {
                    aPrintSettingsDTO.PrinterBrands.Remove(temp);
                }
              
                DtoAndViewModelMapper.MapDTOToViewModel<RespondPrintSettingsDTOViewModel, RespondPrintSettingsDTO>(RespondPrintSettingsDTOViewModel,aPrintSettingsDTO);


                //选中第一个切纸类型
                if (RespondPrintSettingsDTOViewModel.PrintCutType.Count > 0)
                {
                    // The first cut type is preselected when any exist, replacing the -1 both
                    // entry points set; editing then overrides it with the saved one.
                    SelectCutType = 0;
                }
                else
                {
                    SelectCutType = -1;
                }


                if (RespondPrintSettingsDTOViewModel == null)
                    return;

                if (RespondPrintSettingsDTOViewModel.Times == 0)
                {
                    // A copy count of 0 from the server is shown as 1.
                    RespondPrintSettingsDTOViewModel.Times = 1;
                }

                CreateTree(RespondPrintSettingsDTOViewModel);
            }
        }

        /// <summary>
        /// 加载所有本机打印机
        /// </summary>
        private void LoadAllPrint()
        {
            try
            {
                // Replaces the local list with the installed printer names in their enumeration
                // order; PrinterSelectedIndex indexes into this list. An exception shows its
                // message in a box and keeps whatever names were added before it.
                LocalPrintElementDTOViewModel.LocalPrint = new List<string>();
                foreach (string sPrint in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    this.LocalPrintElementDTOViewModel.LocalPrint.Add(sPrint);
                }
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex.Message, "提示");
            }
        }

        /// <summary>
        /// 初始化菜品树结构
        /// </summary>
        /// <param name="value"></param>
        private void CreateTree(RespondPrintSettingsDTOViewModel value)
        {
            // Rebuilds the two-level dish tree from value.Goods: one node per category with its
            // Name and ID, and below it one node per dish carrying GoodsID and the category id as
            // ParentID. CreateTree sets ParentID only on dish nodes, which is how the
            // category-change command tells the two levels apart.
            PrintSettingsTreeViewNodeDTOViewModel.DataSource = new ObservableCollection<PrintSettingsTreeViewNodeDTOViewModel>();

            foreach (var node in value.Goods)
            {
                //定义父类
                PrintSettingsTreeViewNodeDTOViewModel temp = new PrintSettingsTreeViewNodeDTOViewModel();

                if (node.CGoodsCategory != null)
                {
                    temp.Name = node.CGoodsCategory.Name;
                    temp.ID = node.CGoodsCategory.Id;
                }

                // A category with no dishes keeps a null DataSource, which several readers below
                // check for.
                if (node.CGood != null && node.CGood.Count > 0)
                {
                    temp.DataSource = new ObservableCollection<PrintSettingsTreeViewNodeDTOViewModel>();
                    foreach (var item in node.CGood)
                    {
                        temp.DataSource.Add(new PrintSettingsTreeViewNodeDTOViewModel()
                        {
                            Name = item.Name,
                            GoodsID = item.Id,
                            ParentID = node.CGoodsCategory.Id,
                        });
                    }
                }
                this.PrintSettingsTreeViewNodeDTOViewModel.DataSource.Add(temp);
            }
        }

        /// <summary>
        /// Holds LocalPrint, the installed printer names; created in the constructor before
        /// LoadAllPrint fills it.
        /// </summary>
        public LocalPrintElementDTOViewModel LocalPrintElementDTOViewModel { get; set; }


        /// <summary>
        /// 测试打印
        /// </summary>
        private void TestPrint()
        {
            // Sends a test page to the printer the form currently describes, without saving:
            // network mode prints to the typed IP and driver mode to the chosen local printer.
            // Both run the print on a background thread through Observable.Start and reset
            // IsLoading when it ends.
            if (ShowTabIp)
            {
                //必须是ip
                if (!ValidationHelper.IsIPAddress(RespondPrintSettingsDTOViewModel.UiIP))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入正确的IP地址", "");
                    return;
                }
                IsLoading = true;
                Observable.Start(() =>
                {
                    //发送打印数据
                    string content = string.Format("后厨IP打印测试...{0}打印机：{1}{0}测试成功{0}{2}",
                        Environment.NewLine,
                        RespondPrintSettingsDTOViewModel.UiIP,
                        DateTime.Now);
                    // PrintTest reports failure by returning false, and the message is marshalled
                    // back through Dispatcher because this lambda runs off the UI thread.
                    var r = PrintInstructService.PrintTest(content, RespondPrintSettingsDTOViewModel.UiIP);
                    if (!r)
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            HttpBaseHelper.Instance.ShowMessage("测试页打印失败", "");
                        }));
                    }
                }).Subscribe(r => { IsLoading = false; });
            }
            else
            {
                //选择的打印机id
                int printId = PrinterSelectedIndex;
                //打印机id大于-1且打印机列表大于0
                if (printId == -1)
                {
                    // Only -1 is rejected with a message; any other index outside LocalPrint
                    // leaves Name empty and the test still runs.
                    HttpBaseHelper.Instance.ShowMessage("请选择打印机", "错误提示");
                }
                else
                {
                    if (PrinterSelectedIndex > -1 && LocalPrintElementDTOViewModel.LocalPrint.Count > 0 && LocalPrintElementDTOViewModel.LocalPrint.Count > printId)
                    {
                        RespondPrintSettingsDTOViewModel.Name = LocalPrintElementDTOViewModel.LocalPrint[this.PrinterSelectedIndex];
                    }
                    else
                    {
                        RespondPrintSettingsDTOViewModel.Name = string.Empty;
                    }

                    // The printer name is passed in the task's Ip field, and PrintType is set to
                    // 1.
                    TaskDTO object_for_print = new TaskDTO()
                    {
                        Content = string.Format("后厨驱动打印测试...{0}打印机名称：{1}{0}测试成功{0}{2}{0}{0}",
                                                Environment.NewLine,
                                                RespondPrintSettingsDTOViewModel.Name,
                                                DateTime.Now),
                        Ip = RespondPrintSettingsDTOViewModel.Name,
                        PrintType = 1,
                    };
                    IsLoading = true;
                    Observable.Start(() =>
                    {
                        // The driver service is disposed after each test; any exception it throws
                        // reaches the onError callback, which resets IsLoading and reports the
                        // failure on the UI thread.
                        using (PrintDriveService printDrive = new PrintDriveService(0))
                        {
                            printDrive.PrintByDriver(object_for_print);
                        }
                    }).Subscribe(r => { IsLoading = false; }, ex =>
                    {
                        IsLoading = false;
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            HttpBaseHelper.Instance.ShowMessage("测试页打印失败", "");
                        }));
                    });
                }
            }
        }

        private List<String> GetTestPage()
        {
            // Builds a text summary of the form as a list of lines: printer, copies, cut type,
            // range, areas for hall users, the chosen categories or dishes, and the time. In
            // driver mode the printer name line is wrapped in the <s:12> markup.
            List<string> temp = new List<string>();
            if (ShowTabIp)
            {
                temp.Add(string.Format("{0}测试页", RespondPrintSettingsDTOViewModel.UiIP));
            }
            else
            {
                temp.Add(string.Format("<s:12>{0}测试页</s>", RespondPrintSettingsDTOViewModel.Name));
            }

            //打印机份数
            temp.Add(string.Format("打印份数：{0}", RespondPrintSettingsDTOViewModel.Times));

            //选择的切纸类型
            var seactPrintCutType = "";
            // With no cut type chosen the value is left blank rather than indexed.
            if (RespondPrintSettingsDTOViewModel.PrintCutType != null && SelectCutType >= 0)
            {
                seactPrintCutType = RespondPrintSettingsDTOViewModel.PrintCutType[SelectCutType].Name;
            }
            temp.Add(string.Format("切纸方式：{0}", seactPrintCutType));

            //打印范围                                
            string m_stager = "";
            // Range labels are joined with semicolons in a fixed order; with seat order and
            // takeaway ticked the value reads 堂食;外卖.
            if (RespondPrintSettingsDTOViewModel.SelectSeatOrder)
            {
                //堂食
                m_stager += "堂食";
            }
            if (RespondPrintSettingsDTOViewModel.SelectSnack)
            {
                if (string.IsNullOrEmpty(m_stager))
                {
                    m_stager += "中餐";
                }
                else
                {
                    m_stager += ";中餐";
                }
            }
            if (RespondPrintSettingsDTOViewModel.SelectTakeAway)
            {
                //外卖
                if (string.IsNullOrEmpty(m_stager))
                {
                    m_stager += "外卖";
                }
                else
                {
                    m_stager += ";外卖";
                }
            }
            temp.Add(string.Format("打印范围：{0}", m_stager));

            //打印区域
            if (LorveZo.Tool.Config.SystemValue.IsHallUser)
            {
                var m_areas = new List<string>();
                //打印区域
                foreach (var item in RespondPrintSettingsDTOViewModel.PrintArea)
                {
                    if (item.IsSelect)
                        m_areas.Add(item.Name);
                }
                var areas = "";
                if (m_areas.Any())
                {
                    areas = string.Join(";", m_areas);
                }
                temp.Add(string.Format("打印区域：{0}", areas));
            }

            //打印分类还是打印菜品
            temp.Add(string.Format("勾选菜品："));
            if (Good_type)
            {
                //所有选择的分类
                var cateIdList = RespondPrintSettingsDTOViewModel.Cata.Where(item => item.IsSelect).Select(item => item.Id).ToList();
                if (cateIdList.Any())
                {
                    // In category mode the dish names come from GoodsDataService rather than the
                    // tree, grouped under each category name.
                    var list = GoodsDataService.GetGoodsNameByCategoryId(cateIdList);
                    if (list != null && list.Any())
                    {
                        foreach (var group in list.GroupBy(p => p.CategoryName))
                        {
                            temp.Add(group.Key);
                            foreach (var item in group)
                            {
                                temp.Add(string.Format("--{0}", item.Name));
                            }
                        }
                    }
                }
            }
            else
            {
                // In dish mode a fully ticked category lists all its dishes, a partly ticked one
                // only its ticked dishes, and a category with no ticked dish is left out.
                foreach (var item in this.PrintSettingsTreeViewNodeDTOViewModel.DataSource)
                {
                    if (item.IsSelect)
                    {
                        temp.Add(item.Name);
                        foreach (var s in item.DataSource)
                        {
                            temp.Add(string.Format("--{0}", s.Name));
                        }
                    }
                    else if (item.DataSource != null)
                    {
                        var res = item.DataSource.Where(p => p.IsSelect);
                        if (res != null && res.Any())
                        {
                            temp.Add(item.Name);
                            foreach (var s in res)
                            {
                                temp.Add(string.Format("--{0}", s.Name));
                            }
                        }
                    }
                }
            }

            //打印时间
            temp.Add(string.Format("打印时间：{0}", DateTime.Now));
            return temp;
        }

        /// <summary>
        /// _showTabIp and _showTabDriver are set as opposites by each path in this class that sets
        /// them, except that turning IsTagPrinter off leaves both unchanged; TestPrint reads
        /// ShowTabIp and AssembleValue reads ShowTabDriver.
        /// </summary>
        public bool _showTabIp;
        /// <summary>
        /// 显示Tab-ip
        /// </summary>
        public bool ShowTabIp
        {
            get { return _showTabIp; }
            set
            {
                _showTabIp = value;
                this.RaisePropertyChangedEvent("ShowTabIp");
            }
        }

        public bool _showTabDriver;
        /// <summary>
        /// 显示Tab-driver
        /// </summary>
        public bool ShowTabDriver
        {
            get { return _showTabDriver; }
            set
            {
                _showTabDriver = value;
                this.RaisePropertyChangedEvent("ShowTabDriver");
            }
        }

        /// <summary>
        /// The ShowControl values only switch which input panel is visible; the save and test code
        /// read the ShowTab flags instead.
        /// </summary>
        public Visibility _showControlDriver;
        /// <summary>
        /// 显示Control-driver
        /// </summary>
        public Visibility ShowControlDriver
        {
            get { return _showControlDriver; }
            set
            {
                _showControlDriver = value;
                this.RaisePropertyChangedEvent("ShowControlDriver");
            }
        }

        public Visibility _showControlIp;
        /// <summary>
        /// 显示Control-ip
        /// </summary>
        public Visibility ShowControlIp
        {
            get { return _showControlIp; }
            set
            {
                _showControlIp = value;
                this.RaisePropertyChangedEvent("ShowControlIp");
            }
        }

        /// <summary>
        /// 打印机品牌
        /// </summary>
        private int brandSelectedIndex = -1;
        /// <summary>
        /// Starts at -1, meaning no brand; InitData and SelectBrand are the methods here that set
        /// it.
        /// </summary>
        public int BrandSelectedIndex
        {
            get
            {
                return this.brandSelectedIndex;
            }
            set
            {
                this.brandSelectedIndex = value;
                this.RaisePropertyChangedEvent("BrandSelectedIndex");
            }
        }

        /// <summary>
        /// 打印机切纸类型
        /// </summary>
        private int _selectCutType = 0;
        /// <summary>
        /// Index into RespondPrintSettingsDTOViewModel.PrintCutType, where -1 means none chosen. It
        /// starts at 0, but both entry points set -1 before loading.
        /// </summary>
        public int SelectCutType
        {
            get
            {
                return this._selectCutType;
            }
            set
            {
                this._selectCutType = value;
                this.RaisePropertyChangedEvent("SelectCutType");
            }
        }

        private int printerSelectedIndex = -1;
        /// <summary>
        /// Index into LocalPrintElementDTOViewModel.LocalPrint, where -1 means no local printer
        /// chosen.
        /// </summary>
        public int PrinterSelectedIndex
        {
            get
            {
                return this.printerSelectedIndex;
            }
            set
            {
                this.printerSelectedIndex = value;
                this.RaisePropertyChangedEvent("PrinterSelectedIndex");
            }
        }

        private string _printTitle;
        /// <summary>
        /// Set by the two entry points to an add or edit title naming a label or kitchen printer.
        /// </summary>
        public string PrintTitle
        {
            get { return _printTitle; }
            set
            {
                _printTitle = value;
                this.RaisePropertyChangedEvent("PrintTitle");
            }
        }

        /// <summary>
        /// 显示自动切换标签打印
        /// </summary>
        private Visibility _showAuto;
        /// <summary>
        /// Made visible only when a saved label printer is loaded; hidden at construction and for
        /// saved 58 and 80 mm printers.
        /// </summary>
        public Visibility ShowAuto
        {
            get
            {
                return this._showAuto;
            }
            set
            {
                this._showAuto = value;
                this.RaisePropertyChangedEvent("ShowAuto");
            }
        }

        /// <summary>
        /// 80mm打印纸
        /// </summary>
        private bool _printPaperWidth80;
        /// <summary>
        /// InitData and the load path set the three paper flags together so that exactly one is
        /// true; AssembleValue reads only PrintPaperWidth58.
        /// </summary>
        public bool PrintPaperWidth80
        {
            get
            {
                return this._printPaperWidth80;
            }
            set
            {
                this._printPaperWidth80 = value;
                this.RaisePropertyChangedEvent("PrintPaperWidth80");
            }
        }
        /// <summary>
        /// 58mm打印纸
        /// </summary>
        private bool _printPaperWidth58;
        public bool PrintPaperWidth58
        {
            get
            {
                return this._printPaperWidth58;
            }
            set
            {
                this._printPaperWidth58 = value;
                this.RaisePropertyChangedEvent("PrintPaperWidth58");
            }
        }
        /// <summary>
        /// 自动打印纸
        /// </summary>
        private bool _printPaperWidthAuto;
        public bool PrintPaperWidthAuto
        {
            get
            {
                return this._printPaperWidthAuto;
            }
            set
            {
                this._printPaperWidthAuto = value;
                this.RaisePropertyChangedEvent("PrintPaperWidthAuto");
            }
        }


        /// <summary>
        /// 显示打印区域配置
        /// </summary>
        private Visibility _isShowPrintArea;
        /// <summary>
        /// 小食品打印，不现显示打印区域
        /// </summary>
        public Visibility IsShowPrintArea
        {
            get
            {
                return this._isShowPrintArea;
            }
            set
            {
                this._isShowPrintArea = value;
                this.RaisePropertyChangedEvent("IsShowPrintArea");
            }
        }
        #endregion

        [ImportingConstructor]
        public PrintSettingsByCookRoomViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // LocalPrintElementDTOViewModel is created before LoadAllPrint, which fills its
            // LocalPrint list.
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            PrintSettingsTreeViewNodeDTOViewModel = new PrintSettingsTreeViewNodeDTOViewModel();
            RespondPrintSettingsDTOViewModel = new RespondPrintSettingsDTOViewModel();
            this.b_IsModify = false;
            ShowAuto = Visibility.Collapsed;
            LocalPrintElementDTOViewModel = new LocalPrintElementDTOViewModel();

            // Code printing starts off, and Print is derived from NoPrint so the pair starts
            // opposite.
            this.NoPrint = true;
            this.Print = !NoPrint;


            InitEvent();

            //加载所有本机打印机
            LoadAllPrint();

            //标签打印纸
            TagPrinterTemList = new List<TagPrinterTemModel>()
            {
                new TagPrinterTemModel()
                {
                    // Eight fixed label sizes given as width and height; the first, 40 and 30, is
                    // also the size a saved label printer without dimensions receives when loaded.
                    Width="40",
                    Height="30"
                },
                new TagPrinterTemModel()
                {
                    Width="45",
                    Height="20"
                },
                new TagPrinterTemModel()
                {
                    Width="40",
                    Height="25"
                },
                new TagPrinterTemModel()
                {
                    Width="40",
                    Height="20"
                },
                new TagPrinterTemModel()
                {
                    Width="35",
                    Height="25"
                },
                new TagPrinterTemModel()
                {
                    Width="30",
                    Height="10"
                },
                new TagPrinterTemModel()
                {
                    Width="25",
                    Height="15"
                },
                new TagPrinterTemModel()
                {
                    Width="20",
                    Height="10"
                }
            };


            IsLoading = false;

            // Closing goes back to the same list as ReturnCommand, chosen by IsTagPrinter.
            CloseSettingsCommand = new ActionCommand(() =>
            {
                ReturnToSettingsList();
            });

        }

        public ICommand CloseSettingsCommand { get; set; }

        public PrintSettingsListViewModel PrintSettingsListViewModel { get; set; }



        /// <summary>
        /// Builds the commands once, at construction; each command reads the view model's state
        /// when it runs, not when it is built.
        /// </summary>
        private void InitEvent()
        {
            #region 命令
            //选择菜品打印区域
            this.SelectPrintAreaCommand = new RelayCommand(DoSelectPrintAreaCommand);
            //选择菜品分类打印区域
            this.SelectCataCommand = new RelayCommand(DoSelectCataCommand);
            //保存
            this.SaveCommand = new RelayCommand(DoSaveCommand);
            //测试打印
            this.TestPrintCommand = new RelayCommand(TestPrint);

            //菜品分类选择事件
            this.GoodsCategorySelecteChangedCommand = new RelayCommand(g =>
            {
                // Keeps category and dish ticks consistent after the user changes one node. A
                // category node, recognised by an empty ParentID and at least one dish, pushes its
                // tick to all its dishes; unticking a dish unticks its category, and ticking a
                // dish ticks the category once none of its dishes is unticked. Example: with
                // dishes 1, 2 and 3 and only 1 and 2 ticked, ticking 3 ticks the category, and
                // unticking 2 then unticks it again.
                var temp = g as PrintSettingsTreeViewNodeDTOViewModel;
                if (temp != null)
                {
                    //根节点选择状态修改所有子菜单
                    if (temp.DataSource != null && temp.DataSource.Any() && string.IsNullOrEmpty(temp.ParentID))
                    {
                        foreach (var p in temp.DataSource)
                        {
                            p.IsSelect = temp.IsSelect;
                        }
                    }
                    //子菜单选择状态修改根节点状态
                    else if (!temp.IsSelect && !string.IsNullOrEmpty(temp.ParentID))
                    {
                        // The parent is found among the top-level nodes by matching its ID to the
                        // dish's ParentID; with no match nothing else changes.
                        var p = PrintSettingsTreeViewNodeDTOViewModel.DataSource.FirstOrDefault(p1 => p1.ID == temp.ParentID);
                        if (p != null)
                        {
                            p.IsSelect = false;
                        }
                    }
                    else if (temp.IsSelect && !string.IsNullOrEmpty(temp.ParentID))
                    {
                        var p = PrintSettingsTreeViewNodeDTOViewModel.DataSource.FirstOrDefault(p1 => p1.ID == temp.ParentID);
                        if (p != null && p.DataSource != null)
                        {
                            if (!p.DataSource.Any(p1 => p1.IsSelect == false))
                            {
                                p.IsSelect = true;
                            }
                        }
                    }
                }
            });
            this.ReturnCommand = new RelayCommand(() =>
            {
                ReturnToSettingsList();
            });
            this.ShowCookRoomSettingsListCommand = new RelayCommand(() =>
            {
                // Switches the form to network printing, after which AssembleValue requires a
                // valid IP.
                ShowControlIp = Visibility.Visible;
                ShowControlDriver = Visibility.Collapsed;
                ShowTabDriver = false;
                ShowTabIp = true;
            });
            this.ShowTheStageSettingsCommand = new RelayCommand(() =>
            {
                // Switches back to driver printing, which requires a chosen local printer.
                ShowControlIp = Visibility.Collapsed;
                ShowControlDriver = Visibility.Visible;
                ShowTabDriver = true;
                ShowTabIp = false;
            });
            #endregion
        }
        /// <summary>
        /// 跳转打印机管理
        /// </summary>
        private void ReturnToSettingsList()
        {
            // Loads the label printer list or the ordinary printer list into ArtMainRegion,
            // depending on IsTagPrinter.
            if (IsTagPrinter)
                LorveZo.Tool.MefTool.RegionManage.LoadRegionView("TagPrintSettingsList", "ArtMainRegion");
            else
                LorveZo.Tool.MefTool.RegionManage.LoadRegionView("PrintSettingsList", "ArtMainRegion");
        }
        /// <summary>
        /// 重新设置打印机后厨打印机，并返回设置信息
        /// </summary>
        public void InitModifyPrinter()
        {
            // Edit entry point. The order matters: InitData clears ticks and mode,
            // LoadCookRoomInitDatas fills the lists and dish tree, and only then can
            // LoadCookRoomInitDatasByPrintID tick the saved printer's choices in them.
            IsTagPrinter = LorveZo.Tool.Config.SystemValue.IsTagPrinter;
            PrintTitle = string.Format("修改{0}打印机", IsTagPrinter ? "标签" : "后厨");
            // LoadCookRoomInitDatas changes this to 0 when cut types exist, and the by-id load
            // then replaces it with the saved cut type or -1.
            SelectCutType = -1;
            InitData();
            LoadCookRoomInitDatas();
            LoadCookRoomInitDatasByPrintID(LorveZo.Tool.Config.SystemValue.edittingPrinterId);
        }
        /// <summary>
        /// 添加打印机
        /// </summary>
        public void InitAddPrinter()
        {
            // Add entry point: the same reset and load as editing but without the by-id step, so
            // b_IsModify stays false from InitData and saving posts a new printer.
            IsTagPrinter = LorveZo.Tool.Config.SystemValue.IsTagPrinter;
            PrintTitle = string.Format("新增{0}打印机", IsTagPrinter ? "标签" : "后厨");
            SelectCutType = -1;
            AddInit(null);
            LoadCookRoomInitDatas();
        }
    }
}
