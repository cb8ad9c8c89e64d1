/*
 * Rewrites the MySQL, PHP and Apache config files under a given root, using templates kept in the
 * working directory's InitConfigSource folder. ResetConfigPath walks a fixed list of relative
 * folder and file name pairs. For each pair, DelAndCopyConfigToTargetPath builds the template and
 * target paths, GetNewConfigContent reads the template and fills in its placeholders, and
 * CreateNewConfigToTargetPath writes the result. A missing template or a read error leaves that
 * target untouched, and write errors are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;
using LorveZo.Tool.SysInfoTool;

namespace BackStageProcess.BackStageService
{
    /// <summary>
    /// 初始化配置文件中的路径
    /// @1.智能点餐中心版本主目录(安装目录如：Program Files (x86)\LorveZo\YnServices)
    /// @2.Mysql主目录(安装时所选择的路径，如果是选择默认的快捷安装则为：Program Files (x86)\LorveZo\MySQL)
    /// @3.WebSever的主目录(安装时选择非默认的快捷安装为安装目录，如果是选择默认的快捷安装则为：Program Files (x86)\LorveZo\YnServices\websver)
    /// </summary>
    public class InitConfigPath
    {
        /// <summary>
        /// 重设配置文件目录
        /// </summary>
        /// <param name="rootDir">根目录</param>
        public void ResetConfigPath(string rootDir)
        {
            // A null, empty or missing root makes the whole reset a no-op.
            if ((string.IsNullOrEmpty(rootDir)) || (!Directory.Exists(rootDir)))
                return;

            var configPathList = new List<PathElement>
            {
                new PathElement
                {
                    Path = "MiroVelServiceTemp\\MySQL",
                    FileName = "my.ini",
                }
                ,
                new PathElement
                {
                    Path = "MiroVelServiceTemp\\websever\\php",
                    FileName = "php.ini",
                }
                ,
                new PathElement
                {
                    Path = "MiroVelServiceTemp\\websever\\apache\\conf",
                    FileName = "httpd.conf",
                }
            };
            
            // Trimming a trailing backslash keeps the joined paths single-separated: a rootDir of
            // C:\App\ becomes C:\App, and each target is C:\App followed by the relative path and
            // file name. This trimmed root is also what the templates' @CurrentDir@ is filled
            // from.
            string rootPath = rootDir.TrimEnd('\\');
            foreach (var pathValue in configPathList)
            {
                this.DelAndCopyConfigToTargetPath(rootPath, pathValue);
            }
        }

        /// <summary>
        /// 删除并重新复制部署文件
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="pathValue"></param>
        private void DelAndCopyConfigToTargetPath(string targetPath, PathElement pathValue)
        {
            // No delete happens here; when there is content, File.Create simply replaces the
            // target. The template is looked up by file name alone under the process working
            // directory, not under rootPath.
            string targetFile = string.Format("{0}\\{1}\\{2}", targetPath, pathValue.Path, pathValue.FileName);
            string initFile = string.Format("{0}\\InitConfigSource\\{1}", Environment.CurrentDirectory, pathValue.FileName);

            var content = GetNewConfigContent(initFile, targetPath, pathValue.FileName);
            // An empty result covers a missing template, a read error and an empty template alike,
            // and in each case the existing target file is kept.
            if (string.IsNullOrEmpty(content)) return;
            this.CreateNewConfigToTargetPath(targetFile, content);
        }

        /// <summary>
        /// 获取新的配置文件内容
        /// </summary>
        /// <param name="initConfigPath"></param>
        /// <param name="targetPath"></param>
        /// <param name="fileName"></param>
        /// <returns>新的配置文件内容</returns>
        private string GetNewConfigContent(string initConfigPath, string targetPath, string fileName)
        {
            string result = "";
            try
            {
                if (!File.Exists(initConfigPath)) return result;
                // The file name chooses the substitution: only my.ini also gets @BufferPoolSize@
                // filled in from the machine's memory.
                if (fileName.Equals("my.ini"))
                {
                    string bufferPoolSize = this.ConfigMySqlBuffer();
                    using (
                        StreamReader reader =
                            new StreamReader(File.OpenRead(initConfigPath)))
                    {
                        // Backslashes are doubled because these config formats read a single
                        // backslash as an escape; for example C:\App becomes
                        // C:\\App\\MiroVelServiceTemp.
                        result = reader.ReadToEnd()
                                .Replace("@CurrentDir@",
                                    string.Format("{0}\\\\MiroVelServiceTemp", targetPath.Replace(@"\", @"\\")))
                                .Replace("@BufferPoolSize@", bufferPoolSize);
                    }
                }
                else
                {
                    using (
                        StreamReader reader =
                            new StreamReader(File.OpenRead(initConfigPath)))
                    {
                        result = reader.ReadToEnd()
                                .Replace("@CurrentDir@",
                                    string.Format("{0}\\\\MiroVelServiceTemp", targetPath.Replace(@"\", @"\\")));
                    }
                }
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// 根据机器内存来动态配置配置文件中的缓存大小
        /// </summary>
        /// <returns></returns>
        private string ConfigMySqlBuffer()
        {
            // Thresholds step down from 4 to 2: a reading of 4 or more gives 1024M, a reading from
            // 2 up to below 4 (for example 3.5) gives 512M, and anything lower, including 0, gives
            // 256M.
            var physicalMemory = SysInfo.GetPhisicalMemory();
            if (physicalMemory >= 4d)
            {
                return "1024M";
            }
            else if (physicalMemory >= 2d)
            {
                return "512M";
            }

            return "256M";
        }

        /// <summary>
        /// 重新创建一个配置文件
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="content"></param>
        private void CreateNewConfigToTargetPath(string targetPath, string content)
        {
            try
            {
                // File.Create creates or truncates the file but does not create its folder. A
                // target whose folder the extraction did not produce therefore throws, and the
                // empty catch skips it.
                using (var stream = new StreamWriter(File.Create(targetPath)))
                {
                    stream.Write(content);
                    stream.Flush();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Path is relative to the root passed to ResetConfigPath; FileName names both the template
        /// and the target file.
        /// </summary>
        private class PathElement
        {
            public string Path { get; set; }
            public string FileName { get; set; }
        }
    }
}
