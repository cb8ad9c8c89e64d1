namespace LorveZo.WpfClient.Booter.Shell.DCB
{
    /// <summary>
    /// 已在点菜宝上登录的员工
    /// </summary>
    public class DcbStaff
    {
        /// <summary>
        /// 点菜宝机器编号
        /// </summary>
        public string DcbSerial { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        public int StuffId { get; set; }

        /// <summary>
        /// 员工姓名
        /// </summary>
        public string StuffName { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string WorkerNum { get; set; }
    }
}
