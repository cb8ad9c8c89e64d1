using System.IO;
using System.Configuration;
using LorveZo.Service.Core.Helpers;

namespace QUADETRA.Tests.WpfClientBusiness
{
    /// <summary>
    /// Points the member cloud endpoints of GlobalConfig at a local listener. GlobalConfig loads
    /// ..\config\server.config (relative to the working directory) once; the file is written here
    /// when missing, then the base address is set in its appSettings and Init() builds the URLs.
    /// </summary>
    internal static class CloudConfig
    {
        static CloudConfig()
        {
            var file = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "..", "config", "server.config"));
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings /></configuration>");
            }
        }

        private static readonly string[] InitKeys =
        {
            "loginApi", "roomApi", "merchantsApi", "virtualSeatApi", "adminersApi", "rootFeatureApi", "membersApi",
            "memberPointApi", "memberLevelApi", "voucherSetApi", "activiyRechargeApi", "debtApi", "seatOrderApi",
            "seatApi", "memberaddApi", "updatePointApi", "memberRechargeApi", "YeeBaoWeiXinPayApi", "validCodeApi",
            "editMemberPwdApi", "memberEditApi", "memberLossApi", "memberSearchApi"
        };

        public static void PointAt(int port)
        {
            var settings = GlobalConfig.Instance.AppSettingsCollection;
            // Init stops at the first key the file lacks, so every key it reads is given.
            foreach (var key in InitKeys)
            {
                Set(settings, key, "");
            }
            Set(settings, "cloudServerIp", string.Format("http://127.0.0.1:{0}/", port));
            Set(settings, "MemberConsumerRcordApi", "member/consume");
            Set(settings, "MemberRechargeRecordApi", "member/recharge");
            GlobalConfig.Instance.Init();
        }

        private static void Set(KeyValueConfigurationCollection settings, string key, string value)
        {
            settings.Remove(key);
            settings.Add(key, value);
        }
    }
}
