/*
 * Page script reaches this as loginWatcher. SetLoginResult passes a non-empty error to
 * OccurLoginError; a null or empty result, or an unset callback, does nothing.
 */
using System;
using System.Windows;
namespace WpfClient.Modules.Meituan.NativeCode
{
    public class MeituanLoginWatcher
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
