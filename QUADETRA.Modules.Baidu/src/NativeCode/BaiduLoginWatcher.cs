using System;

namespace WpfClient.Modules.Baidu.NativeCode
{
    /// <summary>
    /// 登录错误监视（页面脚本通过 loginWatcher.setLoginResult 调用）
    /// </summary>
    public class BaiduLoginWatcher
    {
        public Action<string> OccurLoginError { get; set; }

        // This method can be called by JS......
        public void SetLoginResult(string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                if (OccurLoginError != null)
                {
                    OccurLoginError(error);
                }
            }
        }
    }
}
