/*
 * Wraps one member-lookup string so the coupon window's member popup can bind its Name.
 */
namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    public class PhoneInfo
    {
        public string Name { get; set; }
    }
}
