namespace LorveZo.DataTransportObject
{
    #region Remote
    /// <summary>
    /// 客户端的远程接入状态
    /// </summary>
    public enum RemoteAccessStatuses
    { 
    	//未知，无效
        Unknown = 0, 
        //正常
        Ok = 1,
        //失败
        Failed = 2,
        //请求异常（尚未得到服务器的答复）
        HttpRequestException = 3,
    }
    #endregion
    #region OrderModel
    /// <summary>
    /// 外卖订单状态
    /// </summary>
    public enum TakeawayOrderStates
    {
        /// <summary>
        /// 待审核
        /// </summary>
        ToBeAudited = 0,
        /// <summary>
        /// 拒绝
        /// </summary>
        Refused = 1,
        /// <summary>
        /// 已接受
        /// </summary>
        Accepted = 2,
        /// <summary>
        /// 制作中
        /// </summary>
        Cooking = 3,
        /// <summary>
        /// 配送中
        /// </summary>
        Distributing = 4,
        /// <summary>
        /// 订单完成
        /// </summary>
        OrderComplete = 5,
        /// <summary>
        /// 待配送
        /// </summary>
        ToBeDistribute = 6,
        /// <summary>
        /// 配送完成
        /// </summary>
        DistributeOver = 7
    }
    #endregion
}
