/*
 * Runs two start-up steps, ZipManager and DeleteCacheFiles, and checks both the files they leave
 * and the LoadStateEventArgs they report. Each test prepares folders through Path2 and calls
 * BeginLoad with OnState collecting every report in order. It then asserts on the file system, on
 * ConfigManager's IsApacheUnzipOk flag and on the sequence of states, whose last entry must be
 * MoveNext. The constructor and Dispose swap the process-wide working directory, so the class sits
 * in a collection that is not run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BackStageProcess.BackStageService;
using BackStageProcess.BackStageService.BackStageProcessBase;
using LorveZo.Tool.Config;
using SharpCompress.Common;
using SharpCompress.Writers;
using Xunit;

namespace QUADETRA.Tests.BackStage
{
    /// <summary>
    /// DisableParallelization keeps xUnit from running this collection beside any other, because
    /// Environment.CurrentDirectory is shared by the whole process.
    /// </summary>
    [CollectionDefinition("Working directory", DisableParallelization = true)]
    public class WorkingDirectoryCollection
    {
    }

    /// <summary>
    /// The start-up steps work under Environment.CurrentDirectory (backslash paths, which
    /// MONO_IOMAP=all maps as .ci/run sets it); each test points it at a fresh temporary folder.
    /// </summary>
    [Collection("Working directory")]
    public class BackStageTests : IDisposable
    {
        /// <summary>
        /// Read by the field initializer, before the constructor body switches the working
        /// directory, so Dispose can restore it.
        /// </summary>
        private readonly string _oldDir = Environment.CurrentDirectory;
        private readonly string _dir;
        private readonly List<LoadStateEventArgs> _states = new List<LoadStateEventArgs>();

        public BackStageTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "backstage_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            // ConfigManager fixes its file path from the working directory when it is first used: keep it out of the temporary one.
            LorveZo.Tool.Config.ConfigManager.Instance.ToString();
            Environment.CurrentDirectory = _dir;
        }

        public void Dispose()
        {
            // Restored before the delete so the folder is no longer the working directory when it
            // is removed.
            Environment.CurrentDirectory = _oldDir;
            Directory.Delete(_dir, true);
        }

        private void OnState(object sender, LoadStateEventArgs e)
        {
            _states.Add(e);
        }

        private string Path2(string relative)
        {
            // Joins with a backslash instead of Path.Combine to build the same paths the steps
            // use. For example, "/tmp/backstage_x" and "LorveZoPackage\ApachePackage.zip" become
            // "/tmp/backstage_x\LorveZoPackage\ApachePackage.zip".
            return string.Format("{0}\\{1}", _dir, relative);
        }

        /// <summary>
        /// Writes one Deflate zip entry of size zero bytes at websever/apache/bin/httpd.bin. Zeros
        /// compress so well that even the large size used by the first test makes a small archive.
        /// </summary>
        private void WriteApachePackage(long size)
        {
            Directory.CreateDirectory(Path2("LorveZoPackage"));
            using (var zip = File.Create(Path2("LorveZoPackage\\ApachePackage.zip")))
            using (var writer = WriterFactory.Open(zip, ArchiveType.Zip, new WriterOptions(CompressionType.Deflate)))
            using (var content = new MemoryStream(new byte[size]))
            {
                writer.Write("websever/apache/bin/httpd.bin", content, DateTime.Now);
            }
        }

        [Fact]
        public void ZipManager_UnpacksTheWebServerPackage()
        {
            // The database folder is there already, so only the web server is unpacked.
            Directory.CreateDirectory(Path2("MiroVelServiceTemp\\MySql"));
            WriteApachePackage(56118864);

            new ZipManager().BeginLoad(OnState);

            // The unpacked file must have exactly the size written, so a truncated extraction
            // fails here.
            Assert.Equal(56118864, new FileInfo(Path2("MiroVelServiceTemp\\websever\\apache\\bin\\httpd.bin")).Length);
            Assert.True(ConfigManager.Instance.Config.IsApacheUnzipOk);
            Assert.Contains(_states, s => s.OutputMsg == "【ApachePackage.zip】文件解压成功");
            Assert.DoesNotContain(_states, s => s.RuningState == BackStageProcessRuningState.Error);
            Assert.Equal(BackStageProcessRuningState.MoveNext, _states.Last().RuningState);
        }

        [Fact]
        public void ZipManager_GivesUpOnATooSmallPackageWithAnError()
        {
            Directory.CreateDirectory(Path2("MiroVelServiceTemp\\MySql"));
            WriteApachePackage(1024);

            new ZipManager().BeginLoad(OnState);

            // With the 1024-byte package, the test expects the progress message four times and an
            // Error report. The last state is still MoveNext, so start-up continues after the
            // failure.
            Assert.Equal(4, _states.Count(s => s.OutputMsg == "正在解压服务文件..."));
            Assert.Contains(_states, s => s.RuningState == BackStageProcessRuningState.Error && s.OutputMsg == "解压服务文件失败！");
            Assert.False(ConfigManager.Instance.Config.IsApacheUnzipOk);
            Assert.Equal(BackStageProcessRuningState.MoveNext, _states.Last().RuningState);
        }

        [Fact]
        public void DeleteCacheFiles_EmptiesThePersistentCacheAndMakesTheTmpFolders()
        {
            // The step first kills every mysqld and httpd process; never run it beside one.
            if (Process.GetProcessesByName("mysqld").Any() || Process.GetProcessesByName("httpd").Any()) return;
            var persistent = Path2("MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\cache\\persistent");
            Directory.CreateDirectory(persistent);
            File.WriteAllText(persistent + "\\cake_core_file_map", "cached");

            new DeleteCacheFiles().BeginLoad(OnState);

            // The persistent cache folder must still exist but be empty, while the three tmp
            // folders are created from nothing.
            Assert.True(Directory.Exists(persistent));
            Assert.Empty(Directory.GetFileSystemEntries(persistent));
            Assert.True(Directory.Exists(Path2("MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\logs\\queue")));
            Assert.True(Directory.Exists(Path2("MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\cache\\models")));
            Assert.True(Directory.Exists(Path2("MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\queue")));
            Assert.Equal(BackStageProcessRuningState.MoveNext, _states.Last().RuningState);
        }
    }
}
