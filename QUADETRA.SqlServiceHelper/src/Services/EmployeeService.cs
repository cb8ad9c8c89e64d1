/*
 * Static lookups against the employee table keyed by worker number, plus an admin lookup by email
 * and a per-employee feature switch check. Every query binds its inputs as MySqlParameter values.
 * Each lookup reports "not found" with its own sentinel: false, empty string, -1, 0 or "0". The
 * parameterless GetStaffId prefers the waiter on the current order relation and otherwise falls
 * back to the logged-in staff id.
 */
using System;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
   /// <summary>
   /// 员工操作类
   /// </summary>
    public class EmployeeService 
    {
        /// <summary>
        /// 根据员工数工号获取员工姓名是否存在
        /// </summary>
        /// <param name="workerNum"></param>
        /// <returns></returns>
        public static bool IsWorkerNumExist(string workerNum)
        {
            try
            {
                // Empty input returns before any database call is made.
                if (string.IsNullOrEmpty(workerNum)) return false;
                string sql = "SELECT 1 FROM employee where worker_num=@Worker_num limit 1;";

                MySqlParameter[] parameters =
                {
                    new MySqlParameter("@Worker_num",MySqlDbType.String,50){Value=workerNum}
                };
                object obj = MySqlHelper.ExecuteScalar(sql, parameters);
                // The query selects the literal 1, so any matching row yields "1" and no row
                // yields null.
                return obj != null && obj.ToString() == "1";

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据员工数工号获取员工姓名
        /// </summary>
        /// <param name="workerNum"></param>
        /// <returns></returns>
        public static string GetStuffName(string workerNum)
        {
            if (string.IsNullOrEmpty(workerNum)) return string.Empty;
            try
            {

                string sql = "SELECT name FROM employee where worker_num=@Worker_num limit 1;";

                MySqlParameter[] parameters =
                {
                    new MySqlParameter("@Worker_num",MySqlDbType.String,50){Value=workerNum}
                };

                object obj = MySqlHelper.ExecuteScalar(sql, parameters);

                return obj != null ? obj.ToString() : "";
            }
            catch
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 根据员工数工号获取员工ID(主表)
        /// </summary>
        /// <param name="workerNum"></param>
        /// <returns></returns>
        public static int GetStaffId(string workerNum)
        {
            if (string.IsNullOrEmpty(workerNum)) return -1;
            try
            {
                string sql = "SELECT id FROM employee where worker_num=@Worker_num limit 1;";

                MySqlParameter[] parameters =
                {
                    new MySqlParameter("@Worker_num",MySqlDbType.String,50){Value=workerNum}
                };

                object obj = MySqlHelper.ExecuteScalar(sql, parameters);

                // A match is parsed as an int. If the id cannot be parsed, the catch turns the
                // exception into -1, the same value as no match.
                return obj != null ? int.Parse(obj.ToString()) : -1;
            }
            catch
            {
                return -1;
            }
        }


        /// <summary>
        /// 根据员工数工号获取员工ID(分表)
        /// </summary>
        /// <param name="workerNum"></param>
        /// <returns></returns>
        public static int GetEmployeeId(string workerNum)
        {
            // Empty input gives 0 here. A worker number with no matching row still gives -1: the
            // null scalar makes obj.ToString() throw, and the catch returns -1.
            if (string.IsNullOrEmpty(workerNum)) return 0;
            try
            {
                string sql = "SELECT id FROM employee where worker_num=@Worker_num limit 1;";

                MySqlParameter[] parameters =
                {
                    new MySqlParameter("@Worker_num",MySqlDbType.String,50){Value=workerNum}
                };

                object obj = MySqlHelper.ExecuteScalar(sql, parameters);

                return int.Parse(obj.ToString());
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns (employee id, admin id) as strings. The first is "0" for an empty worker number,
        /// "" when no non-deleted employee matches, or the id. The second is "0" when no admin
        /// email matches. Database exceptions are not caught here.
        /// </summary>
        public static Tuple<string,string> GetEmployeeId(string workerNum,string account)
        {
            string xID = "0";
            if (!string.IsNullOrEmpty(workerNum))
            {
                object obj1 = MySqlHelper.ExecuteScalar(
                    "select id from employee where worker_num =@WorkerNum and is_delete=0  LIMIT 1;",
                    new MySqlParameter[] { new MySqlParameter("@WorkerNum", MySqlDbType.String, 50) { Value = workerNum } });
                xID = obj1==null?"":obj1.ToString();
            }
            
            object obj2 = MySqlHelper.ExecuteScalar("SELECT id FROM adminers WHERE email=@Account LIMIT 1;",
                new MySqlParameter[] { new MySqlParameter("@Account", MySqlDbType.String) { Value = (object)account ?? DBNull.Value } });
            string mID = obj2 == null ? "0" : obj2.ToString();

            return new Tuple<string, string>(xID,mID);
        }

        /// <summary>
        /// 获取当前登录人ID（订台专用）
        /// </summary>
        public static int GetStaffId()
        {
            if (SystemValue.CurOrderWaiterRelation != null)
            {
                OrderWaiterRelation curOrderWaiterRelation = (OrderWaiterRelation)SystemValue.CurOrderWaiterRelation;
                int stuId = RelateWaiterService.GetStuffId(curOrderWaiterRelation.WorkerNum);
                return stuId > 0 ? stuId : OperationLogService.GetLoginStuffId();
            }
            return OperationLogService.GetLoginStuffId();
        }

        /// <summary>
        /// 判断某个员工，该功能是否打开
        /// 如果功能不存在，则返回-1；其他返回功能的打开状态
        /// </summary>
        /// <param name="workerNum"></param>
        /// <param name="featureAlias">点餐员功能别名</param>
        /// <returns></returns>
        public static int GetEmployeeFeatureStatus(string workerNum, string featureAlias)
        {
            try
            {
                if (string.IsNullOrEmpty(workerNum)) return -1;
                // Reads the open flag for the employee's group and the feature with this alias. If
                // either subquery finds nothing, the comparison is against NULL, no row matches
                // and the result is -1.
                string sql =
                    "select cgf.`open` from c_group_features cgf where cgf.feature_id=(select id from c_features where c_features.alias=@FeatureAlias limit 1) and cgf.group_id= " +
                    "(select group_id from employee where worker_num = @WorkerNum limit 1);";

                MySqlParameter[] parameters =
                {
                    new MySqlParameter("@FeatureAlias",MySqlDbType.String,50){Value=featureAlias},
                    new MySqlParameter("@WorkerNum",MySqlDbType.String,50){Value=workerNum}
                };

                object obj = MySqlHelper.ExecuteScalar(sql, parameters);

                // A database null converts to an empty string, so the check treats it like a
                // missing row. Any other value must be integer text, or the catch returns -1.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return int.Parse(obj.ToString());
                }
                return -1;
            }
            catch (Exception ex)
            {
                // Errors are logged and then reported as -1, the same value as "feature not
                // found".
                SysLogsManager.Instance.AddLogs("GetEmployeeFeatureStatus：" + ex.Message);
                return -1;
            }
        }
    }
}
