/*
 * Holds industryId and time as public fields rather than properties.
 */
namespace Kitchen.Model.Table
{
    /// <summary>
    /// 注册客户端
    /// </summary>
    public class MReg
    {
        public string industryId;
        public string time;
    }
}
