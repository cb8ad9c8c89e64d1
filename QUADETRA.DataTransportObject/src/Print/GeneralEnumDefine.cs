namespace LorveZo.DataTransportObject.Print
{
    /// <summary>
    /// 订单来源，用于打印模块
    /// </summary>
    public enum FromEnum
    {
        /// <summary>
        /// 访问安卓本地端
        /// </summary>
        androidapp,    // 安卓本地端
        /// <summary>
        /// DCB中接入
        /// </summary>
        dcb, // 点菜宝
        /// <summary>
        /// 安卓的pad端
        /// </summary>
        pad, // 安卓的pad端
        /// <summary>
        /// pc端本地端
        /// </summary>
        pc, //pc终端
        /// <summary>
        /// 手机端
        /// </summary>
        mobile, //手机H5
        /// <summary>
        /// 网页
        /// </summary>
        web,   // 网页
        /// <summary>
        /// 微信公众号
        /// </summary>
        weixin, //微信公众号 CS后台没有
        /// <summary>
        /// 服务器端安卓 目前没有
        /// </summary>
        android,  // 服务器端 android
        /// <summary>
        /// 支付服务器 阿里
        /// </summary>
        ali,   //支付服务器 阿里
        /// <summary>
        /// 支付服务器：饿了么
        /// </summary>
        ele, //支付服务器 饿了么
        /// <summary>
        /// 支付服务器：美团 
        /// </summary>
        meituan, //支付服务器 美团
        /// <summary>
        /// 支付服务器：百度
        /// </summary>
        baidu,//支付服务器 百度
        /// <summary>
        /// 微盟服务器
        /// </summary>
        weimod, //微盟服务器
        /// <summary>
        /// 微信公众号小程序
        /// </summary>
        small_program,
        /// <summary>
        /// 好小二（亲情服务）
        /// </summary>
        Waiter,
        /// <summary>
        /// 一体机
        /// </summary>
        AllInOne,
        /// <summary>
        /// 扫码点餐
        /// </summary>
        ScanDish
    }
    /************************************************************************** 
     *
     * FOR PRINT MODULE
     *
     ***************************************************************************/
    /// <summary>
    /// 订单类型，用于打印模块
    /// </summary>
    public enum OrderTypeEnum
    {
        /// <summary>
        /// 微信小吃
        /// </summary>
        c_snack,
        /// <summary>
        /// 微信小吃_现金
        /// </summary>
        c_snack_cash,
        /// <summary>
        /// 微信外卖
        /// </summary>
        c_takeaway,
        /// <summary>
        /// 微信外卖_现金
        /// </summary>
        c_takeaway_cash,
        /// <summary>
        /// 微信预定订座
        /// </summary>
        c_seat_order,
        /// <summary>
        /// 多订单类型
        /// </summary>
        c_combine,
        /// <summary>
        /// 堂食
        /// </summary>
        Dining = c_seat_order,
        /// <summary>
        /// 快餐
        /// </summary>
        Snack = c_snack,
        /// <summary>
        /// 快餐现金结账
        /// </summary>
        SnackCashCheckout = c_snack_cash,
        /// <summary>
        /// 外卖
        /// </summary>
        Takeaway = c_takeaway,
        /// <summary>
        /// 会员
        /// </summary>
        VIP = c_combine + 1,
        /// <summary>
        /// 店内下单（同 c_seat_order）
        /// </summary>
        Seat_NoSeat = c_seat_order,
        /// <summary>
        /// 多订单（同 c_combine）
        /// </summary>
        Seat_Seat = c_combine,
        /// <summary>
        /// 快餐（同 c_snack）
        /// </summary>
        Snack_NoSeat = c_snack,
        /// <summary>
        /// 快餐现金（同 c_snack_cash）
        /// </summary>
        Snack_Seat = c_snack_cash,
        /// <summary>
        /// 外卖（同 c_takeaway）
        /// </summary>
        Takeaway_TWM = c_takeaway,
        /// <summary>
        /// 外卖现金（同 c_takeaway_cash）
        /// </summary>
        Takeaway_YM = c_takeaway_cash
    }
    /// <summary>
    /// 打印模块操作行为
    /// </summary>
    public enum PrintActionEnum
    {
        /// <summary>
        /// Members after Order are numbered 1, 2, 3 and so on in order; append new ones only at the
        /// end.
        /// </summary>
        Order = 0,//下单
        Add, // 加菜
        Sub, // 退款or减菜 
        Check, // 结账
        Pre, // 预结单
        Re_Print_Kitchen, //再次打印厨打or下单
        Hurry_Dishes,//催菜 
        Ji_Qi,//忌口
        Jiao_Qi,//叫起
        Qi_Cai,//起菜
        Re_Check,//复审
        Detailed,//总结账
        Debt,//挂账
        CheckAgain,//重打结账单
        PrintList,//打印清单
        SettleAccounts,//挂账还款单
    }
    /// <summary>
    /// 打印机类型
    /// </summary>
    public enum PrintTypeEnum
    {
        /// <summary>
        /// 前台打印
        /// </summary>
        Front = 1,
        /// <summary>
        /// IP打印
        /// </summary>
        IP,
        /// <summary>
        /// 厨打
        /// </summary>
        Kitchen
    }
    /// <summary>
    /// Cash starts at 1, giving WXPay 5 and AliPay 6; Cash_Coupon is pinned to 23, so values 7 to
    /// 22 belong to no member.
    /// </summary>
    public enum PayTypeEnum
    {
        Cash = 1, //现金
        Card, //支付卡
        Bank, //银行转账
        Online, //账上余额
        /// <summary>
        /// WXPay and AliPay take their values from position, so reordering these members changes
        /// stored codes.
        /// </summary>
        WXPay,
        AliPay,
        Cash_Coupon = 23 //现金券
    }
}
