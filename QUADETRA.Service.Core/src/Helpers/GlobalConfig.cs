/*
 * Holds process-wide settings: on creation it loads the appSettings section of a server.config
 * file found relative to the executable's folder, and on Init it builds cloud endpoint URLs from
 * single settings. Instance returns the one object, created by a static field initializer, so the
 * file is read once per process, before the class can be used. Init is a separate step: until it
 * is called every endpoint property is null, and calling it again reassigns them. A missing file
 * fails the type's initialization, while failures inside Init are only logged.
 */
#region
using System;
using System.Configuration;
using System.IO;
#endregion

namespace LorveZo.Service.Core.Helpers
{
    public class GlobalConfig
    {
        /// <summary>
        /// The constructor is private, so _instance is the only object. Because it loads the file,
        /// AppSettingsCollection is already filled when Instance first returns.
        /// </summary>
        private GlobalConfig()
        {
            InitAppSetting();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitAppSetting()
        {
            // 先实例化配置文件，才能初始化_appSettingsCollection变量的值
            string serverConFile = Path.Combine(Path.GetFullPath(Path.Combine(ExeDir, "..")), "config", "server.config");
            // The path resolves against the parent of the executable folder. A BaseDirectory of
            // C:\svc\bin\ gives C:\svc\config\server.config.
            if (!File.Exists(serverConFile))
            {
                // The fallback cuts ExeDir at its last backslash. BaseDirectory normally ends with
                // a separator, so only that trailing one is removed. For example, C:\svc\bin\
                // becomes C:\svc\bin, and the file is then looked for at
                // C:\svc\bin\config\server.config, inside the executable folder rather than its
                // parent.
                serverConFile = string.Format("{0}\\config\\{1}", ExeDir.Substring(0, ExeDir.LastIndexOf("\\")),
                "server.config");
                if (!File.Exists(serverConFile))
                {
                    // This is thrown from the constructor, which runs inside the static
                    // initializer of _instance. The caller therefore sees a
                    // TypeInitializationException that wraps it, and every later use of
                    // GlobalConfig in the process fails the same way.
                    throw new FileNotFoundException(string.Format("找不到配置文件:{0}", serverConFile));
                }
            }
            var exeMap = new ExeConfigurationFileMap
            {
                ExeConfigFilename = serverConFile
            };
            // ConfigurationUserLevel.None opens the mapped file with no per-user configuration
            // layered on top.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeMap, ConfigurationUserLevel.None);
            var setting = (AppSettingsSection)config.GetSection("appSettings");
            // Only the appSettings section is kept; other sections of the file are not read here.
            _appSettingsCollection = setting.Settings;
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static GlobalConfig Instance
        {
            get
            {
                return _instance;
            }
        }

        static GlobalConfig _instance = new GlobalConfig();
        /// <summary>
        /// Assigned only by InitAppSetting, which runs once from the constructor.
        /// </summary>
        KeyValueConfigurationCollection _appSettingsCollection;

        /// <summary>
        /// 配置内容，如果未加载，请先实例化
        /// </summary>
        public KeyValueConfigurationCollection AppSettingsCollection
        {
            get
            {
                return _appSettingsCollection;
            }
        }
        public string ExeParentDir
        {
            get
            {
                // Resolved against the process's current directory, not ExeDir, so the two can
                // point to different places when the process starts from another working
                // directory.
                return Path.GetFullPath("..\\");
            }
        }
        public string ExeDir
        {
            get
            {
                // Normally ends with a directory separator, which decides how much the fallback in
                // InitAppSetting cuts off.
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        /// <summary>
        /// 多少米以内包房转视频
        /// </summary>
        public double NearVideoRadius { private set; get; }

        /// <summary>
        /// 获取云端接口URL头
        /// </summary>
        public string CloudServiceIp { get; private set; }

        /// <summary>
        /// 获取云端接口URL头
        /// </summary>
        public string CloudIp { get; private set; }

        /// <summary>
        /// 登录接口
        /// </summary>
        public string LoginApi { get; private set; }

        /// <summary>
        /// 房间接口
        /// </summary>
        public string RoomApi { get; private set; }
        /// <summary>
        /// 包房座位接口
        /// </summary>
        public string SeatApi { get; private set; }
        /// <summary>
        /// 商家接口
        /// </summary>
        public string MerchantsApi { get; private set; }
        /// <summary>
        /// 虚拟座位接口
        /// </summary>
        public string VirtualSeatApi { get; private set; }
        /// <summary>
        /// 管理员接口
        /// </summary>
        public string AdminersApi { get; private set; }
        /// <summary>
        /// RootFeature 接口
        /// </summary>
        public string RootFeatureApi { get; private set; }
        /// <summary>
        /// 会员接口
        /// </summary>
        public string MembersApi { get; private set; }

        /// <summary>
        /// 会员积分接口
        /// </summary>
        public string MemberPointApi { get; private set; }

        /// <summary>
        /// 会员等级接口
        /// </summary>
        public string MemberLevelApi { get; private set; }

        /// <summary>
        /// 优惠券接口
        /// </summary>
        public string VoucherSetApi { get; private set; }

        /// <summary>
        /// 充值优惠接口
        /// </summary>
        public string ActivityRechargeApi { get; private set; }

        /// <summary>
        /// 挂账记录接口
        /// </summary>
        public string DebtApi { get; private set; }

        /// <summary>
        /// 座位订单接口
        /// </summary>
        public string SeatOrderApi { get; private set; }

        /// <summary>
        /// 添加会员接口
        /// </summary>
        public string MemberAddApi { get; private set; }

        /// <summary>
        /// 编辑会员接口
        /// </summary>
        public string MemberEditApi { get; private set; }

        /// <summary>
        /// 更新积分接口
        /// </summary>
        public string UpdatePointApi { get; private set; }

        /// <summary>
        /// 会员充值接口
        /// </summary>
        public string MemberRechargeApi { get; private set; }

        /// <summary>
        /// 会员微信充值接口
        /// </summary>
        public string YeeBaoWeiXinPayApi { get; private set; }

        /// <summary>
        /// 会员充值记录接口
        /// </summary>
        public string MemberRechargeRecordApi { get; private set; }

        /// <summary>
        /// 设备上的会员充值验证码接口
        /// </summary>
        public string ValidCodeApi { get; private set; }

        /// <summary>
        /// 修改会员密码接口
        /// </summary>
        public string EditMemberPwdApi { get; private set; }

        public string MemberLossApi { get; private set; }

        /// <summary>
        /// 会员消费详单
        /// </summary>
        public string MemberConsumerRcordApi { private set; get; }

        public string MemberSearchApi { private set; get; }

        /// <summary>
        /// 加载配置项
        /// </summary>
        public void Init()
        {
            // A single try covers every assignment. If any setting read throws, the properties
            // assigned before it keep their new values and the rest keep their previous ones,
            // which are null on a first call.
            try
            {
                CloudServiceIp = Util.GetStringSetting("cloudServerIp");
                // Endpoints are built by plain concatenation with no separator added, so the slash
                // between base and path has to come from one of the two settings.
                LoginApi = CloudServiceIp + Util.GetStringSetting("loginApi");
                // Unlike the endpoint properties, CloudIp drops all trailing slashes and falls
                // back to a fixed base address when cloudServerIp is null or empty. In that case
                // the endpoints are still built on the empty value, since concatenating null
                // yields just the path.
                CloudIp = string.IsNullOrEmpty(CloudServiceIp) ?
                    "https://cloudapi.example" : CloudServiceIp.TrimEnd('/');
                RoomApi = CloudServiceIp + Util.GetStringSetting("roomApi");
                MerchantsApi = CloudServiceIp + Util.GetStringSetting("merchantsApi");
                VirtualSeatApi = CloudServiceIp + Util.GetStringSetting("virtualSeatApi");
                AdminersApi = CloudServiceIp + Util.GetStringSetting("adminersApi");
                RootFeatureApi = CloudServiceIp + Util.GetStringSetting("rootFeatureApi");
                MembersApi = CloudServiceIp + Util.GetStringSetting("membersApi");
                MemberPointApi = CloudServiceIp + Util.GetStringSetting("memberPointApi");
                MemberLevelApi = CloudServiceIp + Util.GetStringSetting("memberLevelApi");
                VoucherSetApi = CloudServiceIp + Util.GetStringSetting("voucherSetApi");
                ActivityRechargeApi = CloudServiceIp + Util.GetStringSetting("activiyRechargeApi");
                DebtApi = CloudServiceIp + Util.GetStringSetting("debtApi");
                SeatOrderApi = CloudServiceIp + Util.GetStringSetting("seatOrderApi");
                SeatApi = CloudServiceIp + Util.GetStringSetting("seatApi");
                MemberAddApi = CloudServiceIp + Util.GetStringSetting("memberaddApi");
                UpdatePointApi = CloudServiceIp + Util.GetStringSetting("updatePointApi");
                MemberRechargeApi = CloudServiceIp + Util.GetStringSetting("memberRechargeApi");
                YeeBaoWeiXinPayApi = CloudServiceIp + Util.GetStringSetting("YeeBaoWeiXinPayApi");
                MemberRechargeRecordApi = CloudServiceIp + Util.GetStringSetting("MemberRechargeRecordApi");
                ValidCodeApi = CloudServiceIp + Util.GetStringSetting("validCodeApi");
                EditMemberPwdApi = CloudServiceIp + Util.GetStringSetting("editMemberPwdApi");
                MemberConsumerRcordApi = CloudServiceIp + Util.GetStringSetting("MemberConsumerRcordApi");
                MemberEditApi = CloudServiceIp + Util.GetStringSetting("memberEditApi");
                MemberLossApi = CloudServiceIp + Util.GetStringSetting("memberLossApi");
                MemberSearchApi = CloudServiceIp + Util.GetStringSetting("memberSearchApi");
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so a caller of Init gets no exception and may
                // see partly filled properties.
                LogHelper.Instance.LogError("加载配置出错",ex);
              
            }
        }
    }
}
