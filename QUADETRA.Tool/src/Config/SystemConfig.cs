/*
 * Enums naming the current screen, user type, log channel, checkout source and kind of spoken
 * notification.
 */
namespace LorveZo.Tool.Config
{
    public enum CurrentView
    {
        LoginView = 0,
        HallMainView = 1,
        HallOrderView = 2,
        SnackMainView = 3,
        TakeawayView = 4,
        CheckoutView = 5,
        CheckoutSuccess = 6,
        ReservateView = 7,
        OrderMgtView = 8,
        MsgCenterView = 9,
        SettingView = 10,
        PrintMgtView = 11,
        MemberView = 12,
        Other = 13,
        ProblemSubmitView = 14
    }

    public enum enumUserType
    {
        Hall = 1,
        Snack = 16
    }

    public enum LogType
    {
        All = 0,
        WorkerMan = 1,
        Sql = 2,
        Xmpp = 3,
        Socket = 4,
        /// <summary>
        /// None takes the next implicit value, 5.
        /// </summary>
        None
    }

    /// <summary>
    /// Values are implicit, 0 to 21, so inserting a member shifts every later value.
    /// </summary>
    public enum CheckoutEnum
    {
        Hall,
        Takeaway,
        Snack,
        HallOrder,
        TakeawayOrder,
        SnackOrder,
        RefundOrder,
        HallAddGoods,
        HistoryOrder,
        RepealOrder,
        BindCard,
        BillBreakage,
        AllDay,
        // 结账来源：免单、未从结账界面进入
        Free,
        NeverCheckout,
        // 订单管理、快餐与挂账还款的结账来源（按名称传给结账界面）
        Normal,
        Kc,
        /// <summary>
        /// 外卖 and takeaway are distinct members with different values, 17 and 18.
        /// </summary>
        外卖,
        takeaway,
        AccountPayment,
        指定外卖,
        指定挂账
    }

    public enum AutoVoiceEnum
    {
        staff_call,
        customer_call,
        wei_xin_msg,
        mobile_call,
        takeaway_msg,
        reservation_msg,
        /// <summary>
        /// Values are implicit from 0 to 6, so OrderSuccess is 6.
        /// </summary>
        OrderSuccess
    }
}
