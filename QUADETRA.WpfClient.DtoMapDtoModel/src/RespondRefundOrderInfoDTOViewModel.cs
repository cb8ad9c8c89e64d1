/*
 * Carries the full detail of one refund for binding, from status and amounts through payment
 * method, order type, operator, member and dates. Every field is a string set independently, and
 * nothing converts amounts, validates codes or keeps related values consistent. Each setter
 * assigns its backing field before calling RaisePropertyChangedEvent, so listeners read the new
 * value.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 退款详细
    /// </summary>
    public class RespondRefundOrderInfoDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RespondRefundOrderInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// 状态：0已选择未处理 1已申请未领取 2已取消 3已完成
        /// </summary>
        private string active;
        /// <summary>
        /// The status is one of the strings "0" to "3". A new instance reads null, which matches no
        /// status, and an unknown code is stored unchanged.
        /// </summary>
        public string Active
        {
            set
            {
                active = value;
                RaisePropertyChangedEvent("Active");
            }
            get { return active; }
        }
        /// <summary>
        /// 订金
        /// </summary>
        private string earnest;
        /// <summary>
        /// Earnest, OrderPrice and RefundPrice are text. Any check that a refund does not exceed
        /// the order price must parse them first, because ordinal string comparison ranks "90"
        /// above "100".
        /// </summary>
        public string Earnest
        {
            set
            {
                earnest = value;
                RaisePropertyChangedEvent("Earnest");
            }
            get { return earnest; }
        }
        /// <summary>
        /// 订单价格
        /// </summary>
        private string orderprice;
        public string OrderPrice
        {
            set
            {
                orderprice = value;
                RaisePropertyChangedEvent("OrderPrice");
            }
            get { return orderprice; }
        }
        /// <summary>
        /// 退款金额
        /// </summary>
        private string refundprice;
        public string RefundPrice
        {
            set
            {
                refundprice = value;
                RaisePropertyChangedEvent("RefundPrice");
            }
            get { return refundprice; }
        }
        /// <summary>
        /// 退款方式 1微信 2支付宝 3现金
        /// </summary>
        private string refund_type;
        /// <summary>
        /// The payment codes are the strings "1", "2" and "3", matching
        /// RespondRefundOrderItemDTOViewModel. No other value is rejected.
        /// </summary>
        public string Refund_Type
        {
            set
            {
                refund_type = value;
                RaisePropertyChangedEvent("Refund_Type");
            }
            get { return refund_type; }
        }
        /// <summary>
        /// 处理方式
        /// </summary>
        private string operationtype;
        /// <summary>
        /// OperationType and ProcessingType are independent free-text fields, and no codes are
        /// enforced for them here.
        /// </summary>
        public string OperationType
        {
            set
            {
                operationtype = value;
                RaisePropertyChangedEvent("OperationType");
            }
            get { return operationtype; }
        }
        /// <summary>
        /// 订单类型
        /// </summary>
        private string ordertype;
        /// <summary>
        /// OrderType and RefundOrderType are separate strings, and either may be set without the
        /// other.
        /// </summary>
        public string OrderType
        {
            set
            {
                ordertype = value;
                RaisePropertyChangedEvent("OrderType");
            }
            get { return ordertype; }
        }
        /// <summary>
        /// 处理类型
        /// </summary>
        private string processingtype;
        public string ProcessingType
        {
            set
            {
                processingtype = value;
                RaisePropertyChangedEvent("ProcessingType");
            }
            get { return processingtype; }
        }
        /// <summary>
        /// 订单类型
        /// </summary>
        private string refundordertype;
        public string RefundOrderType
        {
            set
            {
                refundordertype = value;
                RaisePropertyChangedEvent("RefundOrderType");
            }
            get { return refundordertype; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        private string operatorperson;
        public string OperatorPerson
        {
            set
            {
                operatorperson = value;
                RaisePropertyChangedEvent("OperatorPerson");
            }
            get { return operatorperson; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        private string createdate;
        /// <summary>
        /// CreateDate is stored as text, so ordering rows by it compares characters, not dates.
        /// </summary>
        public string CreateDate
        {
            set
            {
                createdate = value;
                RaisePropertyChangedEvent("CreateDate");
            }
            get { return createdate; }
        }
        /// <summary>
        /// 订单比例
        /// </summary>
        private string refundproportion;
        /// <summary>
        /// Nothing here computes the proportion. A refund of 50 on an order of 200 would be a
        /// quarter, but that figure is present only if the caller stores it.
        /// </summary>
        public string RefundProportion
        {
            set
            {
                refundproportion = value;
                RaisePropertyChangedEvent("RefundProportion");
            }
            get { return refundproportion; }
        }
        /// <summary>
        /// 退款原因
        /// </summary>
        private string refundreason;
        public string RefundReason
        {
            set
            {
                refundreason = value;
                RaisePropertyChangedEvent("RefundReason");
            }
            get { return refundreason; }
        }

        /// <summary>
        /// 会员卡
        /// </summary>
        private string membercard;
        /// <summary>
        /// MemberCard, MemberName and Mobile describe the member but are not looked up or checked
        /// against each other here.
        /// </summary>
        public string MemberCard
        {
            set
            {
                membercard = value;
                RaisePropertyChangedEvent("MemberCard");
            }
            get { return membercard; }
        }
        /// <summary>
        /// 订单编号
        /// </summary>
        private string ordersn;
        /// <summary>
        /// The order number is text, so leading zeros and letters are preserved.
        /// </summary>
        public string OrderSn
        {
            set
            {
                ordersn = value;
                RaisePropertyChangedEvent("OrderSn");
            }
            get { return ordersn; }
        }
        /// <summary>
        /// 会员名
        /// </summary>
        private string membername;
        public string MemberName
        {
            set
            {
                membername = value;
                RaisePropertyChangedEvent("MemberName");
            }
            get { return membername; }
        }
        /// <summary>
        /// 订单性质
        /// </summary>
        private string orderform;
        public string OrderForm
        {
            set
            {
                orderform = value;
                RaisePropertyChangedEvent("OrderForm");
            }
            get { return orderform; }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        private string mobile;
        public string Mobile
        {
            set
            {
                mobile = value;
                RaisePropertyChangedEvent("Mobile");
            }
            get { return mobile; }
        }
       
    }
}
