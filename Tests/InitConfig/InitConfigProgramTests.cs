/*
 * Runs InitConfig's Program entry point in-process against a throwaway installation folder,
 * sending a typed command through standard input and capturing standard output. Each test instance
 * makes a GUID-named root with an install subfolder, seeds it with Touch, calls Run, then checks
 * the captured text and what is left on disk; Dispose deletes the whole root. Run redirects
 * Console.In, Console.Out and the working directory, which the whole process shares, so the class
 * sits in a collection that runs apart from all others, and Run restores all three in finally.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace QUADETRA.Tests.InitConfigTool
{
    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other, so no other
    /// test sees the console or working directory while Run has them redirected.
    /// </summary>
    [CollectionDefinition("Console and working directory", DisableParallelization = true)]
    public class ConsoleCollection
    {
    }

    /// <summary>Runs InitConfig's Program as a user does: the working directory is the installation, the command is typed.</summary>
    [Collection("Console and working directory")]
    public class InitConfigProgramTests : IDisposable
    {
        /// <summary>
        /// _root is what Dispose removes; _install under it is the working directory Program sees.
        /// </summary>
        private readonly string _root;
        private readonly string _install;

        public InitConfigProgramTests()
        {
            // The "N" format gives 32 hex digits without hyphens, so every test instance gets a
            // folder of its own.
            _root = Path.Combine(Path.GetTempPath(), "initconfig-" + Guid.NewGuid().ToString("N"));
            _install = Path.Combine(_root, "install");
            Directory.CreateDirectory(_install);
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever Program created or moved, such as a
            // publish folder.
            Directory.Delete(_root, true);
        }

        private string Run(string typed)
        {
            // Program is found by name in the assembly that holds InitConfigManager, and the
            // binding flags find Main whether it is public or not.
            var main = typeof(InitConfig.InitConfigManager).Assembly.GetType("InitConfig.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            var oldIn = Console.In;
            var oldOut = Console.Out;
            var oldDir = Environment.CurrentDirectory;
            var output = new StringWriter();
            try
            {
                // ConfigManager fixes its file path from the working directory when it is first used: keep it out of the temporary one.
                LorveZo.Tool.Config.ConfigManager.Instance.ToString();
                Environment.CurrentDirectory = _install;
                // After the command, the two extra newlines give further ReadLine calls empty
                // lines before the reader runs out and returns null.
                Console.SetIn(new StringReader(typed + "\n\n"));
                Console.SetOut(output);
                // Main gets an empty argument array, so the command comes only from standard
                // input; an exception inside Main surfaces as TargetInvocationException after
                // finally has restored everything.
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Environment.CurrentDirectory = oldDir;
            }
            return output.ToString();
        }

        private string At(params string[] parts)
        {
            return Path.Combine(_install, Path.Combine(parts));
        }

        private void Touch(params string[] parts)
        {
            // Parent folders are created first, so nested paths such as cache/sub/b.tmp work; each
            // file holds a single "x".
            Directory.CreateDirectory(Path.GetDirectoryName(At(parts)));
            File.WriteAllText(At(parts), "x");
        }

        [Fact]
        public void InitResetsTheInstallationAndMovesModulesIntoTheirFolder()
        {
            // The seed covers both config files, a root log, nested cache content, a logs folder,
            // a publish folder and a module DLL lying at the root.
            Touch("LorveZoConfig.xml");
            Touch("SystemConfig.xml");
            Touch("debug.log");
            Touch("cache", "a.tmp");
            Touch("cache", "sub", "b.tmp");
            Touch("logs", "today.log");
            Touch("publish", "QUADETRA.Tool.dll");
            Touch("QUADETRA.Modules.HallModule.dll");
            Directory.CreateDirectory(At("Modules"));

            var output = Run("init");

            Assert.Contains("【初始化完成】", output);
            Assert.False(File.Exists(At("LorveZoConfig.xml")));
            Assert.False(File.Exists(At("SystemConfig.xml")));
            Assert.False(File.Exists(At("debug.log")));
            // The cache folder survives but is emptied, including its subfolder sub.
            Assert.True(Directory.Exists(At("cache")));
            Assert.Empty(Directory.GetFileSystemEntries(At("cache")));
            Assert.Empty(Directory.GetFiles(At("logs")));
            Assert.False(Directory.Exists(At("publish")));
            Assert.False(File.Exists(At("QUADETRA.Modules.HallModule.dll")));
            // The module DLL is moved, not copied: it is gone from the root and present under
            // Modules.
            Assert.True(File.Exists(At("Modules", "QUADETRA.Modules.HallModule.dll")));
        }

        [Fact]
        public void PublishCopiesTheProgramFilesAndWritesTheVersion()
        {
            Touch("QUADETRA.Tool.dll");
            Touch("QUADETRA.Booter.Shell.exe.config");
            Touch("Newtonsoft.Json.dll");
            Touch("Modules", "QUADETRA.Modules.HallModule.dll");
            Touch("InitConfigSource", "init.sql");
            Touch("txt", "debug.txt");

            // Upper case and two spaces before the version are still accepted as the publish
            // command with version 1.0.01.
            var output = Run("PUBLISH  1.0.01");

            Assert.Contains("升级包已准备完成。", output);
            Assert.True(File.Exists(At("publish", "QUADETRA.Tool.dll")));
            // Files such as the .exe.config and Newtonsoft.Json.dll stay out of the package while
            // the tool DLL, Modules and InitConfigSource are copied.
            Assert.False(File.Exists(At("publish", "QUADETRA.Booter.Shell.exe.config")));
            Assert.False(File.Exists(At("publish", "Newtonsoft.Json.dll")));
            Assert.True(File.Exists(At("publish", "Modules", "QUADETRA.Modules.HallModule.dll")));
            Assert.True(File.Exists(At("publish", "InitConfigSource", "init.sql")));
            Assert.Empty(Directory.GetFiles(At("txt")));
            // The version string is written unchanged to wpfVersion.txt both in publish and in the
            // installation itself.
            Assert.Equal("1.0.01", File.ReadAllText(At("publish", "wpfVersion.txt")));
            Assert.Equal("1.0.01", File.ReadAllText(At("wpfVersion.txt")));
        }

        [Fact]
        public void PublishWithoutAVersionIsRefused()
        {
            Touch("QUADETRA.Tool.dll");

            // Without a version the command is refused before anything is copied, so no publish
            // folder appears.
            var output = Run("publish");

            Assert.Contains("没有版本号（X.X.XX）", output);
            Assert.False(Directory.Exists(At("publish")));
        }
    }
}
