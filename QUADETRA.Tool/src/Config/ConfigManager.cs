/*
 * Loads, defaults and saves the application settings as one XML-serialized ConfigElement, kept in
 * LorveZoConfig.xml in the current directory with a single backup copy beside it. Callers reach it
 * through the lazily created Instance. The first read of Config calls LoadConfig, which
 * deserializes the main file or the backup and fills in missing nullable flags, or builds defaults
 * when neither file exists. Every save goes through CreateConfig: it rebuilds the held settings in
 * InitConfig, writes the main file and copies it over the backup, and restores the main file from
 * the backup if writing fails. The remaining classes are the serialized setting types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.Config
{

    /// <summary>
    /// Process-wide holder of the current settings; emt_Config is the one shared state, read by
    /// Config and replaced by ReadConfig and InitConfig, and only the creation of the instance is
    /// done under a lock.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Lock object used only by the double-checked creation in Instance.
        /// </summary>
        private static readonly object ObjRoot = new object();
        private static ConfigManager instance;


        private readonly string _configFileFullName;
        private readonly string _configFileBackupName;

        /// <summary>
        /// Null until the first load; after ReadConfig or InitConfig it holds the settings object
        /// that later saves serialize.
        /// </summary>
        private ConfigElement emt_Config;

        #region 构造函数

        private ConfigManager()
        {
            // Both paths are fixed when the singleton is built, from the working directory at that
            // moment, so a later directory change does not move the files; the backslash separator
            // ties them to Windows paths.
            _configFileFullName = string.Format(@"{0}\LorveZoConfig.xml", Environment.CurrentDirectory);
            _configFileBackupName = string.Format(@"{0}\LorveZoConfig_bkup.xml", Environment.CurrentDirectory);
        }

        #endregion

        #region 单实例

        public static ConfigManager Instance
        {
            get
            {
                // Double-checked creation: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock stops two threads that both saw null
                // from building two instances.
                if (instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ConfigManager();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion

        #region 接口

        /// <summary>
        /// 配置信息
        /// </summary>
        public ConfigElement Config
        {
            // The first access reads or creates the file; later accesses return the held object,
            // so edits made through it stay in memory until SaveConfig writes them.
            get
            {
                if (emt_Config == null)
                {
                    LoadConfig();
                }
                return emt_Config;
            }
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void LoadConfig()
        {
            // Either file is enough to attempt a read, because ReadConfig falls back to the backup
            // when the main file is missing; default settings are built and written only when both
            // are absent.
            if (File.Exists(_configFileFullName) || File.Exists(_configFileBackupName))
            {
                ReadConfig();
            }
            else
            {
                CreateConfig();
            }
        }
        #endregion

        #region 内部操作
        /// <summary>
        /// 读取配置文件
        /// </summary>
        private void ReadConfig(bool fromBackup = false)
        {
            // Declared outside the try so the catch can tell whether the failed read was of the
            // main file, in which case a backup attempt is still possible.
            string readConfigName = null;
            try
            {
                // 当前配置文件被删掉可能性不大，但为了增强可靠性，预判标记使用备份文件
                readConfigName = File.Exists(_configFileFullName) && !fromBackup ? _configFileFullName : _configFileBackupName;


                // The main file is read unless it is missing or fromBackup is set. For example,
                // with the main file missing and the backup present, the backup is read, and the
                // main file is not recreated by a successful read.
                using (var read = new StreamReader(File.OpenRead(readConfigName)))
                {
                    // XmlSerializer builds the object through ConfigElement's parameterless
                    // constructor, so elements missing from the file keep that constructor's
                    // values, while missing nullable flags stay null and are filled below.
                    var xmlSer = new XmlSerializer(typeof(ConfigElement));
                    var configObj = xmlSer.Deserialize(read);
                    ConfigElement config = configObj as ConfigElement;
                    if (config != null)
                    {
                        emt_Config = config;

                        // Nullable flags tell a file that lacks a flag apart from one that stored
                        // false. Each missing flag gets its default here, e.g. IsShowRemarkBox
                        // missing gives true and IsAutoCleanDesk missing gives false. InitConfig
                        // later reads several of these with .Value, so it depends on them being
                        // set here.
                        if(!config.IsShowRemarkBox.HasValue)
                        {
                            config.IsShowRemarkBox = true;
                        }

                        if (config.ApiDomainName == null)
                        {
                            config.ApiDomainName = "https://api.example";
                        }

                        if(!config.IsSendRedbag.HasValue)
                        {
                            config.IsSendRedbag = true;
                        }

                        if(!config.IsPrintPreCheckoutQR.HasValue)
                        {
                            config.IsPrintPreCheckoutQR = true;
                        }

                        if (!config.IsAutoCleanDesk.HasValue)
                        {
                            config.IsAutoCleanDesk = false;
                        }

                        if(!config.IsPrintBySequence.HasValue)
                        {
                            config.IsPrintBySequence = true;
                        }
                        if(!config.EnableDishWaiterRelation.HasValue)
                        {
                            config.EnableDishWaiterRelation = false;
                        }
                        if (!config.IsInElemeOrderingMode.HasValue)
                        {
                            config.IsInElemeOrderingMode = false;
                        }

                        // When the element is absent, the value is chosen by CheckWebAppManner,
                        // which looks for the module line in the bundled httpd.conf.
                        if (config.WebAppManner == null)
                        {
                            if (CheckWebAppManner())
                            {
                                config.WebAppManner = "1";//CSharp方式
                            }
                            else
                            {
                                config.WebAppManner = "0";//PHP方式
                            }
                        }
                        else
                        {
                            string flag = config.WebAppManner;
                            // A stored "0" is raised to "1" when the module line is found, but a
                            // stored "1" is kept even if it is not found, so this step only moves
                            // the value toward "1".
                            if (CheckWebAppManner() && flag == "0")
                            {
                                config.WebAppManner = "1"; //CSharp方式
                            }
                        }
                    }
                }

                //可能以前没有更新该字段
                if (string.IsNullOrEmpty(emt_Config.MySqlUpdateCommand))
                {
                    // This runs after the using block whatever the cast produced; if emt_Config is
                    // still null here, the access throws and the catch below handles it like any
                    // other read error.
                    emt_Config.MySqlUpdateCommand = string.Format(@"""{0}\MiroVelServiceTemp\websever\php\php.exe"" ""{0}\MiroVelServiceTemp\csharpphp\webapp\Console\cake.php"" install", Environment.CurrentDirectory);
                }
            }
            catch (Exception ee)
            {
                SysLogsManager.Instance.AddLogs("ReadConfig 错误：" + ee.Message);
                // The retry is made only when the failed read was of the main file, so the nested
                // call, which reads the backup, cannot recurse again and the depth is at most one.
                if (readConfigName == _configFileFullName && File.Exists(_configFileBackupName))
                {
                    ReadConfig(true);
                }
                // A main file that cannot be read is first answered from the backup; the settings
                // are then rebuilt from whatever config is held, with defaults for the rest, and
                // both files are rewritten.
                CreateConfig();
            }
        }

        /// <summary>
        /// Reports whether the bundled Apache configuration has a line containing the PHP module
        /// file name, scanning line by line and stopping at the first match. With bolSave true, a
        /// match also sets WebAppManner to "1" on the held settings. A missing file gives false,
        /// and a read error is swallowed, returning whatever was found before it.
        /// </summary>
        public bool  CheckWebAppManner(bool bolSave=false)
        {
            //在Apache配置文件中搜索php5apache2_2.dll模块的加载语句
            string webAppType = @"php5apache2_2.dll";
            string filename = string.Format(@"{0}\MiroVelServiceTemp\websever\apache\conf\httpd.conf", Environment.CurrentDirectory);
            if (!File.Exists(filename))
            {
                return false;
            }
            else
            {
                StreamReader sr = null;
                bool bolHasPhpApache = false;
                try
                {
                    sr = File.OpenText(filename);
                    string str = string.Empty;
                    while ((str = sr.ReadLine()) != null)
                    {
                        if (str.Contains(webAppType))
                        {
                            bolHasPhpApache = true;
                            break;
                        }
                    }
                    if (bolHasPhpApache && bolSave)
                    {
                        emt_Config.WebAppManner = "1";
                    }
                }
                catch
                {
                }
                finally
                {
                    // Closing in finally releases the file handle on the match-and-break path and
                    // on the error path alike.
                    if (sr != null) sr.Close();
                }
                return bolHasPhpApache ;
            }
        }

        /// <summary>
        /// Replaces emt_Config with a fresh ConfigElement that copies each kept setting from the
        /// current one, or uses defaults when there is none: for example Address "localhost",
        /// IsPrintRecharge "1" and LogoCompressPercent 0.8. A few values are recomputed on each
        /// call instead of copied: the server port, the MySQL update command and WebAppManner.
        /// </summary>
        private void InitConfig()
        {
            var serverAddress = emt_Config != null ? emt_Config.Server.Address : "localhost";
            string voiceSetting = emt_Config != null ? emt_Config.VoiceSetting : string.Empty;
            string guid = emt_Config != null ? emt_Config.GUID : string.Empty;
            HardwarePort hwPort = emt_Config != null && emt_Config.HardwarePort != null
                ? emt_Config.HardwarePort
                : new HardwarePort();
            int dzcType = emt_Config != null ? emt_Config.DZCType : 0;
            IconSize deskSize = emt_Config != null && emt_Config.DeskSize != null
                ? emt_Config.DeskSize
                : new IconSize();
            IconSize goodSize = emt_Config != null && emt_Config.GoodsSize != null
                ? emt_Config.GoodsSize
                : new IconSize();
            string isPrintRecharge = emt_Config != null ? emt_Config.IsPrintRecharge : "1";
            string isPrintReservation = emt_Config != null ? emt_Config.IsPrintReservation : "1";
            var isPrintHallAddGoods = (emt_Config != null && emt_Config.IsPrintHallAddGoods.HasValue)
                ? emt_Config.IsPrintHallAddGoods
                : true;
            int snackSerialNum = emt_Config != null ? emt_Config.SnackSerialNum : 0;
            bool isDebugMode = emt_Config != null && emt_Config.IsDebugMode;
            bool isApacheUnzipOk = emt_Config != null && emt_Config.IsApacheUnzipOk;
            string printerName = emt_Config != null ? emt_Config.PrinterName : string.Empty;

            // With no config, the true-by-default flags use "== null ||" and the false-by-default
            // flags use "!= null &&". With a config present, .Value needs the flag to be non-null,
            // which ReadConfig ensures for these flags after a load.
            bool isShowremarkBox = emt_Config == null || emt_Config.IsShowRemarkBox.Value;
            bool isSendRedbag = emt_Config == null || emt_Config.IsSendRedbag.Value;
            bool enableDishWaiterRelation = emt_Config != null && emt_Config.EnableDishWaiterRelation.Value;

            bool isPrintPreCheckoutMenu = emt_Config == null || emt_Config.IsPrintPreCheckoutQR.Value;
            bool isAutoCleanDesk = emt_Config != null && emt_Config.IsAutoCleanDesk.Value;
            bool isPrintBySequence = emt_Config == null || emt_Config.IsPrintBySequence.Value;

            string elemeShopId = emt_Config != null ? emt_Config.ElemeShopId : "";
            // These two flags handle a null value in place: a null config or a null
            // IsRealElemeEnvironment gives true, and a null IsDeleteUploadDataEnabled gives false.
            var isRealElemeEnvironment = (emt_Config == null || !emt_Config.IsRealElemeEnvironment.HasValue)
                ? true
                : emt_Config.IsRealElemeEnvironment;
            var isDeleteUploadDataEnabled = (emt_Config == null || !emt_Config.IsDeleteUploadDataEnabled.HasValue)
                ? false
                : emt_Config.IsDeleteUploadDataEnabled;
            bool showSetShopOpen = emt_Config != null && emt_Config.IsShowSetShopOpen;

            bool isAgreePayDoc = emt_Config != null && emt_Config.IsAgreePayDoc;

            bool isRelationTableInitialized = emt_Config != null && emt_Config.IsRelationTableInitialized;

            string showedCategories = (emt_Config != null && emt_Config.ShowedCategories != null)
                ? emt_Config.ShowedCategories
                : string.Empty;

            string apiDomainName = (emt_Config != null && !string.IsNullOrEmpty(emt_Config.ApiDomainName))
                ? emt_Config.ApiDomainName
                : "https://api.example";

            // 0.8 applies only when there is no config at all; a loaded file without this element
            // yields decimal's default of 0, which is then kept.
            decimal logoCompressPercent = emt_Config != null
                ? emt_Config.LogoCompressPercent
                : 0.8m;
            // The initializer reads emt_Config again for IsInElemeOrderingMode, and that still
            // refers to the old object because the field is assigned only after the whole
            // initializer has run. Server keeps only the address, and its port is set to 6380 on
            // each rebuild. WebAppManner is taken only from CheckWebAppManner here, so a saved "1"
            // becomes "0" when the module line is absent, unlike in ReadConfig.
            emt_Config = new ConfigElement
            {
                GUID = guid,
                SnackSerialNum = snackSerialNum,
                IsDebugMode = isDebugMode,
                IsApacheUnzipOk = isApacheUnzipOk,
                HardwarePort = hwPort,
                DZCType = dzcType,
                DeskSize = deskSize,
                GoodsSize = goodSize,
                IsShowRemarkBox = isShowremarkBox,
                IsSendRedbag = isSendRedbag,
                EnableDishWaiterRelation = enableDishWaiterRelation,
                ElemeShopId = elemeShopId,
                IsRealElemeEnvironment = isRealElemeEnvironment,
                IsDeleteUploadDataEnabled = isDeleteUploadDataEnabled,
                IsShowSetShopOpen=showSetShopOpen,
                IsAgreePayDoc =isAgreePayDoc,
                IsRelationTableInitialized = isRelationTableInitialized,
                IsPrintPreCheckoutQR= isPrintPreCheckoutMenu,
                IsAutoCleanDesk= isAutoCleanDesk,
                IsPrintBySequence=isPrintBySequence,
                IsInElemeOrderingMode = emt_Config != null && emt_Config.IsInElemeOrderingMode == true,
                Server = new LinkServerAddress
                {
                    Address = serverAddress,
                    Port = 6380
                },
                MySqlUpdateCommand = string.Format(@"""{0}\MiroVelServiceTemp\websever\php\php.exe"" ""{0}\MiroVelServiceTemp\csharpphp\webapp\Console\cake.php"" install", Environment.CurrentDirectory),
                 VoiceSetting = voiceSetting,
                IsPrintRecharge = isPrintRecharge,
                IsPrintReservation = isPrintReservation,
                IsPrintHallAddGoods = isPrintHallAddGoods,
                PrinterName = printerName,
                WebAppManner = (CheckWebAppManner()) ? "1" : "0",
                ShowedCategories = showedCategories,
                ApiDomainName= apiDomainName,
                LogoCompressPercent =logoCompressPercent
            };

        }

        /// <summary>
        /// 创建配置文件
        /// </summary>
        private void CreateConfig()
        {
            // InitConfig runs first, so the written object is a new one; a caller still holding
            // the previous ConfigElement from Config is holding a copy that later saves will not
            // see.
            InitConfig();
            try
            {
                // FileMode.Create truncates an existing main file, so a failure mid-write can
                // leave it partial, and the catch then restores it from the backup.
                using (var write = new StreamWriter(File.Open(_configFileFullName, FileMode.Create, FileAccess.Write)))
                {
                    var xmlSer = new XmlSerializer(typeof (ConfigElement));
                    xmlSer.Serialize(write, emt_Config);
                    write.Flush();
                }

                //限制配置文件的备份数量为1个,增加机会保证文件主体的正确
                if (File.Exists(_configFileBackupName))
                {
                    // The old backup is removed first because File.Copy without overwrite throws
                    // when the target exists; once the copy succeeds, the backup matches the main
                    // file just written.
                    File.Delete(_configFileBackupName);
                }
                File.Copy(_configFileFullName, _configFileBackupName);
            }
            catch (Exception ee)
            {
                SysLogsManager.Instance.AddLogs("CreateConfig 错误：" + ee.Message);
                // 有可能错误发生点位于主配置文件，如果备份文件存在，抹除主文件，复制备份回去
                if (File.Exists(_configFileFullName) && File.Exists(_configFileBackupName))
                {
                    // The main file is deleted only when a backup exists to replace it, and the
                    // backup is then copied back, so the main file returns to the backed-up
                    // settings; with no backup the main file is left as it is.
                    File.Delete(_configFileFullName);
                }
                if (File.Exists(_configFileBackupName))
                {
                    File.Copy(_configFileBackupName, _configFileFullName);
                }
            }
        }

        /// <summary>
        /// 将当前配置写入到文件中
        /// </summary>
        public void SaveConfig()
        {
            CreateConfig();
        }

        /// <summary>
        /// 返回语音配置设置
        /// </summary>
        /// <returns></returns>
        public bool GetVoiceSetting(AutoVoiceEnum voiceType)
        {
            // A null VoiceSetting means every voice prompt is treated as enabled.
            if (this.Config.VoiceSetting == null)
                return true;

            bool isopen = false;

            //AutoRecallDishName,true;AutoAddDishAnnouncer,true;AutoFinishedDishAnnouncer,true;AutoNewGuestSound,true;AutoRepeatedPrintSound,true;AutoReminderSound,true;AutoRepeatedPrintSound,false;AutoReminderSound,false
            string[] itemkv = this.Config.VoiceSetting.Split(';');
            //实际上对相同的项存储了多次，取最后一次设置
            Dictionary<string, bool> kv = new Dictionary<string, bool>();
            // The string holds ';'-separated "name,bool" pairs, and entries without exactly one
            // comma are skipped. Assigning through the indexer lets a repeated name overwrite the
            // earlier one, e.g. "AutoReminderSound,true;AutoReminderSound,false" gives false for
            // AutoReminderSound.
            foreach (var pair in itemkv.Select(item => item.Split(','))
                                       .Where(s => s.Length == 2))
            {
                // Convert.ToBoolean accepts only "true" or "false" in any letter case and throws
                // FormatException for other text, which is not caught in this method.
                kv[pair[0]] = Convert.ToBoolean(pair[1]);
            }
            if (kv.Any())
            {
                // The enum member name is the lookup key. A name missing from the string leaves
                // isopen false, so an unlisted prompt counts as off while a null setting counts as
                // on.
                kv.TryGetValue(voiceType.ToString(), out isopen);
            }
            return isopen;
        }

        #endregion
    }


    ///<summary>
    ///配置文档
    ///</summary>
    public class ConfigElement
    {
        /// <summary>
        /// These defaults also apply when XmlSerializer creates the object before reading a file,
        /// so they remain for any size element the file lacks.
        /// </summary>
        public ConfigElement()
        {
            DeskSize = new IconSize
            {
                IconHeight = 110,
                IconWidth = 110,
                IconFontSize = 20,
                PageSize = 99
            };
            GoodsSize = new IconSize
            {
                IconHeight=105,
                IconWidth=105,
                IconFontSize=16,
                PageSize=99
            };
            // Makes a missing IsRealElemeEnvironment element deserialize as true instead of null.
            IsRealElemeEnvironment = true;
        }

        /// <summary>
        /// API服务域名称
        /// </summary>
        public string ApiDomainName { get; set; }
        /// <summary>
        /// 运行App的方式：PHP式、CSHARP方式（0/1）
        /// </summary>
        public string WebAppManner { get; set; }

        public string MySqlUpdateCommand { get; set; }

        public string GUID { get; set; }

        /// <summary>
        /// 零食柜序号
        /// </summary>
        public int SnackSerialNum { get; set; }

        public bool IsDebugMode { get; set; }


        public bool IsApacheUnzipOk { get; set; }

        /// <summary>
        /// Null marks a value missing from the file; ReadConfig replaces it with a default, while a
        /// stored false stays false.
        /// </summary>
        public bool? IsShowRemarkBox { get; set; }

        public bool? IsSendRedbag { get; set; }

        public bool? EnableDishWaiterRelation { get; set; }
        public string ElemeShopId { get; set; }
        /// <remarks/>
        public HardwarePort HardwarePort { get; set; }

        /// <summary>
        /// Only Address survives a save; InitConfig writes Port as 6380 whatever value was loaded.
        /// </summary>
        public LinkServerAddress Server { get; set; }

        ///<summary>
        ///语音提示设置
        ///</summary>
        public string VoiceSetting { get; set; }
        ///<summary>
        ///柜台充值打印: 0  打印 1不打印
        ///</summary>
        public string IsPrintRecharge { get; set; }

        ///<summary>
        ///预约开台打印:0 不打印 1 打印
        ///</summary>
        public string IsPrintReservation { get; set; }

        ///<summary>
        ///预付款打印
        ///</summary>
        public string PrinterName { get; set; }


        /// <summary>
        /// 餐厅界面边框尺寸
        /// </summary>
        public IconSize DeskSize { get; set; }

        /// <summary>
        /// 酒坊边框尺寸
        /// </summary>
        public IconSize GoodsSize { get; set; }

        /// <summary>
        /// 当前选择饿了么环境：测试/真实（17:00切换）
        /// </summary>
        public bool? IsRealElemeEnvironment { get; set; }

        /// <summary>
        /// 是否同意删除尚未上传的数据
        /// </summary>
        public bool? IsDeleteUploadDataEnabled { get; set; }

        /// <summary>
        /// 看听即付，新增商品消费时是否打印附言
        /// </summary>
        public bool? IsPrintHallAddGoods { get; set; }

        public string ShowedCategories { get; set; }


        public bool IsShowSetShopOpen { get; set; }

        public bool IsAgreePayDoc { get; set; }

        public bool IsRelationTableInitialized { get; set; }

        public bool? IsPrintPreCheckoutQR { get; set; }

        //清台时自动提示打印账单
        public bool? IsAutoCleanDesk { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is 0 unless the file or InitConfig supplies a value.
        /// </summary>
        public decimal LogoCompressPercent { get; set; }
        public bool? IsPrintBySequence { get; set; }

        /// <summary>
        /// 是否处于饿了么开放平台接单模式
        /// </summary>
        public bool? IsInElemeOrderingMode { get; set; }

        /// <summary>
        /// 点菜器的ComPort项,不对应字段
        /// </summary>
        public int DZCType { get; set; }
    }


    /// <remarks/>
    public class IconSize
    {
        /// <summary>
        /// These match DeskSize's defaults. InitConfig falls back to a new IconSize for a missing
        /// GoodsSize too, so goods icons then get 110 instead of the 105 set in ConfigElement's
        /// constructor.
        /// </summary>
        public IconSize()
        {
            IconHeight = 110;
            IconWidth = 110;
            IconFontSize = 20;
            PageSize = 99;
        }

        /// <remarks/>
        public int IconHeight { get; set; }

        /// <remarks/>
        public int IconWidth { get; set; }

        /// <remarks/>
        public int IconFontSize { get; set; }

        /// <remarks/>
        public int PageSize { get; set; }
    }

    /// <remarks/>
    public class LinkServerAddress
    {
        /// <remarks/>
        public string Address { get; set; }

        /// <remarks/>
        public int Port { get; set; }
    }
    /// <remarks/>
    public class HardwarePort
    {
        /// <remarks/>
        public string CustomerShowPort { get; set; }

        /// <remarks/>
        public string PhonePort { get; set; }

        /// <remarks/>
        public string DCBPort { get; set; }

        /// <remarks/>
        public string DCBPortType { get; set; }

        /// <remarks/>
        public string DCBStation { get; set; }

        /// <remarks/>
        public string DZCPort { get; set; }

        /// <remarks/>
        public bool DCBAutoOrderPrint { get; set; }

        /// <remarks/>
        public bool DCBAutoStart { get; set; }

        /// <remarks/>
        public bool DCBCheckoutOrder { get; set; }

        /// <remarks/>
        public int DCBCount { get; set; }

        /// <remarks/>
        public string PosPort { get; set; }
    }
}
