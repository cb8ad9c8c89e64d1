/*
 * Reads merchant payment types from the c_merchant_pay_types table through MySqlHelper and builds
 * the list of payment types. The list holds cash first, then a combined WeChat/Alipay entry when
 * either is approved, then the stored custom types. The two id lookups return 0 for empty input,
 * no match or a database error, which they log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{


    public class PayTypeService
    {
        /// <summary>
        /// 根据支付方式名称（包含名称）取支付方式identity
        /// </summary>
        /// <param name="includeName"></param>
        /// <returns></returns>
        public static int GetPayTypeId(string includeName)
        {
            if (string.IsNullOrEmpty(includeName))
                return 0;
            try
            {
                // LIKE with the name wrapped in % matches any name that contains it, e.g. "card"
                // finds "Bank card". Any % or _ in the input also acts as a wildcard, and with
                // several matches LIMIT 1 without ORDER BY leaves the choice of row to the
                // database.
                var sql = "SELECT id FROM c_merchant_pay_types  WHERE name like @name LIMIT 1;";
                var result = MySqlHelper.ExecuteScalar(sql, new MySqlParameter("@name", "%" + includeName + "%"));
                if (result != null)
                {
                    return int.Parse(result.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "GetPayTypeId");
                return 0;
            }
        }

        /// <summary>
        /// 根据支付方式名称（包含名称）取扩展支付方式identity
        /// </summary>
        /// <param name="includeName"></param>
        /// <returns></returns>
        public static int GetThirdpartPayTypeId(string includeName)
        {
            if (string.IsNullOrEmpty(includeName))
                return 0;
            try
            {
                // Exact name match, restricted to rows with active = -1, unlike GetPayTypeId's
                // substring match over all rows.
                var sql = "SELECT id FROM c_merchant_pay_types  WHERE active=-1 and name = @name LIMIT 1;";
                var result = MySqlHelper.ExecuteScalar(sql, new MySqlParameter("@name", includeName));
                if (result != null)
                {
                    return int.Parse(result.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "GetThirdpartPayTypeId");
                return 0;
            }
        }

        /// <summary>
        /// 取支付方式列表
        /// </summary>
        /// <returns></returns>
        public static List<PayTypeModel> GetPayTypes()
        {
            // Built-in entries use CustomPayTypeId 0 and a fixed alias, while custom entries carry
            // their table id and an empty alias.
            List<PayTypeModel> payTypes = new List<PayTypeModel>();
            //常规支付方式
            payTypes.Add(new PayTypeModel()
            {
                CustomPayTypeId = 0,
                PayTypeAlias = "cash",
                PayTypeName = "现金",
                IsActive = 0
            });
            var yeePassed = SettingService.IsPayApplyPassed("yee_wx");
            var aliPassed = SettingService.IsPayApplyPassed("alipay");
            // The single | runs both settings checks, and the combined entry is added if either
            // passes; e.g. with only alipay approved the list is cash, the combined entry, then
            // the custom types.
            if (yeePassed | aliPassed)
            {
                payTypes.Add(new PayTypeModel()
                {
                    CustomPayTypeId = 0,
                    PayTypeAlias = "wxOrAli",
                    PayTypeName = "微信/支付宝",
                    IsActive = 0
                });
            }
            //自定义支付方式
            payTypes.AddRange(GetCustomPayTypes());
            return payTypes;
        }

        /// <summary>
        /// 取自定义支付方式
        /// </summary>
        /// <returns></returns>
        private static List<PayTypeModel> GetCustomPayTypes()
        {
            // Only undeleted rows with active = 0, in id order and capped at 1000, so the active =
            // -1 rows that GetThirdpartPayTypeId looks up are never listed.
            string sql = String.Format("SELECT id, name, active FROM c_merchant_pay_types WHERE is_del=0 and active=0 order by id asc limit 1000;");

            var result = MySqlHelper.ExecuteDataSet(sql);

            List<string> hasPayTypes = new List<string>();

            List<PayTypeModel> ptm = new List<PayTypeModel>();

            // No tables or no rows give an empty list; unlike the id lookups, a database error
            // here is not caught and reaches the caller.
            if (result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dataRow in result.Tables[0].Rows)
                {
                    PayTypeModel pmodel = new PayTypeModel();
                    pmodel.CustomPayTypeId = int.Parse(dataRow["id"].ToString());
                    pmodel.PayTypeName = dataRow["name"].ToString();
                    pmodel.IsActive = int.Parse(dataRow["active"].ToString());
                    pmodel.PayTypeAlias = "";
                    ptm.Add(pmodel);
                }
            }
            return ptm;
        }
    }
}
