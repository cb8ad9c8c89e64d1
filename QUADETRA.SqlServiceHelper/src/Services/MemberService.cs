/*
 * Member data access that mixes a cloud call with direct MySQL queries. Takeaway customers from
 * third-party channels are registered remotely with a form-encoded request. Recharge records, sid
 * lookups and level lookups go straight to the local c_member tables. The remote registration logs
 * and swallows its errors, while the database methods let exceptions reach the caller.
 */
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;

using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 会员服务
    /// </summary>
    public static class MemberService
    {
        /// <summary>
        /// 添加第三方渠道的会员
        /// </summary>
        /// <param name="reqTakeawayInfo"></param>
        public static void SaveThirdpartMember(RequestTakeAwayInfoDTO reqTakeawayInfo)
        {
            try
            {
                //增加第三方渠道
                int memeberFrom = 2;//0 后台添加 1：APP 2:ERP
                // Channel codes map to source numbers: "ele" gives 11, "meituan" gives 12, and
                // anything else, including null, gives 13. The initial value of 2 is therefore
                // always overwritten.
                switch (reqTakeawayInfo.ComeFrom)
                {
                    case "ele"://饿了么
                        memeberFrom = 11;
                        break;
                    case "meituan"://美团
                        memeberFrom = 12;
                        break;
                    default:
                        memeberFrom = 13;//系统
                        break;
                }
                //ScreenMember/onAddClick2
                string p = string.Format("device_sid={0}&mobile={1}&name={2}&address={3}&from={4}&level_id=0", ConfigManager.Instance.Config.GUID, Uri.EscapeDataString(reqTakeawayInfo.ContactPhone ?? ""), Uri.EscapeDataString(reqTakeawayInfo.ContactName ?? ""), Uri.EscapeDataString(reqTakeawayInfo.Address ?? ""), memeberFrom);
                var url = UrlPathInfo.Instance.UrlBasePath + "ScreenMember/onAddClick2";
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, p);
                var result1 = SingleJsonConvertHelper.Instance.ConvertToJson<Object>(result.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("SaveThirdpartMember: " + ex.Message);
            }
        }

        /// <summary>
        /// 增加会员充值记录
        /// </summary>
        /// <param name="memberId">会员Id</param>
        /// <param name="staffId">员工Id</param>
        /// <returns>会员充值记录Id</returns>
        public static string AddMemberRechargeRecord(string memberId, string staffId)
        {
            // The insert and SELECT LAST_INSERT_ID() run as one command on one connection, so the
            // id read back belongs to this insert. The insert yields no result set, which makes
            // the id the scalar that is returned.
            var sql = "insert into c_member_recharge_record(member_id, staff_id) ";
            sql += "values (@MemberId, @StaffId);";
            sql += "select LAST_INSERT_ID();";
            var commandParams = new MySqlParameter[]
            {
                new MySqlParameter("@MemberId",MySqlDbType.String){Value = memberId},
                new MySqlParameter("@StaffId", MySqlDbType.String){Value = staffId}
            };
            var result = MySqlHelper.ExecuteScalar(sql.ToString(), commandParams);
            if (result!=null)
            {
                return result.ToString();
            }
            // An empty string means no id came back. Callers must test for it before using the
            // value as a record id.
            return "";
        }
        /// <summary>
        /// 通过memberId获得会员sid
        /// </summary>
        /// <param name="membreId">会员Id</param>
        /// <returns>会员sid</returns>
        public static string GetMemberSidById(string membreId)
        {
            MySqlParameter[] commandParams = {
                                                 new MySqlParameter("@Id", MySqlDbType.VarChar){Value = membreId}
                                             };
            var obj = MySqlHelper.ExecuteScalar(
                "SELECT sid FROM c_member WHERE id=@Id LIMIT 1;", commandParams);
            // A missing member gives null, and a NULL sid gives DBNull, which prints as empty.
            // Both cases return an empty string.
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 获得会员等级
        /// </summary>
        /// <param name="memId"></param>
        /// <returns></returns>
        public static MemberLevelIdDto GetMemberLevelIdModel(int memId)
        {
            DataSet ds = null;
            // memId is an int, so only digits and a sign reach the SQL text. The subquery picks
            // the member's level row; a member with no level, or an unknown id, yields no rows.
            var sb = string.Format("select * from c_member_level_id where id=(select member_level_id from c_member where id={0});",memId);
            ds = MySqlHelper.ExecuteDataSet(sb);
           if(ds.Tables.Count>0&&ds.Tables[0].Rows.Count>0)
            {
               // The loop returns on the first row, so at most one level is produced. int.Parse
               // throws if a numeric column is NULL or not an integer, for example a rebate stored
               // as 9.50.
               foreach (System.Data.DataRow item in ds.Tables[0].Rows)
               {
                   MemberLevelIdDto mem=new MemberLevelIdDto();
                   mem.Id=int.Parse(item["id"].ToString());
                   mem.Name=item["name"].ToString();
                   mem.Rebate=int.Parse(item["rebate"].ToString());
                   mem.Point_rate=int.Parse(item["point_rate"].ToString());
                   mem.Level=int.Parse(item["level"].ToString());
                   mem.Tongyi=int.Parse(item["tongyi"].ToString());
                   mem.Sort=int.Parse(item["sort"].ToString());
                   return mem;
               }
            }
            // null means no level row was found.
            return null;
        }
    }
}
