using System.IO;
using System.Reflection;
using LorveZo.Tool.Config;
using Xunit;

namespace QUADETRA.Tests.Tool
{
    // Every test class of these parts runs in this one collection: they share the process-wide
    // ConfigManager (loaded lazily on first read) and UrlPathInfo singletons.
    [Collection("LocalConfig")]
    public class ConfigManagerTests
    {
        [Fact]
        public void SaveThenLoad_ReadsBackTheSavedValues()
        {
            var cm = ConfigManager.Instance;
            cm.Config.PrinterName = "前台打印机";
            cm.Config.SnackSerialNum = 7;
            cm.SaveConfig();

            cm.Config.PrinterName = "changed in memory";
            cm.Config.SnackSerialNum = 1;
            cm.LoadConfig();

            Assert.Equal("前台打印机", cm.Config.PrinterName);
            Assert.Equal(7, cm.Config.SnackSerialNum);
        }

        [Fact]
        public void Load_FallsBackToBackup_AndRebuildsAFileThatCannotBeRead()
        {
            var cm = ConfigManager.Instance;
            cm.Config.PrinterName = "backup";
            cm.SaveConfig();
            // The file the singleton was created with (it follows the working directory of that moment).
            var main2 = (string)typeof(ConfigManager).GetField("_configFileFullName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cm);
            File.Delete(main2);

            cm.Config.PrinterName = "lost";
            cm.LoadConfig();
            Assert.Equal("backup", cm.Config.PrinterName);

            // A main file that is not XML is replaced by a rebuilt config that keeps the values held.
            File.WriteAllText(main2, "not xml");
            cm.LoadConfig();
            Assert.Equal("backup", cm.Config.PrinterName);
            Assert.Contains("<PrinterName>backup</PrinterName>", File.ReadAllText(main2));
        }
    }
}
