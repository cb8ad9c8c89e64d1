/*
 * Empties the seat-combining tables once no row in c_seat still has a positive combine_id, so
 * their auto-increment numbering starts over; any database error is logged, not rethrown.
 */
using System;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.HandOver.Model
{
    public class HandOverService
    {
        /// <summary>
        /// 较验并台座位表,
        /// 如果没有任何并台记录,刷新一下包桌编号自动增长为0
        /// </summary>
        public static void ResetCombineSeatsNum()
        {
            try
            {
                var sql = @"SELECT COUNT(1) FROM c_seat cs WHERE cs.combine_id>0;";
                var result = MySqlHelper.ExecuteScalar(sql);
                // Only an exact zero count triggers the truncate; while any seat stays combined,
                // both tables are kept.
                if (Convert.ToInt32(result) == 0)
                {
                    //将包桌表重置
                    sql = @"TRUNCATE TABLE c_combine;
                                TRUNCATE TABLE c_combine_seat;";
                    MySqlHelper.ExecuteNonQuery(sql);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "并台序号", "");
            }
        }


    }
}
