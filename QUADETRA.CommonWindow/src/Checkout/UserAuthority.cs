/*
 * Wraps synchronous checkout server calls: an authority check, and closing a pending scan-code
 * payment through CloseWxPay or CloseAliPay. Each call builds its path from UrlBasePath and reads
 * the boolean "result" field of the returned JSON object. A null response maps to false.
 * InitAuthViewModel is separate from the server calls and only hides a login view model.
 */
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.CommonWindow.Checkout
{
    public class UserAuthority
    {
        public bool CheckAuth()
        {
            // Sends an empty body to ScreenCheckout/checkGZSY. The method returns true only when a
            // response arrives and its "result" field is true.
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.UrlBasePath + "ScreenCheckout/checkGZSY", "");
            if (jResult != null && (bool)jResult["result"] == true)
            {                 
                return true;
            }
            else
            {
                return false;
            }
        }

        public void InitAuthViewModel(UserLoginViewModel model)
        {
            // A null model is ignored. Otherwise both visibility flags are cleared so the popup is
            // hidden.
            if(model == null)
                return;

            model.IsShowModel = false;
            model.IsShowing = false;
        }


        /// <summary>
        /// 调用扫码支付的关闭
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="checkoutType"></param>
        /// <returns></returns>
        public bool CloseWxPay(string orderId, string checkoutType)
        {
            // Example: checkoutType "2" and orderId "A1" give "platform=2&platform_id=A1".
            var formBody = string.Format("platform={0}&platform_id={1}", checkoutType, orderId);
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.UrlBasePath + "CApiPay/yeeWXClose", formBody);
            // A null response or a false "result" both report failure.
            if (jResult == null || !(bool)jResult["result"])
            {                
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 调用扫码支付的关闭
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="checkoutType"></param>
        /// <returns></returns>
        public bool CloseAliPay(string orderId, string checkoutType)
        {
            // Same body format and result handling as CloseWxPay. Only the endpoint path differs.
            var formBody = string.Format("platform={0}&platform_id={1}", checkoutType, orderId);
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.UrlBasePath + "CApiPay/aliClose", formBody);
            if (jResult == null || !(bool)jResult["result"])
            {                
                return false;
            }
            else
                return true;
        }
    }
}
