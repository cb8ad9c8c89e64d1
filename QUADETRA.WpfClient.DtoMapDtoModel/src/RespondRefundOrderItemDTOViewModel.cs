/*
 * One row of the refund list held in RespondRefundOrderDTOViewModel.OrderItems. All fields except
 * the integer Xh are strings stored as assigned, and each setter calls RaisePropertyChangedEvent
 * with its property name once the field is written.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 订单退款列表
    /// </summary>
    public class RespondRefundOrderItemDTOViewModel : NotifyObject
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

        public RespondRefundOrderItemDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// 退款单ID
        /// </summary>
        private string orderid;
        /// <summary>
        /// OrderID and OrderSN are separate strings. Nothing here derives one from the other or
        /// checks that either is set.
        /// </summary>
        public string OrderID
        {
            set
            {
                orderid = value;
                RaisePropertyChangedEvent("OrderID");
            }
            get { return orderid; }
        }
        /// <summary>
        /// 退款单号
        /// </summary>
        private string ordersn;
        public string OrderSN
        {
            set
            {
                ordersn = value;
                RaisePropertyChangedEvent("OrderSN");
            }
            get { return ordersn; }
        }

        /// <summary>
        /// 订金
        /// </summary>
        private string earnest;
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
        /// 退款金额
        /// </summary>
        private string refund_price;
        /// <summary>
        /// Refund_Price is text, so totals across rows need parsing; "10" and "5" joined give
        /// "105", not 15.
        /// </summary>
        public string Refund_Price
        {
            set
            {
                refund_price = value;
                RaisePropertyChangedEvent("Refund_Price");
            }
            get { return refund_price; }
        }
        /// <summary>
        /// 退款方式 1微信 2支付宝 3现金
        /// </summary>
        private string refund_type;
        /// <summary>
        /// The payment codes "1", "2" and "3" are the same as in
        /// RespondRefundOrderInfoDTOViewModel, and other strings pass through.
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
        /// 订单类型
        /// </summary>
        private string ordertype;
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
        /// 序号
        /// </summary>
        private int xh;
        /// <summary>
        /// Nothing in this class assigns row numbers, so a new row reads 0 until Xh is set.
        /// </summary>
        public int Xh
        {
            set
            {
                xh = value;
                RaisePropertyChangedEvent("Xh");
            }
            get { return xh; }
        }
       
        
    }
}
