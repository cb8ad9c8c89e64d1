namespace WpfClient.Modules.Coupon
{
    /// <summary>
    /// A plain data holder with no change notification, so the UI does not see edits made after
    /// binding.
    /// </summary>
    public class SpecialType
    {
        /// <summary>
        /// 专柜类型名称
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// 专柜类型别名
        /// </summary>
        public string TypeAlias { get; set; }
    }
}
