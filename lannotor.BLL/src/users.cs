/*
 * Forwards user lookups to a factory-created data-access object and converts a DataTable into
 * UserInfo models, leaving each row's mapping to that same object.
 */
using System.Collections.Generic;
using System.Data;
using lannotor.Model;

namespace lannotor.BLL
{
    /// <summary>
    /// users
    /// </summary>
    public class users
    {
        /// <summary>
        /// Created once per instance; every method delegates to it.
        /// </summary>
        private readonly lannotor.IDAL.Iusers dal = DALFactory.DataAccess.Createusers();

        public users()
        { }
        
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public lannotor.Model.UserInfo GetModel(int UserId)
        {
            return dal.GetModel(UserId);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<lannotor.Model.UserInfo> DataTableToList(DataTable dt)
        {
            List<lannotor.Model.UserInfo> modelList = new List<lannotor.Model.UserInfo>();
            int rowsCount = dt.Rows.Count;
            // An empty table returns an empty list, not null.
            if (rowsCount > 0)
            {
                lannotor.Model.UserInfo model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows mapped to null are dropped: three rows with one null give two models.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public lannotor.Model.UserInfo GetUserByGuid(string localIp)
        {
            // localIp is passed through unchanged as the lookup key.
            return dal.GetUserByGuid(localIp);
        }
    }
}
