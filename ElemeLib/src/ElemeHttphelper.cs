/*
 * Sends one synchronous HTTP request with the given method and returns the response text read as
 * UTF-8. For methods other than GET and DELETE, paramsStr is written as a form-encoded body. Any
 * exception is printed to the console and turned into an empty string, which is the same value
 * returned for a missing response stream.
 */
using System;
using System.IO;
using System.Text;
namespace ElemeLib
{
    public class ElemeHttphelper
    {

        public static string GetHttpData(string requestUrl, string paramsStr,string methodType)
        {
            System.Net.HttpWebRequest request = null;
            try
            {
                request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(requestUrl);
                var encoding = System.Text.Encoding.UTF8;
                request.Method = methodType;
                // The timeout is in milliseconds, so 30000 gives 30 seconds.
                request.Timeout = 30000;
                request.KeepAlive = false;
                request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/x-silverlight, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-silverlight-2-b1, */*";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                // The method comparison ignores case, so "post" and "POST" both send a body.
                if (!methodType.Equals("GET", StringComparison.OrdinalIgnoreCase)&&!methodType.Equals("DELETE", StringComparison.OrdinalIgnoreCase))
                {
                    var paramBytes = encoding.GetBytes(paramsStr);
                    // ContentLength is the UTF-8 byte count rather than the character count, so
                    // multi-byte characters are counted correctly.
                    request.ContentLength = paramBytes.Length;
                    request.GetRequestStream().Write(paramBytes, 0, paramBytes.Length);
                }
                var response = (System.Net.HttpWebResponse)request.GetResponse();
                var stream = response.GetResponseStream();
                if (stream == null) return string.Empty;
                using (var sr = new StreamReader(stream, encoding))
                {
                    var s = sr.ReadToEnd();
                    request.Abort();
                    response.Close();
                    return s;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
            finally
            {
                // request is still null if HttpWebRequest.Create threw, and this check avoids
                // calling Abort on it.
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
    }
}
