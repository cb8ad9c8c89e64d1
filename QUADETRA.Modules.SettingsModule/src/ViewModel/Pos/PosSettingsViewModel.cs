/*
 * Serves the POS terminal settings screen and exports two POS operations to other parts through
 * MEF contracts. The POS type is fetched once from the server into SystemValue.PosType. Type "1"
 * drives a terminal over a serial port with EMVPos (init, sign-in, sale), and any other type uses
 * PosHandle. Each EMV operation opens the port named by HardwarePort.PosPort through OpenEmvPort,
 * creates a new EMVPos on it and closes the port in a finally block, so serialPort, eMvpost and
 * _isConsumed are shared between calls but the port is not held open between them. A
 * ClosePOSHandleEvent releases both the PosHandle and the port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Input;
using BackStageService = BackStageProcess.BackStageService;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.SettingsModule.Model;
using WpfClient.Modules.SettingsModule.View.Pos;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.DZC;
using MiviDor.EMVPos;
using MiviDor.POS;
using MiviDor.Printer;

namespace WpfClient.Modules.SettingsModule.ViewModel.Pos
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PosSettingsViewModel : ScViewModelBase
    {
        /// <summary>
        /// Created by GetPosInstance only when null; CheckPOS and the close event close it and set
        /// it back to null.
        /// </summary>
        public PosHandle PosHandle { get; set; }
        /// <summary>
        /// POS机类型
        /// </summary>
        private Visibility _isShowYiLian = Visibility.Collapsed;

        private Visibility _isShowYiBao = Visibility.Collapsed;

        /// <summary>
        /// Replaced with a new EMVPos at the start of every EMV operation; the sale callback also
        /// assigns it from the event sender.
        /// </summary>
        private EMVPos eMvpost;

        /// <summary>
        /// Built by InstanceEmvPos, opened by OpenEmvPort and closed after every EMV operation; the
        /// field keeps the object after closing.
        /// </summary>
        private SerialPort serialPort;

        /// <summary>
        /// Reset to 0 at the start of each sale, set by eMvpost_ProcessEvent and polled by
        /// EmvPosConsume until it is non-zero.
        /// </summary>
        private byte _isConsumed = 0; //POS消费结果 0  未操作；1成功，2 失败

        [ImportingConstructor]
        public PosSettingsViewModel(IEventAggregator eventAggregator)
        {
            ComboBoxSelectionChanged = new RelayCommand(SaveConfigrationCom);
            // The true flag is Prism's keep-alive option, so the event holds a strong reference to
            // this handler.
            eventAggregator.GetEvent<ClosePOSHandleEvent>().Subscribe(a =>
            {
                if (PosHandle != null)
                {
                    PosHandle.Close();
                    PosHandle = null;
                }

                CloseEmvPort();
            }, true);
        }

        /// <summary>
        /// Checks the selection against the scale, DCB and customer-display ports in that order;
        /// the first match shows a message and clears SelectPosCom. An empty selection skips the
        /// checks.
        /// </summary>
        private void SaveConfigrationCom()
        {
            ConfigManager.Instance.Config.HardwarePort.PosPort = SelectPosCom;
            if (!string.IsNullOrEmpty(SelectPosCom))
            {
                if (SelectPosCom.Equals(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                {
                    ShowMessageBox("保存失败，串口号已被电子秤占用！", "提示");
                    SelectPosCom = String.Empty;
                }
                else if (SelectPosCom.Equals(ConfigManager.Instance.Config.HardwarePort.DCBPort))
                {
                    ShowMessageBox("保存失败，串口号已被点餐宝占用！", "提示");
                    SelectPosCom = String.Empty;
                }
                else if (SelectPosCom.Equals(ConfigManager.Instance.Config.HardwarePort.CustomerShowPort))
                {
                    ShowMessageBox("保存失败，串口号已被客显占用！", "提示");
                    SelectPosCom = String.Empty;
                }
            }
        }

        public ICommand ComboBoxSelectionChanged { get; set; }

        private List<string> comnames;

        public List<string> COMNames
        {
            get { return comnames; }
            set
            {
                comnames = value;
                RaisePropertyChangedEvent("COMNames");
            }
        }

        private string selectposcom;

        public string SelectPosCom
        {
            get { return selectposcom; }
            set
            {
                selectposcom = value;
                RaisePropertyChangedEvent("SelectPosCom");
            }
        }

        //加载COM口
        public void GetLocalCOM()
        {
            // Index 0 is an empty entry meaning no port; the saved PosPort is selected only if it
            // is still present.
            List<string> ports = SerialPort.GetPortNames().ToList();
            ports.Insert(0, "");
            COMNames = ports.ToList();
            string posport = ConfigManager.Instance.Config.HardwarePort.PosPort;
            if (posport != null)
            {
                if (COMNames.Contains(posport))
                    SelectPosCom = posport;
            }
        }

        public void InitPosType()
        {
            // The type is fetched from the server once and cached in SystemValue.PosType, which
            // CheckPOS also reads.
            if (String.IsNullOrEmpty(SystemValue.PosType))
            {
                SystemValue.PosType = GetPosType();
            }
            // Type "1" shows the YiLian panel; every other value, including the "2" fallback,
            // shows the YiBao panel.
            if (SystemValue.PosType.Equals("1"))
            {
                IsShowYiBao = Visibility.Collapsed;
                IsShowYiLian = Visibility.Visible;
            }
            else
            {
                IsShowYiBao = Visibility.Visible;
                IsShowYiLian = Visibility.Collapsed;
            }
        }

        #region 开户需要使用的POS方法

        /// <summary>
        /// Exported as Func&lt;bool&gt; under the contract name GetPosType. Returns false when no
        /// POS port is configured or when anything throws; for type "1", success means the port
        /// opened and InitPos did not throw.
        /// </summary>
        [Export("GetPosType", typeof(Func<bool>))]
        public bool CheckPOS()
        {
            if (String.IsNullOrEmpty(SystemValue.PosType))
            {
                SystemValue.PosType = GetPosType();
            }

            try
            {
                if (string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.PosPort))
                {
                    return false;
                }

                if (SystemValue.PosType.Equals("1"))
                {
                    return CheckEmvPosStatus();
                }
                else
                {
                    // GetPosInstance reuses an existing handle, which is closed and cleared here
                    // so the next call creates a fresh one.
                    GetPosInstance(ConfigManager.Instance.Config.HardwarePort.PosPort);
                    var isSucc = PosHandle.IsPosExist;
                    PosHandle.Close();
                    PosHandle = null;
                    return isSucc;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 重置POS终端开单选菜初始化功能使用
        /// </summary>
        public void GetPosInstance(String portName)
        {
            // Keeps at most one handle, built from the configured PosPort together with the
            // merchant and terminal numbers in SystemValue.
            if (PosHandle != null)
            {
                return;
            }
            PosHandle = new PosHandle(ConfigManager.Instance.Config.HardwarePort.PosPort, SystemValue.MerchantNumber, SystemValue.PosNumber);
        }

        #endregion

        #region 乐刷POS机

        /// <summary>
        /// POS机类型是易宝还是易联的POS机
        /// </summary>
        private string GetPosType()
        {
            string message;
            bool isSuccess;
            // Only the first entry of the server reply is read. A failed call, a null or empty
            // list, or a first entry of type "2" all give "2"; type "1" gives "1"; and any other
            // value also gives "2".
            List<PosInfo> posInfos = ExcuteExtenssion.Excute<List<PosInfo>>(UrlPathInfo.Instance.UrlBasePath + "Other/getPosSetting", "", out message, out isSuccess);
            if (!(isSuccess && posInfos != null && posInfos.Any()) || posInfos[0].PosType.Equals("2"))
            {
                // Merchant and terminal numbers are stored only on this branch, so a type "1"
                // reply leaves SystemValue.MerchantNumber and PosNumber unchanged.
                if (posInfos != null && posInfos.Any())
                {
                    SystemValue.MerchantNumber = posInfos[0].MerchantNumber;
                    SystemValue.PosNumber = posInfos[0].PosNumber;
                }
                return "2";
            }

            if (posInfos[0].PosType.Equals("1"))
            {
                return "1";
            }
            return "2";
        }

        public Visibility IsShowYiLian
        {
            get { return _isShowYiLian; }
            set
            {
                _isShowYiLian = value;
                RaisePropertyChangedEvent("IsShowYiLian");
            }
        }

        public Visibility IsShowYiBao
        {
            get { return _isShowYiBao; }
            set
            {
                _isShowYiBao = value;
                RaisePropertyChangedEvent("IsShowYiBao");
            }
        }


        #endregion

        #region emvpos(银联POS)


        private void CloseEmvPort()
        {
            // Acts only on an open port, and the field is not cleared, so InstanceEmvPos can still
            // compare its PortName.
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
                serialPort.Dispose();
            }
        }


        public void EmvInit()
        {
            // IsPosExist becomes true only after InitPos returns and false when anything throws; a
            // port that fails to open leaves it unchanged. The finally block closes the port even
            // after the early return.
            try
            {
                // 1. 打开串口
                if (!OpenEmvPort())
                {
                    HttpBaseHelper.Instance.ShowMessage("打开POS串口失败，请检查串口是否正确？", "");
                    return;
                }

                eMvpost = new EMVPos(serialPort);
                //2. 初始化POS
                eMvpost.InitPos();
                SystemValue.IsPosExist = true;
                HttpBaseHelper.Instance.ShowMessage("初始化成功。", "");
            }
            catch (Exception ex)
            {
                SystemValue.IsPosExist = false;
                HttpBaseHelper.Instance.ShowMessage("初始化POS失败，" + ex.Message + Environment.NewLine + "请检查POS串口是否正确？", "");
            }
            finally
            {
                CloseEmvPort();
            }
        }

        /// <summary>
        /// Same steps as EmvInit but without messages or the IsPosExist update; CheckPOS uses it
        /// for type "1".
        /// </summary>
        private bool CheckEmvPosStatus()
        {
            try
            {
                // 1. 打开串口
                if (!OpenEmvPort())
                {
                    return false;
                }
                eMvpost = new EMVPos(serialPort);
                //2. 初始化POS
                eMvpost.InitPos(); return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseEmvPort();
            }


        }

        /// <summary>
        /// Opens the port, signs the terminal in with Sign and reports the outcome; the finally
        /// block closes the port on every path.
        /// </summary>
        public void EmvSignIn()
        {
            try
            {
                // 1. 打开串口
                if (!OpenEmvPort())
                {
                    HttpBaseHelper.Instance.ShowMessage("打开POS串口失败，请检查串口是否正确？", "");
                    return;
                }

                eMvpost = new EMVPos(serialPort);
                //3. 终端签到
                eMvpost.Sign();
                HttpBaseHelper.Instance.ShowMessage("签到成功。", "");
            }
            catch (Exception ex)
            {
                HttpBaseHelper.Instance.ShowMessage("POS签到失败，" + ex.Message + Environment.NewLine + "请检查POS串口是否正确？", "");
            }
            finally
            {
                CloseEmvPort();
            }
        }

        private bool OpenEmvPort()
        {
            try
            {
                // With no configured port nothing is opened; an already open port with the same
                // name is reused as is.
                if (string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.PosPort))
                {
                    return false;
                }
                if (serialPort != null && serialPort.IsOpen && serialPort.PortName.Equals(ConfigManager.Instance.Config.HardwarePort.PosPort))
                {
                    return true;
                }
                InstanceEmvPos();
                if (serialPort != null)
                {
                    serialPort.Open();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }


        private void InstanceEmvPos()
        {
            // The port object is reused while its PortName matches PosPort; after a change to
            // PosPort a new instance is created for the new name.
            if (serialPort != null && serialPort.PortName.Equals(ConfigManager.Instance.Config.HardwarePort.PosPort))
            {
                return;
            }
            // Closes the old port before the new instance replaces it, so the previous COM name is
            // released.
            CloseEmvPort();
            // Fixed line settings: 9600 baud, 8 data bits, no parity, one stop bit.
            serialPort = new SerialPort
            {
                PortName = ConfigManager.Instance.Config.HardwarePort.PosPort,
                DataBits = 8,
                StopBits = StopBits.One,
                Parity = Parity.None,
                BaudRate = 9600
            };
        }

        /// <summary>
        /// Exported as Func&lt;string, bool&gt; under EmvPosConsume; returns true only when the
        /// terminal reports success through ProcessEvent. The amount must parse as a number and be
        /// at least 1.
        /// </summary>
        [Export("EmvPosConsume", typeof(Func<string, bool>))]
        public bool EmvPosConsume(string money)
        {
            try
            {
                _isConsumed = 0;
                //1. 解析消费金额
                double tempmoney;
                if (!double.TryParse(money, out tempmoney))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入正确的POS消费金额.", "");
                    return false;
                }

                if (tempmoney < 1)
                {
                    HttpBaseHelper.Instance.ShowMessage("POS最低消费金额1元.", "");
                    return false;
                }

                // 2. 打开串口
                if (!OpenEmvPort())
                {
                    HttpBaseHelper.Instance.ShowMessage("连接POS失败，请检查串口是否正确？", "");
                    return false;
                }
                // Amount in cents, floored and zero-padded to 12 digits: "12.345" gives 1234.5,
                // which floors to "000000001234". Converting to decimal before multiplying keeps
                // binary rounding of the double out of the product.
                var moneyStr = ((long)Math.Floor((decimal)tempmoney * 100)).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(12, '0');
                //3. 进行消费
                eMvpost = new EMVPos(serialPort);
                // The handler is attached only while sale runs, so sale must raise ProcessEvent
                // before returning. Only that handler moves _isConsumed off 0 and ends the polling
                // below.
                eMvpost.ProcessEvent += eMvpost_ProcessEvent;
                eMvpost.sale(moneyStr);
                eMvpost.ProcessEvent -= eMvpost_ProcessEvent;
                // Polls once a second and blocks the calling thread until the result is known.
                while (_isConsumed == 0)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                return _isConsumed == 1;

            }
            catch (Exception ex)
            {
                HttpBaseHelper.Instance.ShowMessage("消费失败：" + ex.Message, "");
                return false;
            }
            finally
            {
                // Runs after a result is returned or an exception is caught, so the port is
                // released in every case.
                CloseEmvPort();
            }
        }

        void eMvpost_ProcessEvent(object sender, PosCustomEventArgs args)
        {
            // 打印消费凭条
            var msgDic = new Dictionary<int, string>();
            // Code "00" counts as success: the terminal prints its own slip with the product name
            // and _isConsumed becomes 1. Any other code sets 2.
            if ("00".Equals(args.Code))
            {
                HttpBaseHelper.Instance.ShowMessage(args.Tip, "");

                eMvpost = (EMVPos)sender;
                // 打印消费凭证
                eMvpost.Print(BackStageService.SystemConfig.CurrentConfig.ProductName);
                _isConsumed = 1;
                HttpBaseHelper.Instance.ShowMessage(args.Tip, "");
            }
            else
            {
                _isConsumed = 2;

                // Fewer than 45 fields means only the tip is shown. Otherwise each hex field is
                // decoded as GBK and keyed from 1, so msgDic[n] is field n, and the slips print
                // the sale as failed.
                if (args.Content.Length < 45)
                {
                    HttpBaseHelper.Instance.ShowMessage(args.Tip, "");

                }
                else
                {
                    for (int i = 0; i < args.Content.Length; i++)
                    {
                        msgDic.Add(i + 1, Encoding.GetEncoding("GBK").GetString(EMVPos.hex2byte(args.Content[i])));
                    }

                    var posInfoStr = new StringBuilder();
                    posInfoStr.AppendLine(@"<s:14>  交易失败</s>");
                    posInfoStr.AppendLine(@"商户名称：" + SystemValue.MerchantName);
                    // Slip lines take fields by msgDic key: 2 and 3 give the merchant and terminal
                    // numbers, 29 the issuer, 9 the card, and 14, 17 and 13 the voucher, reference
                    // and batch numbers.
                    posInfoStr.AppendLine(@"商户编号：" + msgDic[2]);
                    posInfoStr.AppendLine(@"终端编号：" + msgDic[3]);
                    posInfoStr.AppendLine(@"发卡行：" + msgDic[29]);
                    var cardStr = msgDic[9];
                    // Card numbers longer than 6 characters keep the first 6 and last 4; for
                    // example, 1234567890123456 prints as 123456******3456.
                    if (cardStr.Length > 6)
                    {
                        cardStr = msgDic[9].Substring(0, 6) + @"******" + msgDic[9].Substring((msgDic[9].Length - 4), 4);
                    }
                    posInfoStr.AppendLine(@"卡号：" + cardStr);
                    posInfoStr.AppendLine(@"交易类型：消费");
                    posInfoStr.AppendLine(@"交易凭证号：" + msgDic[14]);
                    posInfoStr.AppendLine(@"参考号：" + msgDic[17]);
                    posInfoStr.AppendLine(@"交易批次号：" + msgDic[13]);
                    // Field 15 is read as MMddHHmmss in five 2-character parts, with the year
                    // taken from the local clock: 0315142530 prints as year/03/15 14:25:30. Fewer
                    // than 10 characters makes Substring throw.
                    posInfoStr.AppendLine(String.Format(@"交易日期：{0}/{1}/{2} {3}:{4}:{5}", DateTime.Now.Year, msgDic[15].Substring(0, 2), msgDic[15].Substring(2, 2), msgDic[15].Substring(4, 2), msgDic[15].Substring(6, 2), msgDic[15].Substring(8, 2)));
                    double tempmoney;
                    // Field 18 holds cents with leading zeros, so 000000001234 prints as 12.34.
                    double.TryParse(msgDic[18].TrimStart('0'), out tempmoney);
                    posInfoStr.AppendLine(@"交易金额：   RMB:" + (tempmoney / 100).ToString(@"N2") + "元");
                    posInfoStr.AppendLine(@"");
                    posInfoStr.AppendLine(@"#qianzi#");
                    posInfoStr.AppendLine(@"_____________________________");
                    posInfoStr.AppendLine(@"（提示：#name#保留）");
                    posInfoStr.AppendLine(@"");
                    posInfoStr.AppendLine(@"");
                    posInfoStr.AppendLine(@"");
                    posInfoStr.AppendLine(@"");
                    // Two slips come from one template. The first removes the signature
                    // placeholder and fills in the merchant-copy label, and the second inserts a
                    // cardholder signature line and the cardholder-copy label.
                    for (var i = 0; i < 2; i++)
                    {
                        var printMsg = i == 0 ? posInfoStr.ToString().Replace("#qianzi#", string.Empty).Replace("#name#", "商户") : posInfoStr.ToString().Replace("#qianzi#", "持卡人签字：_________________").Replace("#name#", "持卡人");
                        // Each slip goes to the configured printer as a driver print job of width
                        // 80, and the print service is disposed after each copy.
                        var task = new TaskDTO()
                        {
                            Content = printMsg,
                            Id = 0,
                            Width = 80,
                            PrintType = 1,
                            Ip = ConfigManager.Instance.Config.PrinterName
                        };
                        // 打印消费小票

                        using (var print = new PrintDriveService(0))
                        {
                            print.PrintByDriver(task);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
