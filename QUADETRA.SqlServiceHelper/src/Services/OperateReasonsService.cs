/*
 * Loads the operation reasons of one type from c_reason and exposes each one as a bindable
 * OperateReason. Rows are copied into plain properties. Only IsSelected raises change
 * notification, so a view can track which reasons the user picks while the loaded data stays
 * fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DtoMapDtoModel;
using MySql.Data.MySqlClient;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 操作原因服务
    /// </summary>
    public class OperateReasonsService
    {
        /// <summary>
        /// Returns an empty list rather than null when no reason of that type exists. The enum is
        /// passed as its integer value to match reason_type_id.
        /// </summary>
        public static List<OperateReason> GetOperateReasons(OperateReasonTypes reasonType)
        {
            var sql = "select * from c_reason where reason_type_id=@ReasonTypeId";
            MySqlParameter[] prams = new MySqlParameter[]{new MySqlParameter("@ReasonTypeId",MySqlDbType.Int32){Value=(int)reasonType}};
           var dst= MySqlHelper.ExecuteDataSet(sql, prams);
           var ret = new List<OperateReason>();
           if(dst.Tables.Count>0 && dst.Tables[0].Rows.Count>0)
           {
               foreach (System.Data.DataRow item in dst.Tables[0].Rows)
               {
                   OperateReason opr = new OperateReason();
                   // int.Parse throws on a NULL or non-numeric code, id, reason_type_id or
                   // user_id. Nothing here catches that exception, so it reaches the caller.
                   opr.Code = int.Parse(item["code"].ToString());
                   opr.Id = int.Parse(item["id"].ToString());
                   opr.Reason = item["reason"].ToString();
                   opr.Reason_type = item["reason_type"].ToString();
                   opr.Reason_type_id = int.Parse(item["reason_type_id"].ToString());
                   opr.User_id = int.Parse(item["user_id"].ToString());
                   // Each call builds new objects that start unselected, so a selection is not
                   // carried from one call to the next.
                   opr.IsSelected = false;
                   ret.Add(opr);
               }
           }
           return ret;
        }
    }

    /// <summary>
    /// 操作原因
    /// </summary>
    public class OperateReason : NotifyObject
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private int user_id;

        public int User_id
        {
            get { return user_id; }
            set { user_id = value; }
        }
        private int reason_type_id;

        public int Reason_type_id
        {
            get { return reason_type_id; }
            set { reason_type_id = value; }
        }
        private int code;
        /// <summary>
        /// 原因编号
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; }
        }
        private string reason;
        /// <summary>
        /// 原因
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        private string reason_type;
        /// <summary>
        /// 原因类型
        /// </summary>
        public string Reason_type
        {
            get { return reason_type; }
            set { reason_type = value; }
        }
        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            // Only this setter notifies. Changes to the other properties after binding are not
            // seen by a view.
            set { isSelected = value; RaisePropertyChangedEvent("IsSelected"); }
        }
    }
}
