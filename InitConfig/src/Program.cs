/*
 * Console entry point that reads one command line and runs it against the current working
 * directory. STOP and START call the manager's service methods and INIT runs the local cleanup
 * twice. PUBLISH builds a publish folder holding the prefixed program files, the Modules folder
 * and InitConfigSource, and records the version given as the second word. Every path ends by
 * waiting for Enter before exiting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace InitConfig
{
    class Program
    {
        static void Main(string[] args)
        {
            string currentPath = Environment.CurrentDirectory;
            Console.WriteLine("输入命令参数：");
            var command = Console.ReadLine();
            // Blank input is asked for again; the first word chooses the command without regard to
            // case.
            while (string.IsNullOrEmpty(command))
            {
                Console.WriteLine("输入命令参数：");
                command = Console.ReadLine();
            }
            InitConfigManager initConfig = new InitConfigManager(MessageCallback);
            // A null separator array splits on any whitespace, so "publish  1.2.34" yields two
            // parts.
            string[] commandParts = command.Split(null as string[], StringSplitOptions.RemoveEmptyEntries);
            if (commandParts[0].ToUpper().Equals("STOP"))
            {
                initConfig.StopService(currentPath);
            }
            else if (commandParts[0].ToUpper().Equals("START"))
            {
                initConfig.StartService(currentPath);
            }
            else if (commandParts[0].ToUpper().Equals("INIT"))
            {
                MessageCallback("正在初始化系统...");
                // The cleanup runs twice with a one-second pause; items already removed by the
                // first pass are passed over by the existence checks in the second.
                initConfig.DelLocalConfig(currentPath);
                System.Threading.Thread.Sleep(1000);
                initConfig.DelLocalConfig(currentPath);
            }
            else if (commandParts[0].ToUpper().Equals("PUBLISH"))
            {
                // PUBLISH needs exactly a version word, e.g. "PUBLISH 1.2.34"; extra words are
                // rejected too.
                if (commandParts.Length != 2)
                {
                    Console.WriteLine("没有版本号（X.X.XX）");
                    Console.ReadLine();
                    return;
                }

                MessageCallback("准备升级包...");
                var currentDir = new DirectoryInfo(currentPath);
                if (currentDir.Parent == null)
                {
                    MessageCallback("目录文件不存在...");
                    return;
                }

                var debugLogFile = string.Format("{0}\\txt", currentPath);
                var debugLogDir = new DirectoryInfo(debugLogFile);
                if (debugLogDir.Exists)
                {
                    foreach (var file in debugLogDir.GetFiles())
                    {
                        File.Delete(file.FullName);
                    }
                }
                var tgtDir = string.Format("{0}\\publish", currentPath);
                if (Directory.Exists(tgtDir))
                {
                    Directory.Delete(tgtDir, true); //删除旧版本
                }


                // This also moves module files into Modules, so the copy below picks them up from
                // there rather than from the root.
                initConfig.DelLocalConfig(currentPath);

                // DirectoryInfo.Create makes missing parent folders as well, so publish exists
                // after this call even when it was just deleted.
                CopyInitConfigFiles(currentPath, tgtDir);
                //开始拷贝文件
                CopyDirectory(currentPath, tgtDir);

                // The version must be written after CopyDirectory, because the first file goes
                // into publish, which FileStream will not create.
                WriteVerionInfo(commandParts[1], currentPath);

                MessageCallback("升级包已准备完成。");
            }
            Console.ReadLine();
        }

        private static void MessageCallback(string msg)
        {
            Console.WriteLine(msg);
        }


        /// <summary>
        /// 拷贝InitConfigSource文件夹里的文件
        /// </summary>
        /// <param name="srcDir"></param>
        /// <param name="tgtDir"></param>
        public static void CopyInitConfigFiles(string srcDir, string tgtDir)
        {
            //目标文件夹是否存在，不存在则创建
            var newSrcDir = string.Format("{0}\\InitConfigSource", srcDir);
            var newTgtDir = string.Format("{0}\\InitConfigSource", tgtDir);
            var srcDirInfo = new DirectoryInfo(newSrcDir);
            var tgtDirInfo = new DirectoryInfo(newTgtDir);
            if (!srcDirInfo.Exists)
            {
                return;
            }

            if (!tgtDirInfo.Exists)
            {
                tgtDirInfo.Create();
            }
            var wpfFileInfoList = srcDirInfo.GetFiles();

            foreach (var file in wpfFileInfoList)
            {
                // Only top-level files of InitConfigSource are copied, overwriting existing ones.
                File.Copy(file.FullName, tgtDirInfo.FullName + @"\" + file.Name, true);
            }

        }
               
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="srcDir"></param>
        /// <param name="tgtDir"></param>
        public static void CopyDirectory(string srcDir, string tgtDir)
        {
            //目标文件夹是否存在，不存在则创建
            var srcDirInfo = new DirectoryInfo(srcDir);
            var tgtDirInfo = new DirectoryInfo(tgtDir);
            if (!srcDirInfo.Exists)
            {
                return;
            }

            if (!tgtDirInfo.Exists)
            {
                tgtDirInfo.Create();
            }
            var wpfFileInfoList = srcDirInfo.GetFiles();

            // The prefix test is case-insensitive, while the ".vshost." and ".config" checks below
            // are case-sensitive.
            foreach (var file in wpfFileInfoList.Where(file => file.Name.ToUpper().StartsWith("QUADETRA.")))
            {
                if (file.Name.Contains(".vshost."))
                {
                    continue;
                }
                if (file.Extension.Equals(".config"))
                {
                    continue;
                }

                File.Copy(file.FullName, tgtDirInfo.FullName + @"\" + file.Name, true);
            }

            var dirInfos = srcDirInfo.GetDirectories();
            // Recursion follows only subfolders named modules (any case), and the same prefix
            // filter applies inside them.
            foreach (var dir in dirInfos.Where(dir => dir.Name.ToLower().Equals("modules")))
            {
                CopyDirectory(dir.FullName, tgtDirInfo.FullName + @"\" + dir.Name);
            }


        }


        private static void WriteVerionInfo(string versionNum,string currentPath)
        {
            byte[] byData;    //定义写入数据，它只能为字节型(byte)数据。
            // FileMode.Create replaces any earlier file; the version text is written as UTF-8
            // bytes with no byte-order mark, to publish and to the working directory.
            using (var fso = new FileStream(string.Format("{0}\\publish\\wpfVersion.txt",currentPath), FileMode.Create))
            {
                byData = new UTF8Encoding().GetBytes(versionNum);

                fso.Write(byData, 0, byData.Length);
                fso.Flush();
            }

            using (var fso = new FileStream(string.Format("{0}\\wpfVersion.txt", currentPath), FileMode.Create))
            {
                byData = new UTF8Encoding().GetBytes(versionNum);

                fso.Write(byData, 0, byData.Length);
                fso.Flush();
            }

        }
    }
}
