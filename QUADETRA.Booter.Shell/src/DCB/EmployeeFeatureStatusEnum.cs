namespace LorveZo.WpfClient.Booter.Shell.DCB
{
    /// <summary>
    /// 员工权限开关状态(c_group_features.open)
    /// </summary>
    public enum EmployeeFeatureStatusEnum
    {
        /// <summary>
        /// 未开启
        /// </summary>
        No = 0,

        /// <summary>
        /// 已开启
        /// </summary>
        Yes = 1
    }
}
