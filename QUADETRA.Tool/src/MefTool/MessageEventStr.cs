/*
 * Region name constants. RefundCheckoutWinRegion's value is "RefundWinRegion", so markup and code
 * must use that value, not the field name.
 */
using Microsoft.Practices.Prism.Events;

namespace LorveZo.Tool.MefTool
{
    public static class MessageEventStr
    {
        public const string CheckoutWinRegion = "CheckoutWinRegion";

        public const string RefundCheckoutWinRegion = "RefundWinRegion";

        public const string SettingsMainRegion = "SettingsMainRegion";

        public const string SettingsSubRegion = "SettingsSubRegion";

        public const string ArtMainRegion = "ArtMainRegion";

        public const string ArtMainContentRegion = "ArtMainContentRegion";
    }
}
