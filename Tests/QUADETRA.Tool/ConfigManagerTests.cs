/*
 * Tests the ConfigManager singleton's save and load cycle, its recovery from a missing or non-XML
 * main file, and SysUpgrade.UnZip. Each config test saves, then changes memory or the file, then
 * reloads or reads. Reflection reads the private file path and clears the loaded config. The
 * singleton outlives each test, so every test sets the values it asserts before saving.
 */
using System.IO;
using System.Reflection;
using System.Text;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using SharpCompress.Writers;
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

            // Changing memory after saving proves that LoadConfig really rereads the file.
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
            // With the main file gone, LoadConfig must use the backup copy that SaveConfig also
            // wrote, so "backup" replaces "lost".
            File.Delete(main2);

            cm.Config.PrinterName = "lost";
            cm.LoadConfig();
            Assert.Equal("backup", cm.Config.PrinterName);

            // A main file that is not XML is replaced by a rebuilt config that keeps the values held.
            File.WriteAllText(main2, "not xml");
            cm.LoadConfig();
            Assert.Equal("backup", cm.Config.PrinterName);
            // The rebuilt main file must hold the value from the backup, not the invalid text.
            Assert.Contains("<PrinterName>backup</PrinterName>", File.ReadAllText(main2));
        }

        [Fact]
        public void FirstLoad_TakesTheBackup_WhenTheMainFileCannotBeRead()
        {
            var cm = ConfigManager.Instance;
            cm.Config.PrinterName = "厨房打印机";
            cm.SaveConfig();
            var main = (string)typeof(ConfigManager).GetField("_configFileFullName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cm);
            File.WriteAllText(main, "not xml");
            // As at start: nothing is loaded yet.
            typeof(ConfigManager).GetField("emt_Config", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cm, null);

            // Reading Config with nothing loaded triggers the lazy load, which must skip the
            // broken main file and take the backup.
            Assert.Equal("厨房打印机", cm.Config.PrinterName);
        }

        [Fact]
        public void UnZip_ReplacesAFolderThatHoldsFiles()
        {
            // The test starts from a fresh temp folder that already holds publish/old.txt, so
            // UnZip has to replace a folder that is not empty.
            var target = Path.Combine(Path.GetTempPath(), "quadetra_upgrade_test");
            if (Directory.Exists(target)) Directory.Delete(target, true);
            Directory.CreateDirectory(Path.Combine(target, "publish"));
            File.WriteAllText(Path.Combine(target, "publish", "old.txt"), "old");
            var zip = Path.Combine(target, "publish.zip");
            using (var archive = ZipArchive.Create())
            using (var output = File.Create(zip))
            {
                // The entry path starts with publish/, matching the folder name passed to UnZip.
                archive.AddEntry("publish/new.txt", new MemoryStream(Encoding.UTF8.GetBytes("new")), true);
                archive.SaveTo(output, new WriterOptions(CompressionType.Deflate));
            }

            Assert.True(SysUpgrade.UnZip(new FileInfo(zip), target, "publish"));
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "publish", "new.txt")));
        }
    }
}
