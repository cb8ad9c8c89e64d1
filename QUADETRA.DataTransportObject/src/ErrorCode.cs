/*
 * Defines fixed result codes as ErrorCodeItem values, each packing two numbers into one int next
 * to its message; RespondDataBase and ServiceValidationException read these packed values.
 */
namespace LorveZo.DataTransportObject
{
    public static class ErrorCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public static ErrorCodeItem Success = new ErrorCodeItem(512, 0, "成功");

        /// <summary>
        /// 服务内部异常
        /// </summary>
        public static ErrorCodeItem ServiceException = new ErrorCodeItem(1280, 1, "服务内部异常");

        /// <summary>
        /// 服务方法没有找到
        /// </summary>
        public static ErrorCodeItem ServiceNotFond = new ErrorCodeItem(1028, 2, "服务方法没有找到");

        /// <summary>
        /// 验证错误
        /// </summary>
        public static ErrorCodeItem ValidateError = new ErrorCodeItem(1027, 3, "验证错误");

        /// <summary>
        /// 用户未登录
        /// </summary>
        public static ErrorCodeItem UserNotLogin = new ErrorCodeItem(1025, 4, "登录信息已过期或失效，需要重新登录！");
    }
    public class ErrorCodeItem
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }

        public ErrorCodeItem(int httpCode, int errorCode, string errorMessage = "")
        {
            // The shift binds tighter than |, so httpCode fills the high bits and errorCode the
            // low 16: 1280 << 16 | 1 = 83886081. The two halves stay separable only while
            // errorCode is below 65536.
            ErrorCode = httpCode << 16 | errorCode;
            ErrorMessage = errorMessage;
        }
    }
}
