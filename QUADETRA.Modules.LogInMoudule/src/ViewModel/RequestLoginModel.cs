/*
 * Holds the login form's bindable state: the credentials sent to the server, the remember-password
 * flag, and the QR code image with the text and visibility values around it. Credential and QR
 * properties raise a change notification on each set, even when the value is unchanged. Domain,
 * Kernel, IsRemember and IsGeneratingQrcode raise none. Validation for binding goes through the
 * IDataErrorInfo indexer, which runs the data annotation checks on each call.
 */
using System.ComponentModel.DataAnnotations;
using LorveZo.DataTransportObject;
using DtoMapDtoModel;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    public class RequestLoginModel : NotifyObject, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// 域名[合作商]
        /// </summary>
        [SerializerJosn("domain", true)]
        public string Domain { get; set; }
        /// <summary>
        /// 路由器
        /// </summary>
        [SerializerJosn("kernel", true)]
        public string Kernel { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        [Required(ErrorMessage = "请输入账号")]
        [SerializerJosn("username", true)]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                RaisePropertyChangedEvent("UserName");
            }
        }

        /// <summary>
        /// UserName starts as an empty string, while Password starts as null.
        /// </summary>
        private string _userName = string.Empty;
        /// <summary>
        /// 登录密码
        /// </summary>
        [Required(ErrorMessage = "请输入密码")]
        [SerializerJosn("password", true)]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChangedEvent("Password");
            }
        }
        private string _password;
        /// <summary>
        /// 二维码图像
        /// </summary>
        public System.Windows.Media.ImageSource QrCodeImage
        {
            get
            {
                return _QrCodeImage;
            }
            set
            {
                _QrCodeImage = value;
                RaisePropertyChangedEvent("QrCodeImage");
            }
        }

        private System.Windows.Media.ImageSource _QrCodeImage;

        /// <summary>
        /// A plain public field, so changing it raises no property notification.
        /// </summary>
        public bool IsGeneratingQrcode = false;
        string qrcodeInfo;
        /// <summary>
        /// The three visibility fields start at the enum's default value, Visibility.Visible, until
        /// a setter assigns them.
        /// </summary>
        System.Windows.Visibility coverImageVisible;
        System.Windows.Visibility reGenerateQrcodeVisible;
        System.Windows.Visibility qrcodeVisible;
        /// <summary>
        /// 二维码描述信息
        /// </summary>
        public string QrcodeInfo
        {
            get { return qrcodeInfo; }
            set
            {
                qrcodeInfo = value;
                RaisePropertyChangedEvent("QrcodeInfo");
            }
        }
        /// <summary>
        /// 二维码封面显示属性
        /// </summary>
        public System.Windows.Visibility CoverImageVisible
        {
            get { return coverImageVisible; }
            set { coverImageVisible = value; RaisePropertyChangedEvent("CoverImageVisible"); }
        }
        /// <summary>
        /// 重新生成
        /// </summary>
        public System.Windows.Visibility ReGenerateQrcodeVisible
        {
            get { return reGenerateQrcodeVisible; }
            set
            {
                reGenerateQrcodeVisible = value;
                RaisePropertyChangedEvent("ReGenerateQrcodeVisible");
            }
        }
        /// <summary>
        /// 二维码可见性
        /// </summary>
        public System.Windows.Visibility QrcodeVisible
        {
            get { return qrcodeVisible; }
            set { qrcodeVisible = value; RaisePropertyChangedEvent("QrcodeVisible"); }
        }
        /// <summary> 保存密码 </summary>
        [SerializerJosn("is_remember", true)]
        public bool IsRemember { get; set; }


        #region
        /// <summary>
        /// Always empty, so errors are shown only per field.
        /// </summary>
        public string Error
        {
            get { return ""; }
        }

        public string this[string columnName]
        {
            get
            {
                // Unlike RegisterModel, no error dictionary is kept here; each query just returns
                // the current validation text, which is empty when the field is valid.
                return ValidationExtension.ValidateProperty<RequestLoginModel>(this, columnName);
            }
        } 
        #endregion
    }
}
