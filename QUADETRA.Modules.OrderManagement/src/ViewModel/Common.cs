/*
 * Enums for the order views: log categories, takeaway states 0–4, four layout choices, and action
 * states where -1 means cancelled.
 */
namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public enum RequestLogType
    {
        c_seat_order,
        c_takeaway,
        c_kc
    }
    public enum TakeAwayOrderState
    {
        待审核 = 0,
        进行中 = 1,
        已完成 = 2,
        已取消 = 3,
        配送中 = 4,
    }
    public enum OpenOrderInformationType
    {
        Model1,
        Model2,
        Model3,
        Model4,
    }

    public enum enumAction
    {
        进行中 = 0,
        已完成 = 1,
        已取消 = -1

    }
}
