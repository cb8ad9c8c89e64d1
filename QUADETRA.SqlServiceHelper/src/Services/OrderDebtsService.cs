/*
 * Lists the distinct debtor name and mobile pairs from c_order_debts, optionally filtered by a
 * name fragment. The result is an observable collection for binding.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 订单欠单服务
    /// </summary>
    public class OrderDebtsService
    {
        /// <summary>
        /// 获取已存在的欠单
        /// </summary>        
        public static ObservableCollection<RetDTO> GetExistDebts(string debtName)
        {
            DataSet ds = null;
            // distinct merges repeated debts with the same name and mobile into one entry. The
            // same name with a different mobile stays as two entries.
            string sql = "SELECT distinct name,mobile FROM c_order_debts ";
            // A non-empty name becomes a substring match: "ab" turns into %ab% and matches any
            // name containing it. A null or empty name lists every debtor.
            if (!string.IsNullOrEmpty(debtName))
            {
                debtName = "%" + debtName + "%";
                sql += " where name like @DebtName";
                MySqlParameter[] commandParams ={
                                                    new MySqlParameter("@DebtName",MySqlDbType.String,30){Value=debtName}
                                                };
                ds = MySqlHelper.ExecuteDataSet(sql, commandParams);
            }
            else
            {
                ds = MySqlHelper.ExecuteDataSet(sql);
            }
            var retColl = new ObservableCollection<RetDTO>();
            // An empty collection, not null, is returned when nothing matches. NULL name or mobile
            // values come back as empty strings.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    var retsTip = new RetDTO();
                    retsTip.Name = item["name"].ToString();
                    retsTip.Mobile = item["mobile"].ToString();
                    retColl.Add(retsTip);
                }
            }
            return retColl;
        }
    }
}
