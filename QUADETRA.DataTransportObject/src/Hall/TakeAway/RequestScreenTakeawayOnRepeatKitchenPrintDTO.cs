/*
 * Declares a request type with no members, so an instance carries nothing.
 */
namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    public class RequestScreenTakeawayOnRepeatKitchenPrintDTO
    {
    }
}
