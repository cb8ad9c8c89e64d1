using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 完成打印
    /// </summary>
    [DataContract]
    public class RespondCPrintersTaskBackTaskDTO
    {

    }
}
