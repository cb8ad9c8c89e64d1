using System;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 扫码支付的消息
    /// </summary>
    public class ScanPayModel
    {
        /// <summary>
        /// 扫码支付的动作{0=几秒后轮询，1=加载当前页面}
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// 轮询时间
        /// </summary>
        public int WaitTime { get; set; }
    }
}
