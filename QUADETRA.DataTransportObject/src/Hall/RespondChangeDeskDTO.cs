using System.Runtime.Serialization;






namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 换台接口
    /// </summary>
    [DataContract]
    public class RespondChangeDeskDTO
    {
    }
}
