/*
 * Plain data classes whose lower-case, underscored property names carry no mapping attributes.
 * WangPosContent wraps a result flag, a message and WangPosData, whose info member stays an
 * untyped object.
 */
using System;

namespace MiviDor
{
    public class WangPosContent
    {
        public Boolean result { get; set; }
        public WangPosData data { get; set; }
        public String msg { get; set; }
    }

    public class TakeawayData
    {
        public String order_id { get; set; }
    }

    public class WangPosData
    {
        public String action { get; set; }
        public String platform { get; set; }
        public String vcode { get; set; }
        public object info { get; set; }
        public String device_sn { get; set; }
        /// <summary>
        /// pay_fee is decimal, so fractional amounts keep exact base-10 precision.
        /// </summary>
        public decimal pay_fee { get; set; }
    }

}
