/*
 * Classifies a POS operation into three kinds.
 */
namespace WpfClient.Modules.SettingsModule.View.Pos
{
    /// <summary>
    /// POS机操作类型：消费、打印成功后打小票，其它不打
    /// </summary>
    public enum PosOperType
    {
        Consume,
        Print,
        Other
    }
}
