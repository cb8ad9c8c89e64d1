/*
 * Implements Iusers over the users table. Each lookup runs one parameterized query through
 * Helper.Query, takes at most the first row and hands it to DataRowToModel, returning null when
 * nothing matches. DataRowToModel copies each column onto UserInfo, turning DBNull into null for
 * text and 0 for numbers through the Text and Number helpers.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using lannotor.IDAL;

namespace lannotor.MySQLDAL
{
    /// <summary>
    /// 数据访问类:users
    /// </summary>
    public class users : Iusers
    {
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public lannotor.Model.UserInfo GetModel(int UserId)
        {
            // limit 1 plus the Rows.Count check means a missing id gives null.
            var dt = Helper.Query("select * from users where id=@id limit 1", new MySqlParameter("@id", UserId));
            return dt.Rows.Count > 0 ? DataRowToModel(dt.Rows[0]) : null;
        }

        /// <summary>
        /// 按本机IP得到登录的用户，IP为空时取最近登录的用户
        /// </summary>
        public lannotor.Model.UserInfo GetUserByGuid(string localIp)
        {
            // When @ip is empty the ip test is skipped, so any logged-in user qualifies and the
            // ordering picks the latest login. Otherwise only the logged-in user with that IP is
            // taken, again the latest one if several match.
            var dt = Helper.Query("select * from users where is_login=1 and (@ip='' or ip=@ip) order by last_login_time desc limit 1",
                new MySqlParameter("@ip", localIp ?? string.Empty));
            return dt.Rows.Count > 0 ? DataRowToModel(dt.Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public lannotor.Model.UserInfo DataRowToModel(DataRow row)
        {
            // A null row yields null instead of an exception.
            if (row == null)
            {
                return null;
            }
            var model = new lannotor.Model.UserInfo();
            // id is read without a DBNull check, so the row must hold an id.
            model.Id = Convert.ToInt32(row["id"]);
            model.Email = Text(row, "email");
            model.Pwd = Text(row, "pwd");
            model.Is_remember = Number(row, "is_remember");
            model.Is_autologin = Number(row, "is_autologin");
            // A NULL last_login_time leaves the property at its default value.
            if (row["last_login_time"] != DBNull.Value)
            {
                model.Last_login_time = Convert.ToDateTime(row["last_login_time"]);
            }
            model.Device_sid = Text(row, "device_sid");
            model.Master_id = Text(row, "master_id");
            model.Name = Text(row, "name");
            model.Support_tel = Text(row, "support_tel");
            model.Cmerchant_name = Text(row, "cmerchant_name");
            model.Merchant_name = Text(row, "merchant_name");
            model.Industry_id = Text(row, "industry_id");
            model.Token = Text(row, "token");
            model.Cmerchant_tel = Text(row, "cmerchant_tel");
            model.Is_logout = Number(row, "is_logout");
            model.User_id = Text(row, "user_id");
            model.Domain = Text(row, "domain");
            // update_time is read as a 64-bit number, and as 0 when NULL.
            model.Update_time = row["update_time"] == DBNull.Value ? 0 : Convert.ToInt64(row["update_time"]);
            model.Is_login = Number(row, "is_login");
            model.Shop = Text(row, "shop");
            // Number returns int, which is narrowed to short to fit this field.
            model.Is_seat_active_change = (short)Number(row, "is_seat_active_change");
            model.Ip = Text(row, "ip");
            return model;
        }

        private static string Text(DataRow row, string column)
        {
            // DBNull becomes null rather than an empty string; any other value becomes its
            // ToString text.
            return row[column] == DBNull.Value ? null : row[column].ToString();
        }

        private static int Number(DataRow row, string column)
        {
            // Convert.ToInt32 reads TINYINT and other numeric column types, and DBNull maps to 0.
            return row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
        }
    }
}
