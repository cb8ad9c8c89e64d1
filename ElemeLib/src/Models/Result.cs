/*
 * Wraps a generic API reply: a numeric code, untyped data, a message and a request id. As a
 * [Serializable] type, it is handled by its private fields when it goes through
 * DataContractJsonSerializer, so the keys read and written that way are code, data, message and
 * request_id.
 */
using System;

namespace ElemeLib.Models
{
    /// <summary>
    /// 通用结果返回类
    /// </summary>
    [Serializable]
    public class Result
    {
        private int code;
        /// <summary>
        /// 返回码
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Typed as object, so callers must cast or re-parse it into the expected model.
        /// </summary>
        private object data;
        /// <summary>
        /// 是数据集合时返回的数据对象
        /// </summary>
        public object Data
        {
            get { return data; }
            set { data = value; }
        }
        

        private string message;
        /// <summary>
        /// 返回的信息
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private string request_id;
        /// <summary>
        /// 请求唯一标识，记录此标识可方便定位问题
        /// </summary>
        public string Request_id
        {
            get { return request_id; }
            set { request_id = value; }
        }
    }
}
