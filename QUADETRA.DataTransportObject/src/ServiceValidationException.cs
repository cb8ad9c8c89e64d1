/*
 * Exception that carries a numeric code beside its message, built from a raw code, from a code and
 * text, or from a packed ErrorCodeItem.
 */
using System;

namespace LorveZo.DataTransportObject
{
    public class ServiceValidationException : Exception
    {
        #region 属性
        /// <summary>
        /// 获取或设置错误编号
        /// </summary>
        public int ErrorCode { get; set; }
        #endregion

        #region 构造方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="errorCode">获取或设置错误编号</param>
        public ServiceValidationException(int errorCode)
        {
            // No message goes to the base here, so Message falls back to the default Exception
            // text.
            this.ErrorCode = errorCode;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="errorCode">获取或设置错误编号</param>
        /// <param name="errorMessage">获取或设置错误消息</param>
        public ServiceValidationException(int errorCode, string errorMessage)
            : base(errorMessage)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Copies both the packed code and the text from the item; a null item throws
        /// NullReferenceException while the base argument is evaluated, before the body runs.
        /// </summary>
        public ServiceValidationException(ErrorCodeItem errorCodeItem)
            : base(errorCodeItem.ErrorMessage)
        {
            this.ErrorCode = errorCodeItem.ErrorCode;
        }
        #endregion
    }
}
