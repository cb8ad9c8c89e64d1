using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 外卖出单打印列表
    /// </summary>
    [DataContract]
    public class RespondCPrintersManagerCallPrintDTO
    {
    }
}
