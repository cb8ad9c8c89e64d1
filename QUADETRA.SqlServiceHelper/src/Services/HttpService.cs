/*
 * Sends one synchronous HTTP request with a form-encoded UTF-8 body and returns the whole response
 * body as a string. Every failure, from creating the request to reading the body, is written to
 * the console and turned into an empty string. Callers therefore cannot tell an error apart from
 * an empty reply.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LorveZo.SqlServiceHelper.Services
{
    public class HttpService
    {
        /// <summary>
        /// 请求网址链接
        /// </summary>
        /// <param name="requestUrl"></param>
        /// <param name="paramsStr"></param>
        /// <param name="methodType"></param>
        /// <returns></returns>
        public static string GetHttpData(string requestUrl, string paramsStr, string methodType)
        {
            HttpWebRequest request = null;
            try
            {
                // WebRequest.Create throws for a malformed or unsupported URL. The cast assumes an
                // http or https scheme. Either failure lands in the catch and yields an empty
                // string.
                request = (HttpWebRequest)WebRequest.Create(requestUrl);
                Encoding myEncoding = Encoding.UTF8;
                request.Method = methodType;
                // Timeout is in milliseconds, so the request gives up after 30 seconds.
                request.Timeout = 30 * 1000;
                request.KeepAlive = false;
                request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/x-silverlight, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-silverlight-2-b1, */*";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                
                // A body is written only when parameters are given. With null or empty paramsStr
                // no request stream is opened, which a GET requires because HttpWebRequest refuses
                // a body for that method.
                if (!string.IsNullOrEmpty(paramsStr))
                {
                    byte[] paramsByte = myEncoding.GetBytes(paramsStr);
                    // ContentLength must be the byte count, not the character count, and must be
                    // set before the stream is opened. For example, "a=中" is 3 characters but 5
                    // UTF-8 bytes.
                    request.ContentLength = paramsByte.Length;
                    request.GetRequestStream().Write(paramsByte, 0, paramsByte.Length);
                }

                HttpWebResponse webressPonse = (HttpWebResponse)request.GetResponse();
                Stream myResponseStream = webressPonse.GetResponseStream();
                if (myResponseStream == null)
                    return string.Empty;
                using (StreamReader myStreamReader = new StreamReader(myResponseStream, myEncoding))
                {
                    string retString = myStreamReader.ReadToEnd();
                    request.Abort();
                    webressPonse.Close();
                    return retString;
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
            finally
            {
                // The finally block runs after the return value is computed, so the request is
                // aborted on success, on a null stream and on error alike.
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
    }
}
