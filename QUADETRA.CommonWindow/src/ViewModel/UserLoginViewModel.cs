/*
 * Backs a popup where a user enters an account and password to authorize an action. EnsureCommand
 * checks both fields and sends them with Alias to the AuthorizationRequest URL. On success it
 * raises Evt_Refresh for the caller's follow-up and then hides the popup. CloseAuthCommand raises
 * ClosedEvent instead. Cancelling, or a successful confirm, detaches every subscriber of both
 * events, so a caller must subscribe again each time the popup is shown.
 */
namespace WpfClient.Modules.CommonWindow.ViewModel
{
    using System;
    using System.Windows.Input;
    using Newtonsoft.Json.Linq;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.Tool.DataTool;
    using LorveZo.WpfClient.Transport.ClientService;


    using DtoMapDtoModel;

    /// <summary>
    ///     用户登录界面viewModel     
    /// </summary>
    public class UserLoginViewModel : PopWindowViewModelBase
    {
        private string userAccount;
        private string userPwd;
        private RequestCreateOrderDTOViewModel requestCreateOrderDTOViewModel;
        private bool isShowCreatOrderWindow;
        public event Action Evt_Refresh;
        public event Action ClosedEvent;
        private Uri windowUricreateorder;
        public UserLoginViewModel()
        {

            // Points WindowUricreateorder at the login view XAML inside the QUADETRA.CommonWindow
            // assembly.
            WindowUricreateorder = new Uri("QUADETRA.CommonWindow;component/View/UserLoginView.xaml", UriKind.RelativeOrAbsolute);
            this.UserAccount = "";
            this.UserPwd = "";
            this.CloseAuthCommand = new RelayCommand(() =>
                {
                    // Evt_Refresh is dropped before ClosedEvent runs, so cancelling never raises
                    // the refresh callback. Both events are nulled afterwards, so a subscription
                    // lasts for one showing only.
                    Evt_Refresh = null;
                    if (ClosedEvent != null)
                    {
                        
                        ClosedEvent();
                        
                    }
                    ClosedEvent = null;
                    Evt_Refresh = null;

                    // On cancel the password is wiped but the account text is kept for the next
                    // showing.
                    this.UserPwd = string.Empty;
                    this.IsShowCreatOrderWindow = false;

                });
            this.EnsureCommand = new RelayCommand(() =>
            {
                // An empty account or password stops here with a message, and no request is sent.
                if (string.IsNullOrEmpty(this.UserAccount))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入账号", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(this.UserPwd))
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入密码", "提示");
                    return;
                }
                // Example: Alias "a", account "u" and password "p" give
                // "alias=a&email=u&password=p".
                var formBody = string.Format("alias={0}&email={1}&password={2}",Alias, this.UserAccount, userPwd);
                var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.AuthorizationRequest,
                                                                            formBody);
                // The password is wiped right after the request, before the result is checked, so
                // it is cleared on both success and failure.
                UserPwd = string.Empty;
                // On failure the server's "msg" is shown. The popup stays open and both event
                // subscriptions are kept, so the user can try again.
                if (!(bool) jResult["result"])
                {
                    HttpBaseHelper.Instance.ShowMessage(jResult["msg"].ToString(), "提示");
                    return;
                }
                else
                {
                    // The create-order flag is reset only when a refresh callback is attached.
                    // Without one, the flag is left as it was.
                    if (Evt_Refresh != null)
                    {
                        this.IsShowCreatOrderWindow = false;
                        
                        Evt_Refresh();
                    }
                    ClosedEvent = null;
                    Evt_Refresh = null;
                    this.IsShowing = false;
                }
            });
            // StaffId starts at 0, and this class never changes it.
            StaffId = 0;
        }

        /// <summary>
        /// 校验本地账户权限
        /// </summary>
        /// <returns></returns>
        public bool CheckAuth()
        {
            // Same check as UserAuthority.CheckAuth. It returns true only when a response exists
            // and its "result" is true.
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


        /// <summary>
        /// 用户授权账号
        /// </summary>
        public string UserAccount
        {
            get { return userAccount; }
            set { this.SetProperty(ref userAccount, value, "UserAccount"); }
        }

        /// <summary>
        /// 用户授权密码
        /// </summary>
        public string UserPwd
        {
            get { return userPwd; }
            set { this.SetProperty(ref userPwd, value, "UserPwd"); }
        }

        /// <summary>
        /// 授权人员ID
        /// </summary>
        public int StaffId { get; set; }



        /// <summary>
        /// 当前订单数据
        /// </summary>
        public RequestCreateOrderDTOViewModel RequestCreateOrderDTOViewModel
        {
            get { return requestCreateOrderDTOViewModel; }
            set { this.SetProperty(ref requestCreateOrderDTOViewModel, value, "RequestCreateOrderDTOViewModel"); }
        }

        /// <summary>
        /// 确定
        /// </summary>
        public ICommand EnsureCommand { get; set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CloseAuthCommand { get; set; }

        /// <summary>
        /// 是否显示创建界面
        /// </summary>
        public bool IsShowCreatOrderWindow
        {
            get { return isShowCreatOrderWindow; }
            set { this.SetProperty(ref isShowCreatOrderWindow, value, "IsShowCreatOrderWindow"); }
        }


        public Uri WindowUricreateorder
        {
            get { return windowUricreateorder; }
            set { this.SetProperty(ref windowUricreateorder, value, "WindowUricreateorder"); }
        }




        private string eatingName;

        public string EatingName
        {
            get { return this.eatingName; }
            set { this.SetProperty(ref this.eatingName, value, "EatingName"); }
        }

        private string alias; 

        /// <summary>
        /// Sent as the alias field of the authorization request built in EnsureCommand.
        /// </summary>
        public string Alias
        {
            get { return this.alias; }
            set { this.SetProperty(ref this.alias, value, "Alias"); }
        }
    }
}
