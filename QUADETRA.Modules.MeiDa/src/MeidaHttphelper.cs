/*
 * Synchronous HttpWebRequest helpers: GetHttpData fetches a URL as text, HttpUploadFile posts one
 * file as multipart form data, and HttpDownloadFile saves a URL's body to the FoodImages folder.
 * GetHttpData and HttpDownloadFile catch every exception and return an empty string.
 * HttpUploadFile lets exceptions propagate to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.MeiDa {
    public class MeidaHttphelper
    {
        public static string GetHttpData(string requestUrl, string methodType)
        {
            HttpWebRequest webRequest = null;
            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                Encoding codeType = Encoding.UTF8;
                webRequest.Method = methodType;//应当为GET或POST
                webRequest.Timeout = 30000;//30秒
                webRequest.KeepAlive = false;
                webRequest.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/x-silverlight, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-silverlight-2-b1, */*";
                webRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

                // GetResponse throws WebException for error status codes and timeouts. The catch
                // below turns those into an empty string as well.
                HttpWebResponse myResponse = (HttpWebResponse)webRequest.GetResponse();
                Stream sResponse = myResponse.GetResponseStream();
                if (sResponse == null) return string.Empty;
                using (StreamReader sReader = new StreamReader(sResponse, codeType))
                {
                    string ret = sReader.ReadToEnd();
                    // The body has already been read into ret, so aborting here does not lose
                    // data. The finally block calls Abort again.
                    webRequest.Abort();
                    myResponse.Close();
                    return ret;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
            finally
            {
                if (webRequest != null)
                {
                    webRequest.Abort();
                }
            }
        }


        public static string HttpUploadFile(string url, string path)
        {
            // 设置参数
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            CookieContainer cookieContainer = new CookieContainer();
            request.CookieContainer = cookieContainer;
            request.AllowAutoRedirect = true;
            request.Method = "POST";
            // The boundary is the current tick count in hex. A single call sends one part, so the
            // boundary only has to differ from the file's bytes.
            string boundary = DateTime.Now.Ticks.ToString("X"); // 随机分隔线
            request.ContentType = "multipart/form-data;charset=utf-8;boundary=" + boundary;
            byte[] itemBoundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
            byte[] endBoundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");



            // Takes the text after the last backslash. A path without one gives pos -1, and the
            // whole path is used as the file name.
            int pos = path.LastIndexOf("\\");
            string fileName = path.Substring(pos + 1);


            var sbHeader = new StringBuilder(string.Format("Content-Disposition:form-data;name=\"file\";filename=\"{0}\"\r\nContent-Type:application/octet-stream\r\n\r\n", fileName));
            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(sbHeader.ToString());


            // 打开文件
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            // Reads the whole file into memory before anything is sent.
            byte[] bArr = new byte[fs.Length];
            fs.Read(bArr, 0, bArr.Length);
            fs.Close();


            // 开始写入流
            Stream postStream = request.GetRequestStream();
            postStream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
            postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
            postStream.Write(bArr, 0, bArr.Length);
            postStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
            postStream.Close();



            // 返回服务器响应
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            using (Stream instream = response.GetResponseStream())
            using (StreamReader sr = new StreamReader(instream, Encoding.UTF8))
            {
                string content = sr.ReadToEnd();
                return content;
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="imgNewName"></param>
        /// <returns></returns>
        public static string HttpDownloadFile(string url, string imgNewName)
        {
            try
            {
                // Same folder name as MeidaConfigHelper.ImageFolderName. It is created on first
                // use.
                string basicPath = AppDomain.CurrentDomain.BaseDirectory + "FoodImages";
                if (!Directory.Exists(basicPath))
                {
                    Directory.CreateDirectory(basicPath);
                }
                string path = basicPath + "\\" + imgNewName; // 保存路径

                // An existing file with the same name is deleted before the request. If the
                // download then fails, no file with that name remains and the method returns an
                // empty string.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                Stream sr = response.GetResponseStream();
                Stream sw = new FileStream(path, FileMode.Create);
                // Copies the response in 1 KB chunks until Read returns 0, which marks the end of
                // the stream.
                byte[] buffer = new byte[1024];
                int nLen = sr.Read(buffer, 0, buffer.Length);
                while (nLen > 0)
                {
                    sw.Write(buffer, 0, nLen);
                    nLen = sr.Read(buffer, 0, buffer.Length);
                }
                sw.Close();
                sr.Close();
                return path;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
