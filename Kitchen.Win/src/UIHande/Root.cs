using System.Collections.Generic;

namespace Kitchen.Win.UIHande
{
    /// <summary>
    /// 接口返回结构
    /// </summary>
    public class Root<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool result { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public T data { get; set; }
    }

    /// <summary>
    /// 推送消息结构
    /// </summary>
    public class SockeMode<T>
    {
        /// <summary>
        /// 动作(add, order, hurry_dishes, qi_cai, sub ...)
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public T data { get; set; }
    }

    /// <summary>
    /// 二维码扫描返回内容
    /// </summary>
    public class QRCodeReturn
    {
        /// <summary>
        /// 动作: add 打开消息列表, order 打开订单
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// 菜品或订单ID
        /// </summary>
        public List<string> data { get; set; }
    }
}
