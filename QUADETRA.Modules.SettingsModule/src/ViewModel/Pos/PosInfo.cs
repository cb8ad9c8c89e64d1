using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WpfClient.Modules.SettingsModule.ViewModel.Pos
{
    /// <summary>
    /// POS机详细信息类
    /// </summary>
    [DataContract]
    public class PosInfo
    {
        /// <summary>
        /// 商户名称
        /// </summary>
        [DataMember(Name = "merchant_name")]
        public string MerchantName { get; set; }

        /// <summary>
        /// 商户编号
        /// </summary>
        [DataMember(Name = "merchant_number")]
        public string MerchantNumber { get; set; }

        /// <summary>
        /// pos类型
        /// </summary>
        [DataMember(Name = "pos_type")]
        public string PosType { get; set; }

        /// <summary>
        /// pos机序列号
        /// </summary>
        [DataMember(Name = "pos_serial_number")]
        public string PosSerialNumber { get; set; }

        /// <summary>
        /// pos机终端号
        /// </summary>
        [DataMember(Name = "pos_number")]
        public string PosNumber { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember(Name = "pos_created")]
        public string PosCreated { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [DataMember(Name = "pos_updated")]
        public string PosUpdated { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "pos_remark")]
        public string PosRemark { get; set; }

        /// <summary>
        /// 秘钥
        /// </summary>
        [DataMember(Name = "pos_key")]
        public string PosKey { get; set; }

        /// <summary>
        /// 操作员邮件账号
        /// </summary>
        [DataMember(Name = "user_email")]
        public string UserEmail { get; set; }
    }
}
