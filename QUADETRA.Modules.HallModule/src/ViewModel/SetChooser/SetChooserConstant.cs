/*
 * Shared string values for the set-meal chooser. Two of them are part type values, and the rest
 * are names for selection UI messages and callbacks.
 */
namespace WpfClient.Modules.HallModule.ViewModel.SetChooser
{
    public static class SetChooserConstant
    {
        /// <summary>
        /// "amount-fixed" marks a choosable part and "fixed" marks a fixed part.
        /// </summary>
        public const string ChoosableType = "amount-fixed";
        public const string FixedType = "fixed";
        public const string SelectFoodSetUI = "SelectFoodSetUI";
        public const string SendSelectFoodSetUISource = "SendSelectFoodSetUISource";
        public const string FastFoodSelectFoodSetCallBack = "FastFoodSelectFoodSetCallBack";
        public const string HallViewSelectFoodSetCallBack = "HallViewSelectFoodSetCallBack";
        public const string OrderViewSelectFoodSetCallBack = "OrderViewSelectFoodSetCallBack";
    }
}
