using System;
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 在线支付记录表 记录每一笔微信在线支付的支付信息
    /// </summary>
    public class PaymentRecordEntity
    {
        /// <summary>
        /// One row for each online payment attempt, holding the raw request and callback so status
        /// can be queried later.
        /// </summary>
        private int _id;
        private int _cashier_id;
        private string _device_sid;
        private string _platform;
        private int _platform_id;
        private string _vcode;
        private string _status;
        /// <summary>
        /// The amount is kept as text in yuan with two decimals, for example "12.50", so it must be
        /// parsed before any sums.
        /// </summary>
        private string _total_fee;
        /// <summary>
        /// Both timestamps are int Unix seconds, good until 2038.
        /// </summary>
        private int _created;
        private int _updated;
        private string _request;
        private string _response;
        private string _payment;
        /// <summary>
        /// Counts status queries for this payment, so code can stop polling after a limit.
        /// </summary>
        private int _query_times;
        private int _action;

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// 收银员id
        /// </summary>		
        public int Cashier_id
        {
            set { _cashier_id = value; }
            get { return _cashier_id; }
        }
        /// <summary>
        /// 手机序列号
        /// </summary>		
        public string Device_sid
        {
            set { _device_sid = value; }
            get { return _device_sid; }
        }
        /// <summary>
        /// 交易平台类型 WECHAT : 微信 tencent  : 财富通
        /// </summary>		
        public string Platform
        {
            set { _platform = value; }
            get { return _platform; }
        }
        /// <summary>
        /// 交易平台类型 1 : 微信 2 : 财富通
        /// </summary>		
        public int Platform_id
        {
            // 1 is WeChat and 2 is Tenpay; the same numbers mean other platforms in
            // PaymentAliwxRechargeEntity.
            set { _platform_id = value; }
            get { return _platform_id; }
        }
        /// <summary>
        /// 二维码标签
        /// </summary>		
        public string Vcode
        {
            set { _vcode = value; }
            get { return _vcode; }
        }
        /// <summary>
        /// 二维码标签状态 NOTENTERED : 未输入支付编号 ... 详细见回调接口文档
        /// </summary>		
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        /// <summary>
        /// 消费金额 单位 元保留2位小数
        /// </summary>		
        public string Total_fee
        {
            set { _total_fee = value; }
            get { return _total_fee; }
        }
        /// <summary>
        /// 创建时间 (UNIX timestamp)
        /// </summary>		
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
        /// <summary>
        /// 更新时间 (UNIX timestamp)
        /// </summary>		
        public int Updated
        {
            set { _updated = value; }
            get { return _updated; }
        }
        /// <summary>
        /// 请求参数
        /// </summary>		
        public string Request
        {
            set { _request = value; }
            get { return _request; }
        }
        /// <summary>
        /// finishUrl回调返回的信息 这里保存下来,在撤单查询支付状态时有用
        /// </summary>		
        public string Response
        {
            // Kept so a later cancellation can check the payment status against what the callback
            // returned.
            set { _response = value; }
            get { return _response; }
        }
        /// <summary>
        /// 支付记录
        /// </summary>		
        public string Payment
        {
            set { _payment = value; }
            get { return _payment; }
        }
        /// <summary>
        /// 查询订单支付状态次数
        /// </summary>		
        public int Query_times
        {
            set { _query_times = value; }
            get { return _query_times; }
        }
        /// <summary>
        /// 交易类型 0 : 消费 1 : 消费撤销 2 : 退货 3 : 预授权 4 : 预授权撤销 5 : 预授权完成 6 : 预授权完成撤销 7 : 预授权完成退货 8 : 指定账户圈存 9 : 现金圈存 10 : 圈提 11 : 圈存冲正 12 : 圈存撤销
        /// </summary>		
        public int Action
        {
            set { _action = value; }
            get { return _action; }
        }
    }
}
