using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MiviDor.Common
{
    /// <summary>
    /// Path=路径
    /// Data=数据
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Replaces the whole file with text in the system's default ANSI code page. The directory
        /// part is taken with Path.GetDirectoryName, so the platform's separators are accepted and
        /// a bare file name needs no directory. A failed write throws to the caller.
        /// </summary>
        public static void Write(string text, string path)
        {
            try
            {
                // A path with no directory part gives an empty string, and no folder is created.
                var diir = Path.GetDirectoryName(path);

                //判断文件夹不存在
                if (!string.IsNullOrEmpty(diir) && !Directory.Exists(diir))
                {
                    //创建文件夹
                    Directory.CreateDirectory(diir);
                }

                // FileMode.Create truncates an existing file, so a shorter text leaves no old
                // bytes behind.
                var fileStream = new FileStream(path, FileMode.Create);
                var streamWriter = new StreamWriter(fileStream, Encoding.Default);
                streamWriter.Write(text);
                streamWriter.Dispose();
                fileStream.Dispose();
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="listData">数据</param>
        /// <param name="encoding">编码格式</param>
        public static void Write(string path, List<string> listData, Encoding encoding = null)
        {
            // The default encoding is GBK here but the Default code page in the other overloads,
            // so a file written here and read back with Read only round-trips where the two agree.
            // The items are written with no separator between them.
            var streamWriter = new StreamWriter(path, false, encoding ?? Encoding.GetEncoding("GBK"));
            foreach (var v in listData)
            {
                streamWriter.Write(v);
            }

            streamWriter.Flush();
            streamWriter.Close();
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="path">路径</param>
        public static List<string> Read(string path)
        {
            var list = new List<string>();
            //判断文件是否存在
            if (!File.Exists(path)) return list;

            // Lines come back without their terminators, so writing them again with the list
            // overload joins them into one line.
            var streamReader = new StreamReader(path, Encoding.Default);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                list.Add(strLine);
            }

            streamReader.Close();

            return list;
        }

        /// <summary>
        /// A missing file gives an empty string, the same as an empty file. The file is read with
        /// StreamReader's default encoding, unlike Read.
        /// </summary>
        public static string ReadFile(string fileName)
        {
            //如果文件不存在，则返回空字符串
            if (!File.Exists(fileName))
            {
                return string.Empty;
            }
            else
            {
                // FileMode.Open with default sharing throws if another process holds the file open
                // for writing.
                using (var stream = new FileStream(fileName, FileMode.Open))
                {
                    var reader = new StreamReader(stream);
                    var value = reader.ReadToEnd();
                    reader.Close();
                    reader.Dispose();
                    stream.Close();
                    stream.Dispose();
                    return value;
                }
            }
        }
    }
}
