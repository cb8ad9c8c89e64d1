using System.Data;

namespace lannotor.IDAL
{
    /// <summary>
    /// 接口层users
    /// </summary>
    public interface Iusers
    {
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        lannotor.Model.UserInfo GetModel(int UserId);

        /// <summary>
        /// 把一行数据转成对象实体
        /// </summary>
        lannotor.Model.UserInfo DataRowToModel(DataRow row);

        /// <summary>
        /// 按本机IP得到登录的用户，IP为空时取最近登录的用户
        /// </summary>
        lannotor.Model.UserInfo GetUserByGuid(string localIp);
    }
}
