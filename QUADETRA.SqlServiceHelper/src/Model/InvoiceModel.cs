/*
 * Invoice QR code types declared in a nested InvoiceModel namespace, so their full names run
 * through LorveZo.SqlServiceHelper.Model.InvoiceModel. InvoicePara holds token, device, order,
 * amount and sign fields. InvoiceQrcodeModel holds code, err_msg and url, and
 * GetInvoiceQrcodeStatus gives a three-state outcome. Each property pairs a DataMember name with
 * an identical SerializerJosnAttribute key.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;

namespace LorveZo.SqlServiceHelper.Model
{
    namespace InvoiceModel
    {
        [DataContractAttribute]
        public class InvoicePara
        {
            [SerializerJosnAttribute("token", true)]
            [DataMember(Name = "token")]
            public string Token { get; set; }

            [SerializerJosnAttribute("device_sid", true)]
            [DataMember(Name = "device_sid")]
            public string DeviceSid { get; set; }

            [SerializerJosnAttribute("sn", true)]
            [DataMember(Name = "sn")]
            public string Sn { get; set; }

            [SerializerJosnAttribute("vcode", true)]
            [DataMember(Name = "vcode")]
            public string Vcode { get; set; }

            [SerializerJosnAttribute("order_time", true)]
            [DataMember(Name = "order_time")]
            public string OrderTime { get; set; }

            [SerializerJosnAttribute("amount", true)]
            [DataMember(Name = "amount")]
            public string Amount { get; set; }

            [SerializerJosnAttribute("sign", true)]
            [DataMember(Name = "sign")]
            public string Sign { get; set; }

            /// <summary>
            /// The only non-string member: order_amount is a float and is written as a number,
            /// while Amount above is text.
            /// </summary>
            [SerializerJosnAttribute("order_amount", true)]
            [DataMember(Name = "order_amount")]
            public float order_amount { get; set; }
        }

        public enum GetInvoiceQrcodeStatus
        {
            /// <summary>
            /// Unknown is 0, the enum's default, so an unset status reads as Unknown.
            /// </summary>
            Unknown = 0,
            GetOk = 1,
            GetFailed = 2,
        }

        [DataContractAttribute]
        public class InvoiceQrcodeModel
        {
            [SerializerJosnAttribute("code", true)]
            [DataMember(Name = "code")]
            public string code
            {
                get;
                set;
            }

            [SerializerJosnAttribute("err_msg", true)]
            [DataMember(Name = "err_msg")]
            public string err_msg
            {
                get;
                set;
            }

            [SerializerJosnAttribute("url", true)]
            [DataMember(Name = "url")]
            public string url
            {
                get;
                set;
            }
        }
    }
}
