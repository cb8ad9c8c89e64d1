namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 菜品服务生产的订单行为分类可能有 :新开点单，加菜，……
    /// </summary>
    public enum OrderWaiterOperationTypes
    {
        /// <summary>
        /// 新开单加菜
        /// </summary>
        CreateOrder = 0x1,
        /// <summary>
        /// 加菜 
        /// </summary>
        AddDishes = 0x2,
        /// <summary>
        /// 改消费
        /// </summary>
        ChangeConsumption = 0x3,
        /// <summary>
        /// 取消整单
        /// </summary>
        CancelOrder = 0x4,
        /// <summary>
        /// 赠菜/退菜
        /// </summary>
        GiveOrRefundDishes = 0x5,
        /// <summary>
        /// 转台
        /// </summary>
        SwitchDeskOut = 0x8, //原台，也可以说成转出
        /// <summary>
        /// 转入
        /// </summary>
        SwitchDeskIn = 0x9,
    }
    /// <summary>
    /// 菜品服务生产的订单赠菜 退菜 取消op code which are numbers has the same of their status
    /// </summary>
    public enum GiveRefundTypes
    {
        /// <summary>
        /// 赠菜
        /// </summary>
        GiveDishes = 0x6,
        /// <summary>
        /// 退菜
        /// </summary>
        RefundDishes = 0x7,
        /// <summary>
        /// 取消赠菜
        /// </summary>
        CancelGive = 0x0A,
    }
}
