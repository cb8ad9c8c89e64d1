/*
 * Backs the settings screen for the ordering terminals ("点餐宝") and writes the fixed-width GBK text
 * files they read from the txt folder under the working directory. On construction, server
 * settings and the local hardware config are loaded onto the dispatcher queue, and the local
 * serial port list is built. Saving validates the chosen COM port or IP, copies the values into
 * ConfigManager's HardwarePort section, regenerates the terminal list file and posts the settings
 * to the server. Downloading chains rooms, categories, goods, remarks and return reasons, each
 * writing its own file and stopping the chain on failure. The close command is where
 * ConfigManager.SaveConfig is called.
 */
using DtoMapDtoModel;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Settings.DCBSettings;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.DCB;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;

namespace WpfClient.Modules.SettingsModule.ViewModel.DCBSettings
{
    [Export()]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DCBSettingsViewModel : ScViewModelBase
    {
        /// <summary>
        /// Defaults select COM mode and station 62; the two radio pairs are kept opposite only
        /// through the setters of IsCheckComRadio and IsCheckStation62.
        /// </summary>
        private bool _isCheckComRadio = true;
        private bool _isCheckIPRadio = false;
        private bool _isCheckStation62 = true;
        private bool _isCheckStation12 = false;

        #region 命令
        /// <summary>
        /// 除雪设置Model
        /// </summary>
        public DtoMapDtoModel.RespondDCBSettingsDTOViewModel RespondDCBSettingsDTOViewModel { get; set; }
        /// <summary>
        /// 选中Com端口Radio
        /// </summary>
        public bool IsCheckComRadio
        {
            get { return _isCheckComRadio; }
            // Setting this also flips IsCheckIPRadio, so views should drive the pair through this
            // property; the IP setter does not update it back.
            set { _isCheckComRadio = value; IsCheckIPRadio = !value; RaisePropertyChangedEvent("IsCheckComRadio"); }
        }

        /// <summary>
        /// 选中IPRadio
        /// </summary>
        public bool IsCheckIPRadio
        {
            get { return _isCheckIPRadio; }
            set { _isCheckIPRadio = value; RaisePropertyChangedEvent("IsCheckIPRadio"); }
        }

        /// <summary>
        /// IsCheckStation62
        /// </summary>
        public bool IsCheckStation62
        {
            get { return _isCheckStation62; }
            // Same pairing as the COM radio: this setter drives IsCheckStation12, and that setter
            // does not update this one.
            set { _isCheckStation62 = value; IsCheckStation12 = !value; RaisePropertyChangedEvent("IsCheckStation62"); }
        }
        /// <summary>
        /// IsCheckStation12
        /// </summary>
        public bool IsCheckStation12
        {
            get { return _isCheckStation12; }
            set { _isCheckStation12 = value; RaisePropertyChangedEvent("IsCheckStation12"); }
        }
        /// <summary>
        /// 关闭设置
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }
        /// <summary>
        /// 保存设置
        /// </summary>
        public ICommand SaveConfigCommand { get; set; }
        /// <summary>
        /// 启动点餐宝
        /// </summary>
        public ICommand StartDCBCommand { get; set; }
        /// <summary>
        /// 下载数据
        /// </summary>
        public ICommand DownloadCommand { get; set; }

        #endregion
        /// <summary>
        /// 构造
        /// </summary>
        [ImportingConstructor]
        public DCBSettingsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // Created here so bindings have a target before the deferred load fills it.
            RespondDCBSettingsDTOViewModel = new RespondDCBSettingsDTOViewModel();

            StartDCBCommand = new RelayCommand(DoStartDCBCommand);
            DownloadCommand = new RelayCommand(DoDownloadCommand);
            SaveConfigCommand = new RelayCommand(DoSaveConfigCommand);
            // Loading is queued on the dispatcher rather than run inline, so the constructor
            // returns first. LoadInitDatas runs before LoadLocalCom, and LoadLocalCom then
            // replaces SerialPort with the configured DCBPort or an empty string.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                LoadInitDatas();
                LoadLocalCom();
            }));

            CloseSettingsCommand = new ActionCommand(() =>
            {
                // Values set by DoSaveConfigCommand are only placed on the shared Config object;
                // this call is where SaveConfig is invoked, before the settings view is told to
                // close.
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }
        /// <summary>
        /// 保存设置
        /// </summary>
        private void DoSaveConfigCommand()
        {
            // Port conflict checks run only in COM mode with a chosen port, and compare it
            // case-sensitively with the POS, customer display and scale ports; any match aborts
            // the save before config is touched.
            if (IsCheckComRadio && !string.IsNullOrEmpty(RespondDCBSettingsDTOViewModel.SerialPort))
            {
                if (RespondDCBSettingsDTOViewModel.SerialPort.Equals(ConfigManager.Instance.Config.HardwarePort.PosPort))
                {
                    HttpBaseHelper.Instance.ShowMessage("保存失败，串口号已被POS占用！");
                    return;
                }
                if (RespondDCBSettingsDTOViewModel.SerialPort.Equals(ConfigManager.Instance.Config.HardwarePort.CustomerShowPort))
                {
                    HttpBaseHelper.Instance.ShowMessage("保存失败，串口号已被客显占用！");
                    return;
                }
                if (RespondDCBSettingsDTOViewModel.SerialPort.Equals(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                {
                    HttpBaseHelper.Instance.ShowMessage("保存失败，串口号已被电子称占用！");
                    return;
                }
            }

            // In IP mode the address must pass the format check and answer a ping within 1000 ms,
            // otherwise nothing is saved.
            if (IsCheckIPRadio)
            {
                if (!ValidationHelper.IsIPAddress(RespondDCBSettingsDTOViewModel.DCBIp))
                {
                    HttpBaseHelper.Instance.ShowMessage("IP格式错误！");
                    return ;
                }
                using (Ping ping = new Ping())
                {
                    var postResult = ping.Send(RespondDCBSettingsDTOViewModel.DCBIp, 1000);
                    if (postResult == null || postResult.Status != IPStatus.Success)
                    {
                        HttpBaseHelper.Instance.ShowMessage("连接基站失败，请确认基站IP是否正确！");
                        return;
                    }
                }
            }
            ConfigManager.Instance.Config.HardwarePort.DCBPort = RespondDCBSettingsDTOViewModel.SerialPort;
            ConfigManager.Instance.Config.HardwarePort.DCBAutoOrderPrint = RespondDCBSettingsDTOViewModel.AutoOrderPrint;
            ConfigManager.Instance.Config.HardwarePort.DCBAutoStart = RespondDCBSettingsDTOViewModel.AutoStartDcb;
            ConfigManager.Instance.Config.HardwarePort.DCBCheckoutOrder = RespondDCBSettingsDTOViewModel.CheckoutOrder;
            ConfigManager.Instance.Config.HardwarePort.DCBCount = RespondDCBSettingsDTOViewModel.DCBCount;
            ConfigManager.Instance.Config.HardwarePort.DCBPort = IsCheckComRadio ? RespondDCBSettingsDTOViewModel.SerialPort : RespondDCBSettingsDTOViewModel.DCBIp;
            ConfigManager.Instance.Config.HardwarePort.DCBPortType = IsCheckComRadio ? "COM" : "IP";
            ConfigManager.Instance.Config.HardwarePort.DCBStation = IsCheckStation62 ? "62" : "12";

            // The txt folder is created on demand under the current working directory, which all
            // generated files share.
            if (!Directory.Exists(Environment.CurrentDirectory + "/txt"))
            {
                Directory.CreateDirectory(Environment.CurrentDirectory + "/txt");
            }

            List<string> lst = new List<string>();
            // One line per terminal, numbered from 1 and zero-padded to three digits. DCBCount = 3
            // gives "001 1", "002 1", "003 1". A count of 0 or less produces an empty file.
            for (int i = 1; i <= RespondDCBSettingsDTOViewModel.DCBCount; i++)
            {
                lst.Add(
                    string.Format(
                        "{0} 1{1}",
                        i.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'),
                        Environment.NewLine));
            }
            // The list overload overwrites the file; each entry already ends with a newline.
            Write(lst, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/点菜机.txt"));


            // Flags are sent as 1/0. serial_port always carries SerialPort, even when IP mode is
            // selected.
            string commandText = string.Format("auto_order_print={0}&auto_start_dcb={1}" +
                                               "&checkout_order={2}" +
                                               "&serial_port={3}"
                , RespondDCBSettingsDTOViewModel.AutoOrderPrint ? 1 : 0
                , RespondDCBSettingsDTOViewModel.AutoStartDcb ? 1 : 0
                
                , RespondDCBSettingsDTOViewModel.CheckoutOrder ? 1 : 0
                , RespondDCBSettingsDTOViewModel.SerialPort);
            
            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(
                  LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.ScreenDcbSettingSubmit
                  , commandText
                  );
            // A success message appears only when the server returns a true result; a false result
            // shows nothing.
            if ((bool)jObject["result"])
            {
                this.messageBoxService.Show("保存成功！");
            }
        }

        #region 初始化

        /// <summary>
        /// 获取本地com端口集合
        /// </summary>
        private void LoadLocalCom()
        {
            // The list is rebuilt from the ports currently present on the machine each time the
            // screen loads.
            RespondDCBSettingsDTOViewModel.LocalCOMName = new List<string>();
            string[] myPortNames = SerialPort.GetPortNames();
            foreach (string p in myPortNames)
            {
                RespondDCBSettingsDTOViewModel.LocalCOMName.Add(p);
            }
            // A blank first entry lets the user choose no port.
            RespondDCBSettingsDTOViewModel.LocalCOMName.Insert(0, "");
            string dcbport = ConfigManager.Instance.Config.HardwarePort.DCBPort;
            
                // A stored port is kept only if it is still present. In IP mode DCBPort holds an
                // address, which never matches a port name, so SerialPort becomes empty.
                if (!string.IsNullOrEmpty(dcbport) &&
                RespondDCBSettingsDTOViewModel.LocalCOMName.Contains(dcbport))
                RespondDCBSettingsDTOViewModel.SerialPort = dcbport;
            else
            {
                RespondDCBSettingsDTOViewModel.SerialPort = string.Empty;
            }
        }
        #endregion
        #region 启动点餐宝

        private void DoStartDCBCommand()
        {
            // Uses the stored DCBPort (a COM name or an IP, per DCBPortType), not the values on
            // screen, so unsaved edits have no effect here. The success message follows without
            // checking the outcome.
            DCBHandler.Instance.InitDCB(ConfigManager.Instance.Config.HardwarePort.DCBPort);
            DCBHandler.Instance.StartWX(SystemValue.MainHandle);
            this.messageBoxService.Show("启动成功！");
        }
        #endregion
        /// <summary>
        /// 下载
        /// </summary>
        private void DoDownloadCommand()
        {

            // The same txt folder that saving uses.
            if (!Directory.Exists(Environment.CurrentDirectory + "/txt"))
            {
                Directory.CreateDirectory(Environment.CurrentDirectory + "/txt");
            }

            // Empty text only creates a file that is missing and leaves existing content alone, so
            // these four files are guaranteed to exist. The return-reason file is rewritten later
            // by DownloadReason when reasons exist.
            Write(string.Empty, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/菜品套餐表.TXT"));
            Write(string.Empty, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/菜品套餐内容表.TXT"));
            Write(string.Empty, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/退菜理由表.TXT"));
            Write(string.Empty, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/短信息表.txt"));

            #region 加载包厢
            // Each step returns false after reporting its own error (rooms with no list return
            // false silently), which stops the remaining steps. Files written by earlier steps
            // stay on disk.
            if (!DownloadRooms())
            {
                return;
            }
            #endregion

            #region 下载菜品类别
            if (!DownLoadCategory())
            {
                return;
            }
            #endregion

            #region 下载菜品并生成文件
            if (!DownloadGoods())
            {
                return;
            }
            #endregion

            //生成菜品备注
            if (!DownloadRemark())
            {
                return;
            }

            if (!DownloadReason())
            {
                return;
            }


            // Reached only when all five steps succeed.
            this.messageBoxService.Show("下载点餐宝数据成功！");
        }

        /// <summary>
        /// Fetches the room list first, then the seats of each room, and writes one file covering
        /// every room.
        /// </summary>
        private bool DownloadRooms()
        {
            string url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath,
                "ScreenMain/seat");

            bool ruslt;
            string msg;
            RespondHallInitDTO dto = ExcuteExtenssion.GetRoomData(out ruslt, out msg);

            // A failed room query shows the message returned with it and aborts.
            if (!ruslt)
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                return false;
            }
            // An empty room list stops the download without any message.
            if (dto.RoomList.Count == 0)
                return false;
            StringBuilder sbRooms = new StringBuilder();

            foreach (IdAndNameDTO item in dto.RoomList)
            {
                // A single page of up to 2000 seats is requested per room; seats beyond that are
                // not fetched.
                string commandText = "limit=2000&page=1&" + "room_id=" + item.Id;
                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, commandText);
                // The seat token is read only when "data" is an object, so a missing body, missing
                // data or null seat all go to the error branch.
                JToken seat = jObject != null && jObject["data"] is JObject ? jObject["data"]["seat"] : null;
                if (seat == null || seat.Type == JTokenType.Null)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("获取座位出错:{0}", jObject != null ? jObject["msg"] : string.Empty), "提示");
                    return false;
                }
                var jArray = (JArray)JsonConvert.DeserializeObject(seat.ToString());
                foreach (var item1 in jArray)
                {
                    // Each line is the seat code zero-padded to four characters followed directly
                    // by its number. Code "7" with no "A01" gives "0007A01".
                    sbRooms.AppendLine(string.Format("{0}{1}", item1["code"].Value<string>().PadLeft(4, '0'), item1["no"]));
                }
            }

            Write(sbRooms.ToString(), string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/包房名称表.txt"));

            return true;
        }

        /// <summary>
        /// Pages through all goods 30 at a time until the response reports no next page, collecting
        /// one fixed-width line per item.
        /// </summary>
        private bool DownloadGoods()
        {
            List<string> lstGoodsAll = new List<string>();
            bool hasNextPage = true;
            int pageIndex = 0;
            while (hasNextPage)
            {
                pageIndex++;
                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.GetAllGoodsUrl,
                    string.Format("limit=30&page={0}", pageIndex));
                RespondGoodsDTO goodsDTO = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<RespondGoodsDTO>((jObject).ToString());
                // Any failed page aborts the whole goods download, and nothing is written for it.
                if (goodsDTO == null || !goodsDTO.Result)
                {
                    string mesg = string.Format("获取菜品出错:{0}", goodsDTO != null ? goodsDTO.Msg : string.Empty);
                    messageBoxService.Show(mesg);
                    return false;
                }
                // A missing category or price becomes "0". The pinyin code is uppercased, so a
                // null Pynumber would throw here.
                lstGoodsAll.AddRange(goodsDTO.Data.Goods.Select(item => GetGoodsText(item.Id.ToString(CultureInfo.InvariantCulture)
                                                                                                     , item.CategoryId.HasValue ? item.CategoryId.ToString() : "0"
                                                                                                     , item.Name
                                                                                                     , item.Price.HasValue ? item.Price.ToString() : "0"
                                                                                                     , item.Unit//规格
                                                                                                     , item.Pynumber.ToUpper())));

                hasNextPage = goodsDTO.Data.Paging.NextPage;
            }
            // Zero goods across all pages counts as a failure and stops the chain.
            if (lstGoodsAll.Count == 0)
            {
                messageBoxService.Show("无菜品数据！");
                return false;
            }

            Write(lstGoodsAll, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/菜品表.txt"));
            // The merchant name file is written alongside the goods table, only on success.
            Write(SystemValue.MerchantName, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/酒店名称.txt"));

            return true;
        }

        private bool DownLoadCategory()
        {
            //获取菜品分类
            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.GetAllCategoryUrl, "");
            RespondCategoryDTO dto;
            // A failed result shows the server "msg" and stops the chain.
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out dto))
            {
                messageBoxService.Show(string.Format("获取菜品分类出错:{0}，请同步完成后再试！", jObject["msg"]));
                return false;
            }
            var sb = new StringBuilder();
            for (int index = 0; index < dto.List.Count; index++)
            {
                // Category id padded to two characters, then the name. DcbId "3" with "热菜" gives
                // "03热菜". Longer ids are not cut.
                sb.AppendLine(string.Format("{0}{1}", dto.List[index].DcbId.PadLeft(2, '0'), dto.List[index].Name));
            }

            Write(sb.ToString(), string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/菜品类别表.TXT"));

            return true;
        }

        /// <summary>
        /// Pages through remarks 30 at a time and numbers them with one counter across pages, so
        /// the first item of page 2 is "031" when page 1 held 30 items.
        /// </summary>
        private bool DownloadRemark()
        {
            List<string> lstRemark = new List<string>();
            bool hasNextPage = true;
            int pageIndex = 0;
            int indexCount = 0;
            while (hasNextPage)
            {
                pageIndex++;
                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenDcbRemarkClick,
                    string.Format("limit=30&page={0}", pageIndex));
                RequestDCBGoodRemarkDTO gooddto;
                if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out gooddto))
                {
                    string mesg = string.Format("获取备注出错:{0}", gooddto != null ? jObject["msg"] : string.Empty);
                    messageBoxService.Show(mesg);
                    return false;
                }

                StringBuilder sb = new StringBuilder();
                foreach (RequestDCBGoodRemarkInfoDTO item in gooddto.RemarkInfo)
                {
                    indexCount++;
                    sb.Append(indexCount.ToString().PadLeft(3, '0'));
                    // The name gets spaces up to a 16-character column, keeping at least one
                    // space. For example, "少辣" (2 chars) gets 14 spaces; names of 15 or more chars
                    // get 1 space and are not truncated.
                    int namelength = item.Name.Length > 15 ? 15 : item.Name.Length;
                    string spaceString = "".PadRight(16 - namelength, ' ');
                    sb.Append(item.Name);
                    sb.Append(spaceString);
                    sb.Append(item.Mark);
                    sb.Append("\r\n");
                }

                // Each page becomes one list entry holding its own CRLF-terminated lines.
                lstRemark.Add(sb.ToString());
                hasNextPage = gooddto.Paging.NextPage;
            }

            Write(lstRemark, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/客户要求表.TXT"));
            return true;
        }

        /// <summary>
        /// Reads return reasons of type 1 from the local data service rather than the server, and
        /// rewrites the reason file only when at least one reason exists.
        /// </summary>
        private bool DownloadReason()
        {
            try
            {
                List<string> lstReason = new List<string>();
                //退菜原因
                List<GoodsReasonModel> reonsons = GoodsDataService.GetReasonByTypeId(1);
                if (reonsons != null && reonsons.Any())
                {
                    foreach (GoodsReasonModel item in reonsons)
                    {
                        // Only codes below 100 fit the two-digit code column. Code 7 is written
                        // "07" and 42 as "42"; 100 and above are skipped.
                        if (item.Code < 100)
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat("{0}{1}\r\n", item.Code < 10 ? string.Format("0{0}", item.Code) : item.Code.ToString(), item.Reason);
                            lstReason.Add(sb.ToString());
                        }
                    }

                    Write(lstReason, string.Format("{0}{1}", Environment.CurrentDirectory, "/txt/退菜理由表.TXT"));
                }

            }
            catch (Exception ex)
            {
                string mesg = string.Format("获取退菜原因出错:{0}", ex.Message);
                messageBoxService.Show(mesg);
                // Exceptions from the data service or the write become a message, and false stops
                // the chain at this last step.
                return false;
            }
            return true;

        }

        /// <summary>
        /// 获取设置信息
        /// </summary>
        private void LoadInitDatas()
        {
            //先请求服务获取设置，然后再对比配置文件，如果存在配置文件优先
            try
            {
                // Server settings are mapped first; the local config then overrides the terminal
                // count, port type and station.
                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenDcbSettingOnGetSettingClick, "");

                RespondDCBSettingsDTO dto;
                if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out dto))
                {
                    DtoAndViewModelMapper.MapDTOToViewModel(RespondDCBSettingsDTOViewModel, dto); //服务返回的数据
                    if (RespondDCBSettingsDTOViewModel == null)
                    {
                        RespondDCBSettingsDTOViewModel = new RespondDCBSettingsDTOViewModel
                        {
                            SerialPort = ConfigManager.Instance.Config.HardwarePort.DCBPort,
                            AutoOrderPrint = ConfigManager.Instance.Config.HardwarePort.DCBAutoOrderPrint,
                            AutoStartDcb = ConfigManager.Instance.Config.HardwarePort.DCBAutoStart,
                            CheckoutOrder = ConfigManager.Instance.Config.HardwarePort.DCBCheckoutOrder,
                            DCBCount = ConfigManager.Instance.Config.HardwarePort.DCBCount
                        };
                    }
                }
                // A stored count above zero wins. Otherwise both the config and the screen are set
                // to 10.
                if (ConfigManager.Instance.Config.HardwarePort.DCBCount > 0)
                {
                    RespondDCBSettingsDTOViewModel.DCBCount = ConfigManager.Instance.Config.HardwarePort.DCBCount;
                }
                else
                {
                    ConfigManager.Instance.Config.HardwarePort.DCBCount = RespondDCBSettingsDTOViewModel.DCBCount = 10;
                }
                var dcbPortType = ConfigManager.Instance.Config.HardwarePort.DCBPortType;
                // The port type is compared case-insensitively, so "ip" also selects IP mode and
                // loads DCBPort as the address.
                if (!string.IsNullOrEmpty(dcbPortType) && dcbPortType.ToUpper().Equals("IP"))
                {
                    IsCheckComRadio = false;
                    RespondDCBSettingsDTOViewModel.DCBIp = ConfigManager.Instance.Config.HardwarePort.DCBPort;
                }
                else
                {
                    IsCheckComRadio = true;
                }

                var dcbStation = ConfigManager.Instance.Config.HardwarePort.DCBStation;
                // A missing station or "62" selects 62. Any other value is normalised to "12" and
                // written back to the config.
                if (string.IsNullOrEmpty(dcbStation) || dcbStation.Equals("62"))
                {
                    IsCheckStation62 = true;
                    ConfigManager.Instance.Config.HardwarePort.DCBStation = "62";
                }
                else
                {
                    IsCheckStation62 = false;
                    ConfigManager.Instance.Config.HardwarePort.DCBStation = "12";
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so the screen may keep partially loaded values.
                SysLogsManager.Instance.AddError(ex, "DCB初始化", "");
            }
        }

        #region 私有方法
        //写txt文件
        private void Write(string text, string path)
        {
            try
            {
                // Non-empty text replaces the file: the old file is deleted, then recreated with
                // GBK bytes.
                if (!string.IsNullOrEmpty(text))
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }

                // Empty text only ensures the file exists, so an empty result never wipes an
                // existing file and other files keep generating.
                if (string.IsNullOrEmpty(text))  //避免某个文件的生成，导致其他的文件不能否则
                {
                    if (!File.Exists(path))
                    {
                        File.Create(path).Dispose();
                    }
                    return;
                }

                using (FileStream fs = File.Create(path))
                {
                    var buffer = Encoding.GetEncoding("GBK").GetBytes(text);
                    fs.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers such as the download steps still
                // report success.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }
        /// <summary>
        /// Overwrites the file (append is false) in GBK. Items are written without separators, so
        /// each must carry its own line break.
        /// </summary>
        public static void Write(List<string> listData, string path)
        {
            StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding("GBK"));
            foreach (string item in listData)
            {
                sw.Write(item);
            }
            sw.Flush();
            sw.Close();
        }
        //生成Text文本
        private string GetGoodsText(string goodId, string drscateid, string name, string price, string unit,
                                   string pynumber)
        {
            //生成菜品表文档
            var sb = new StringBuilder();
            //菜品ID 5
            sb.Append(goodId.PadLeft(5, '0').Substring(0, 5));
            //分类
            sb.Append(drscateid.PadLeft(2, '0').Substring(0, 2));
            //名称 20 半角10或20个汉字
            name = name.Replace('（', '(').Replace('）', ')').Trim();
            // Fits the name into 20 bytes of the system default encoding, then re-pads by
            // character count minus the number of basic CJK characters. With a two-byte default
            // encoding, "鱼香肉丝" (8 bytes) becomes 4 chars plus 12 spaces, which is 20 bytes.
            name = PadRightForByte(name, 20);
            var hanzi = new Regex("[\u4e00-\u9fa5]");
            MatchCollection collection = hanzi.Matches(name);
            int length = collection.Count;
            sb.Append(name.Trim().PadRight(20 - length));
            //价格 9
            var d = decimal.Round(decimal.Parse(price), 2);
            sb.Append(d.ToString("#0.00").PadLeft(9));

            //单位1 4
            sb.Append(PadRightForByte(unit, 4));
            //单位2 4
            sb.Append(PadRightForByte(unit, 4));
            //0 分秤标示 0/1
            sb.Append("0");
            //备注 45
            sb.Append(string.Empty.Trim().PadRight(45));
            //拼音码 10
            if (pynumber.Length > 10)
            {
                pynumber = pynumber.Substring(0, 10);
            }
            sb.AppendLine(pynumber.PadRight(10));

            return sb.ToString();
        }

        /// <summary>
        /// Drops the last character until the default-encoding byte count fits, then pads by
        /// characters so the byte width equals totalWidth. With two-byte Chinese characters, "份"
        /// becomes "份" plus 2 spaces (4 bytes), and an empty string becomes 4 spaces.
        /// </summary>
        private string PadRightForByte(string s, int totalWidth)
        {
            byte[] bytes = Encoding.Default.GetBytes(s);
            int origLen = bytes.Length;
            if (origLen > totalWidth)
            {
                // Each recursion removes one character and recomputes bytes, so multi-byte text is
                // never split mid-character.
                return PadRightForByte(s.Substring(0, s.Length - 1), totalWidth);
            }
            return s.PadRight(totalWidth - (origLen - s.Length));
        }
        #endregion

    }

}
