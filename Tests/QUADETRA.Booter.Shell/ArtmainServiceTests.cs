using LorveZo.Tool.Config;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using QUADETRA.Tests.Common;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.BooterShell
{
    [Collection("LocalConfig")]
    public class ArtmainServiceTests
    {
        [Fact]
        public void SubMachineOnAnOlderVersionThanTheMainHostMayUpgrade()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("DROP TABLE IF EXISTS `user`");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE `user` (ip VARCHAR(50), version VARCHAR(50))");
            MySqlHelper.ExecuteNonQuery("INSERT INTO `user` (ip, version) VALUES ('127.0.0.1', '1.6.0')");
            // SystemValue is static and shared with other tests in the LocalConfig collection, so
            // its old values are saved here and put back in finally.
            var isMainHost = SystemValue.IsMainHost;
            var appVersion = SystemValue.AppVersion;
            try
            {
                SystemValue.IsMainHost = false;
                SystemValue.AppVersion = "1.5.10";
                Assert.True(ArtmainService.CanSubMachineUpgrade());

                // Equal versions: 1.6.0 against the stored 1.6.0 gives no upgrade.
                SystemValue.AppVersion = "1.6.0";
                Assert.False(ArtmainService.CanSubMachineUpgrade());
            }
            finally
            {
                SystemValue.IsMainHost = isMainHost;
                SystemValue.AppVersion = appVersion;
                // The user table is dropped again so later tests start without it.
                MySqlHelper.ExecuteNonQuery("DROP TABLE IF EXISTS `user`");
            }
        }
    }
}
