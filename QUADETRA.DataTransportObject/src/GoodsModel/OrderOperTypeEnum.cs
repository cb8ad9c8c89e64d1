namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 服务员关联的操作类型（OrderWaiterRelation.OperType 的取值：1 开台，2 加菜，3 更改消费）
    /// </summary>
    public enum OrderOperTypeEnum
    {
        ORDERTABLE_OPEN = 1,
        ORDER_ADDDISH = 2,
        ORDERDISH_MODIFYPRICE = 3
    }
}
