/*
 * Sends blocking HTTP requests through HttpWebRequest and returns the response body as a string.
 * One RequestOfPost overload writes the pairs from ToPoststring as a form body. The other builds a
 * multipart body with one file part and text fields, and RequestOfGet puts the same pair text in
 * the URL. All three finish in GetResponse, which runs an optional response callback and then
 * reads the body, unpacking gzip or deflate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace WpfClient.Modules.Meituan.Util
{
    /// <summary>
    /// Http http原始操作
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// http post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramsDic">参数字典</param>
        /// <param name="requestInitializer">请求初始化回调</param>
        /// <param name="responseAction">响应接受函数</param>
        /// <returns></returns>
        public static String RequestOfPost(string url,
            IDictionary<String, String> paramsDic,
            Action<HttpWebRequest> requestInitializer = null,
            Action<HttpWebResponse> responseAction = null
            )
        {
            var request = (HttpWebRequest)WebRequest.Create(url);

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

            if (requestInitializer != null)
            {
                // Runs after the defaults are set, so it can override them, and before the body is
                // written, because headers cannot change once the request stream is opened.
                requestInitializer.Invoke(request);
            }

            // A null or empty dictionary sends the POST without a body.
            if (paramsDic != null && paramsDic.Count > 0)
            {
                string paramsString = paramsDic.ToPoststring();

                // 写入请求数据
                var stream = request.GetRequestStream();
                var writer = new StreamWriter(stream, Encoding.UTF8);
                writer.Write(paramsString);
                // Closing the writer flushes the text and closes the request stream, which must
                // happen before GetResponse.
                writer.Close();
            }

            return GetResponse(request, responseAction);
        }

        /// <summary>
        /// http post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramsDic">参数字典</param>
        /// <param name="fileData">文件内容</param>
        /// <param name="imgName">文件上传时申明的添加</param>
        /// <returns></returns>
        public static string RequestOfPost(string url,
            IDictionary<String, String> paramsDic,
            byte[] fileData,
            string imgName
            )
        {
            var request = (HttpWebRequest)WebRequest.Create(url);

            // The hex tick count makes the boundary differ on each call; the boundary must not
            // occur in the file bytes or the field values.
            string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
            // The opening delimiter is '--boundary' plus CRLF; the closing one in b adds '--'
            // after the boundary to end the body.
            byte[] boundarybytes = Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
            byte[] b = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            // imgName serves as both the field name and the file name, and the part is declared as
            // generic binary.
            var formdataTemplate = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", imgName, imgName);
            byte[] fordataBytes = Encoding.UTF8.GetBytes(formdataTemplate);

            MemoryStream memStream = new MemoryStream();
            memStream.Write(boundarybytes, 0, boundarybytes.Length);
            memStream.Write(fordataBytes, 0, fordataBytes.Length);
            // fileData must not be null.
            memStream.Write(fileData, 0, fileData.Length);

            // Each text part starts with CRLF and the boundary, which also ends the part before
            // it, so the file bytes need no trailing CRLF and must be written first.
            var stringKeyHeader =
                "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";

            // Unlike the form overload, this one needs a non-null paramsDic; fields follow its key
            // enumeration order.
            var formitems =
                from String n in paramsDic.Keys select  string.Format(stringKeyHeader, n, paramsDic[n]);

            foreach (var formitem in (from formitem in formitems select Encoding.UTF8.GetBytes(formitem)))
            {
                memStream.Write(formitem, 0, formitem.Length);
            }

            memStream.Write(b, 0, b.Length);

            // The whole body is built in memory first so that its length can be set before the
            // request stream opens.
            request.ContentLength = memStream.Length;

            Stream rs = request.GetRequestStream();

            memStream.Position = 0;
            // Copies the body into an array, so it is held twice in memory until the write.
            byte[] tempBuffer = new byte[memStream.Length];
            memStream.Read(tempBuffer, 0, tempBuffer.Length);
            memStream.Close();
            rs.Write(tempBuffer, 0, tempBuffer.Length);
            rs.Close();

            // This overload takes no response callback.
            return GetResponse(request);
        }

        /// <summary>
        /// http get请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramsDic">参数字典</param>
        /// <param name="requestInitializer">请求初始化回调</param>
        /// <param name="responseAction">响应接受函数</param>
        /// <returns></returns>
        public static String RequestOfGet(string url,
            IDictionary<String, String> paramsDic = null,
            Action<HttpWebRequest> requestInitializer = null,
          Action<HttpWebResponse> responseAction = null)
        {
            string urlString = url;

            if (paramsDic != null && paramsDic.Count > 0)
            {
                string paramsString = paramsDic.ToPoststring();

                // The pairs go after '?' unencoded, so a url that already holds a query gets a
                // second '?'.
                urlString = string.Format("{0}?{1}", url, paramsString);
            }

            var request = (HttpWebRequest)WebRequest.Create(urlString);

            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";

            if (requestInitializer != null)
            {
                requestInitializer.Invoke(request);
            }

            return GetResponse(request, responseAction);
        }

        private static string GetResponse(HttpWebRequest request, Action<HttpWebResponse> responseAction = null)
        {
            string html = string.Empty;

            // GetResponse throws WebException for error status codes, so the callback and the body
            // read run only for success responses.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                if (responseAction != null)
                {
                    // Runs before the body is read, so it can inspect headers or cookies but
                    // should leave the stream alone.
                    responseAction.Invoke(response);
                }

                using (Stream resStream = response.GetResponseStream())
                {
                    string contentEncoding = response.Headers[HttpResponseHeader.ContentEncoding];

                    if (contentEncoding != null)
                    {
                        // Only gzip and deflate are decompressed; any other Content-Encoding
                        // leaves html empty.
                        switch (contentEncoding.ToLower())
                        {
                            case "gzip":
                                using (GZipStream gzip = new GZipStream(resStream, CompressionMode.Decompress))
                                using (var reader = new StreamReader(gzip))
                                {
                                    html = reader.ReadToEnd();
                                }
                                break;

                            case "deflate":
                                using (DeflateStream deflate = new DeflateStream(resStream, CompressionMode.Decompress))
                                using (StreamReader reader = new StreamReader(deflate, Encoding.UTF8))
                                {
                                    html = reader.ReadToEnd();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // With no Content-Encoding, the body is decoded as UTF-8 whatever charset
                        // the server declares.
                        using (var reader = new StreamReader(resStream, Encoding.UTF8))
                        {
                            html = reader.ReadToEnd();
                        }
                    }
                }
            }

            request.Abort();

            // Empty for an empty body or an unhandled encoding.
            return html;
        }
    }
}
