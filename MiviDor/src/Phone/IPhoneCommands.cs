namespace MiviDor.Phone
{
    /// <summary>
    /// 摘机响应电话命令接口
    /// </summary>
    public interface IPhoneCommands
    {
        /// <summary>
        /// 接摘机
        /// </summary>
        void PhoneHook();

        /// <summary>
        /// 电话挂机
        /// </summary>
        void PhoneHang();

        /// <summary>
        /// 获取来电显示
        /// </summary>
        void GetCallId(string phoneNum);

        /// <summary>
        /// 暂停来电
        /// </summary>
        void StopCallIn();

        /// <summary>
        /// 远程挂机
        /// </summary>
        void RemoteHang();

        /// <summary>
        /// 电话忙
        /// </summary>
        void PhoneBusy();

        /// <summary>
        /// 设备未就绪
        /// </summary>
        void DeviceError();

        /// <summary>
        /// 其他错误
        /// </summary>
        void OtherReason();

        /// <summary>
        /// 命令行写日志
        /// </summary>
        /// <param name="logText">日志记录内容</param>
        void WriteLog(string logText);
    }
}
