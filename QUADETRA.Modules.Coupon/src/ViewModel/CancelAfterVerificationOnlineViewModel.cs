/*
 * View model for checking one entered voucher number online. The command sends the number to a
 * remote endpoint, shows the server's message whether the check succeeded or failed, and then
 * clears the number for the next entry. It also exposes a camera panel visibility that
 * ShowCameraPanel switches between Visible and Collapsed.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    ///线上核消
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CancelAfterVerificationOnlineViewModel : ScViewModelBase
    {
        [ImportingConstructor]
        public CancelAfterVerificationOnlineViewModel()
        {
            CancelVerificationCommand = new RelayCommand(CancelVerification);
        }
        /// <summary>
        /// 是否显示照相机
        /// </summary>
        /// <param name="isShow">是否显示照相机</param>
        public void ShowCameraPanel(bool isShow)
        {
            // Collapsed rather than Hidden, so the panel takes no layout space when not shown.
            IsShowCamera = isShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 核消
        /// </summary>
        public void CancelVerification()
        {
            // A null or empty number sends nothing and leaves the field unchanged.
            if (string.IsNullOrEmpty(ElectronicVoucherNum))
                return;

            // The number is passed as a voucher_number=value parameter string.
            var para = "voucher_number=" + electronicVoucherNum;
            var jreRequestJObjectSync = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnCheckClick, para);
            // The response's result flag decides where the message is read: data.msg on success,
            // the top-level msg otherwise.
            if ((bool)jreRequestJObjectSync["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(jreRequestJObjectSync["data"]["msg"].ToString(), "");
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(jreRequestJObjectSync["msg"].ToString(), "");
            }
            // The field is cleared after either outcome.
            ElectronicVoucherNum = string.Empty;
        }
        public ICommand CancelVerificationCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 电子凭证号
        /// </summary>
        private string electronicVoucherNum;
        public string ElectronicVoucherNum
        {
            get { return electronicVoucherNum; }
            set { SetProperty(ref electronicVoucherNum, value, "ElectronicVoucherNum"); }
        }

        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value, until ShowCameraPanel is called.
        /// </summary>
        private Visibility _isShowCamera;
        /// <summary>
        /// 是否显示照相机
        /// </summary>
        public Visibility IsShowCamera
        {
            get { return _isShowCamera; }
            set { SetProperty(ref _isShowCamera, value, "IsShowCamera"); }
        }
    }
}
