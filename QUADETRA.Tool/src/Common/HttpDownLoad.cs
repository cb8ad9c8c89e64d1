/*
 * Downloads a URL to a local file and resumes when the file already exists. It first asks the
 * server for the total length. It then requests only the missing byte range and appends it in
 * 1024-byte chunks. Progress goes out through the completed delegate as a percentage, with -3 on
 * failure. The static stopDown flag stops the loop for every instance.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;
using log4net;

namespace LorveZo.Tool.Common
{
    /// <summary>
    /// 文件下载处理类,支持断点续传下载
    /// </summary>
    public class HttpDownLoad
    {
        /// <summary>
        /// Called with (percent, name): 100 when the file is already complete, otherwise the
        /// running percentage. On failure it gets -3 with the exception message appended to the
        /// name.
        /// </summary>
        public  DownloadCompleted completed;
        /// <summary>
        /// 文件大小
        /// </summary>
        private long fileLength;
        /// <summary>
        /// 已经下载的文件大小
        /// </summary>
        private long downLength;

        /// <summary>
        /// true 停止下载  false 继续
        /// </summary>
        public static bool stopDown;

        public HttpDownLoad()
        {
            fileLength = 0;
            downLength = 0;
            // stopDown is static, so constructing any instance clears a stop request meant for a
            // download already running.
            stopDown = false;
        }

        /// <summary>
        /// 获取远程服务器上文件的长度
        /// </summary>
        private long getDownLength(string url)
        {
            try
            {
                WebRequest webReq = WebRequest.Create(url);
                WebResponse webResp = webReq.GetResponse();
                long length = webResp.ContentLength;
                webResp.Close();
                return length;
            }
            catch (Exception ex)
            {
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                // 0 on failure makes httpDownFile do nothing and raise no callback.
                return 0;
            }
        }

        /// <summary>
        /// 从指定的位置下载文件，使用httpWebRequest读取服务器文件流，并保存到本地，如果本地文件存在，则追加
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileName">保存到本地的文件全路径,,为了防止冲突可以加上.temp</param>
        /// <param name="downFileName">真实文件名称,下载完成后可以通过这个重命名</param>
        public  void httpDownFile(string url, string fileName, string downFileName)
        {
            long startPos = 0;
            Stream localFileStream = null;
            Stream httpFileStream = null;

            fileLength = getDownLength(url);
            if (fileLength > 0)
            {
                if (File.Exists(fileName))
                {
                    localFileStream = File.OpenWrite(fileName);
                    // File.OpenWrite starts at position 0, so seeking startPos from Current moves
                    // to the end of the existing bytes and new data is appended.
                    startPos = downLength = localFileStream.Length;
                    //文件下载完成则直接返回
                    if (downLength == fileLength)
                    {
                        localFileStream.Close();
                        if (completed!=null)
                        {
                            completed(100, downFileName);
                        }
                        return;
                    }
                    localFileStream.Seek(startPos, SeekOrigin.Current);//移动文件流中的当前指针
                }
                else
                {
                    localFileStream = new FileStream(fileName, FileMode.Create);
                    startPos = 0;
                }
                try
                {
                    HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(url);
                    // For a resumed download, a Range header asks the server only for bytes from
                    // startPos onward.
                    if (startPos > 0)
                        httpReq.AddRange((int)startPos);
                    httpFileStream = httpReq.GetResponse().GetResponseStream();
                    byte[] btArray = new byte[1024];
                    int contentSize = 0;
                    contentSize = httpFileStream.Read(btArray, 0, 1024);

                    while (contentSize > 0 )
                    {
                        // A stop leaves the partial file in place; a later call measures its
                        // length and resumes from there.
                        if(stopDown)
                        {
                            break;
                        }
                        downLength += contentSize;
                        localFileStream.Write(btArray, 0, contentSize);
                        contentSize = httpFileStream.Read(btArray, 0, 1024);

                        // Progress is reported after each write. Example: 512000 of 1024000 bytes
                        // gives 51200000 / 1024000 = 50.
                        if (completed != null)
                        {
                            completed((int)((downLength * 100) / fileLength), downFileName);
                        }
                    }
                    localFileStream.Close();
                    httpFileStream.Close();
                } 
                catch(Exception ex)
                {
                    // The local stream is always opened before this try, so only the HTTP stream
                    // needs a null check.
                    localFileStream.Close();
                    if (httpFileStream!=null)
                    {
                        httpFileStream.Close();
                    }
                    if (completed != null)
                    {
                        completed(-3, downFileName+ ex.Message);
                    }
                }
            }
        }


    }

   
}
