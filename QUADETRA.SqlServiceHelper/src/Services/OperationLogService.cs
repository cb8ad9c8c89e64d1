/*
 * Writes and reads operation log rows in c_operation_log and cloud log rows in c_log, and resolves
 * staff ids for the logged-in and authorizing users. Add inserts one row stamped with the database
 * server's clock. GetOperationLogs builds a filtered, paged query joined to orders, seats and
 * employees, and returns one page plus paging data. AddCLog joins an open transaction when
 * CommonServices.TransConn is set, so its row is written only when that transaction commits. Add
 * and GetOperationLogs turn errors into -1 or null, whereas AddCLog logs and rethrows.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject.LogsModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class OperationLogService
    {
        /// <summary>
        /// 添加操作日志
        /// </summary>
        /// <param name="model">Operationlog模型</param>
        /// <returns>添加的条数(原因个数)</returns>
        public static int Add(Model.OperationlogModel model)
        {
            try
            {
                // The result is 0 when model is null, the affected-row count after an insert, and
                // -1 when the insert throws. Callers can therefore tell a skipped call from a
                // failure.
                int result = 0;

                if (model != null)
                {
                    {
                        string sqlCommand = "insert into c_operation_log(";
                        sqlCommand += "type,created,operator_id,content,authorizer_id,come_from,order_id,is_syn,goods_id,member_id)";
                        sqlCommand += " values (";
                        // created comes from UNIX_TIMESTAMP() on the database server, not from
                        // this machine, so log times follow the server clock.
                        sqlCommand += "@Type,UNIX_TIMESTAMP(),@OperatorId,@Content,@AuthorizerId,@ComeFrom,@OrderId,@IsSyn,@GoodId,@MemberId);";

                        MySqlParameter[] commandParams = {
                                                          new MySqlParameter("@Type",MySqlDbType.String){Value = model.Type},
                                                          new MySqlParameter("@OperatorId",MySqlDbType.Int32){Value = model.OperatorId},
                                                          new MySqlParameter("@Content",MySqlDbType.String,50){Value =  model.Content},
                                                          new MySqlParameter("@AuthorizerId",MySqlDbType.Int32){Value =  model.AuthorizerId},
                                                          new MySqlParameter("@ComeFrom",MySqlDbType.String,10){Value =  model.ComeFrom},
                                                          new MySqlParameter("@OrderId",MySqlDbType.Int32){Value = model.OrderId},
                                                          new MySqlParameter("@IsSyn",MySqlDbType.Byte){Value =  model.IsSyn},
                                                          new MySqlParameter("@GoodId",MySqlDbType.Int32){Value = model.GoodsId},
                                                          new MySqlParameter("@MemberId",MySqlDbType.Int32){Value = model.MemberId}
                                                      };

                        result += MySqlHelper.ExecuteNonQuery(sqlCommand.ToString(), commandParams);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OperationLogService.Add(*): " + ex.Message);
                return -1;
            }
        }

        public static RespondLogsDTO GetOperationLogs(string operTypeAliases, int operatorId, string createStart, string createEnd, string orderIdOrDeskName, int page, int pageSize)
        {
            // skip is the row offset for LIMIT; page 3 with a pageSize of 20 skips 40 rows. page
            // must be 1 or more, because page 0 gives a negative offset that MySQL rejects.
            int skip = (page - 1) * pageSize;//跳过条数
            try
            {
                // SQL_CALC_FOUND_ROWS makes the server count all matching rows before LIMIT, and
                // the trailing SELECT FOUND_ROWS() reads that total back. Both statements must run
                // in this one command so they share a connection.
                string sqlCommand = @"select SQL_CALC_FOUND_ROWS
	                            co.sn, 
	                            cs.`no`,
	                            col.`type`,
	                            col.created,
	                            CONCAT(emp.worker_num,'/', emp.`name`) as operatorInfo,
	                            CONCAT(empa.worker_num,'/',empa.`name`) as authorizerInfo,
	                            col.content,
	                            col.come_from
	                            from c_operation_log col
	                            inner join c_order co on co.id=col.order_id
	                            left join seat_order so on so.order_id = col.order_id 
	                            left join c_seat cs on cs.id=so.seat_id
	                            left join employee emp on emp.id=col.operator_id
                                left join employee empa on empa.id=col.authorizer_id where ";

                var typeParams = new List<MySqlParameter>();
                if (!string.IsNullOrEmpty(operTypeAliases))
                {
                    var typeNames = new List<string>();
                    // operTypeAliases is a comma-separated list. Each item is trimmed, unwrapped
                    // if it sits in matching single or double quotes, and bound as its own
                    // parameter. For example, 'a', "b" becomes @OperType0 = a and @OperType1 = b,
                    // giving col.type in (@OperType0,@OperType1).
                    foreach (var alias in operTypeAliases.Split(','))
                    {
                        var value = alias.Trim();
                        if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
                        {
                            value = value.Substring(1, value.Length - 2);
                        }
                        // Names are numbered by position, so duplicate aliases still get distinct
                        // parameters.
                        var paramName = "@OperType" + typeNames.Count;
                        typeNames.Add(paramName);
                        typeParams.Add(new MySqlParameter(paramName, MySqlDbType.String) { Value = value });
                    }
                    sqlCommand += string.Format("col.type in ({0}) ", string.Join(",", typeNames));
                }
                else
                {
                    // 1=1 gives the WHERE already appended a valid condition, so every later
                    // filter can start with "and".
                    sqlCommand += "1=1 ";
                }
                // The bounds are passed as text and converted by unix_timestamp on the server, so
                // they must be date strings MySQL can parse. Both comparisons are exclusive.
                sqlCommand += !string.IsNullOrEmpty(createStart) ? " and col.created > unix_timestamp(@CreateStart) " : "";
                sqlCommand += !string.IsNullOrEmpty(createEnd) ? " and col.created < unix_timestamp(@CreateEnd) " : "";
                // operatorId is an int, so only digits reach the text. Zero or less means all
                // operators.
                sqlCommand += operatorId > 0 ? string.Format(" and col.operator_id={0} ", operatorId) : "";
                // One pattern matches either the order sn or the seat number as a substring; "12"
                // becomes %12% and finds sn 1205 as well as desk A12.
                sqlCommand += !string.IsNullOrEmpty(orderIdOrDeskName) ? " and (co.sn like @SearchPattern or cs.`no` like @SearchPattern)" : "";
                // Ordering by id descending puts the newest logs first.
                sqlCommand += string.Format(" order by col.id desc limit {0},{1}; ", skip, pageSize);
                sqlCommand += "SELECT FOUND_ROWS();";

                // These three parameters are always bound, with empty values when their filter is
                // off.
                MySqlParameter[] commandParams = {
                                                     new MySqlParameter("@SearchPattern",MySqlDbType.String)
                                                     {
                                                         Value=!string.IsNullOrEmpty(orderIdOrDeskName)?string.Format("%{0}%",orderIdOrDeskName):""
                                                     },
                                                     new MySqlParameter("@CreateStart",MySqlDbType.VarChar){Value=createStart ?? ""},
                                                     new MySqlParameter("@CreateEnd",MySqlDbType.VarChar){Value=createEnd ?? ""}
                                                 };
                var allParams = new List<MySqlParameter>(commandParams);
                allParams.AddRange(typeParams);
                var ds = MySqlHelper.ExecuteDataSet(sqlCommand.ToString(), allParams.ToArray());
                // Exactly two tables are expected: the page rows and the FOUND_ROWS total. Any
                // other shape returns null.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables.Count == 2)
                {
                    var logs = new RespondLogsDTO();
                    logs.Logs = new System.Collections.ObjectModel.ObservableCollection<OperationlogShowModel>();
                    foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                    {
                        // Null columns from the left joins print as empty text. created and sn are
                        // parsed as numbers and throw if they are not numeric, which the catch
                        // turns into a null result.
                        var log = new OperationlogShowModel()
                        {
                            AuthorizerInfo = item["authorizerInfo"].ToString(),
                            ComeFrom = item["come_from"].ToString(),
                            Content = item["content"].ToString(),
                            Created = int.Parse(item["created"].ToString()),
                            DeskNo = item["no"].ToString(),
                            OperatorInfo = item["operatorInfo"].ToString(),
                            OperType = item["type"].ToString(),
                            Sn = long.Parse(item["sn"].ToString()),
                        };

                        logs.Logs.Add(log);
                    }

                    // The second table holds a single row with the total match count, ignoring
                    // LIMIT.
                    int totalRow = int.Parse(ds.Tables[1].Rows[0][0].ToString());

                    // The page count rounds up and is at least 1. For example, 45 rows at 20 per
                    // page gives ceiling(2.25) = 3, and 0 rows gives page 1 of 1. A pageSize of 0
                    // makes the decimal division throw, which ends in the catch and returns null.
                    var totalPage = (int)Math.Ceiling((decimal)totalRow / pageSize);
                    totalPage = totalPage > 0 ? totalPage : 1;
                    // PrevPage is true for any page after the first, and NextPage only while page
                    // is below the page count. Current is the number of rows on this page.
                    logs.PagingData = new LorveZo.DataTransportObject.PagingModel.PagingDTO()
                    {
                        Page = page,
                        Current = logs.Logs.Count,
                        Count = totalRow,
                        PrevPage = page > 1 && totalPage > 1 ? true : false,
                        NextPage = page < totalPage ? true : false,
                        PageCount = totalPage,
                        Order = "COrder.id desc",
                        Limit = pageSize
                    };

                    return logs;
                }

                return null;
            }
            catch (Exception ex)
            {
                //systemLog记录
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                // Errors go to the alert log and return null, the same value returned for an
                // unexpected result shape.
                return null;
            }
        }
        /// <summary>
        /// 获取登陆员工ID
        /// </summary>
        /// <returns></returns>
        public static int GetLoginStuffId()
        {
            // Reads the staff id held in SystemValue for the current session; no query is made.
            return SystemValue.LoginStaffId;
        }
        /// <summary>
        /// 获取授权用户员工ID
        /// </summary>
        /// <param name="name">授权用户名</param>
        /// <param name="pwd">授权用户密码</param>
        /// <returns></returns>
        public static int GetAuthorizationStaffId(string name, string pwd)
        {
            try
            {
                // The user is found by email and pwd in the user table, then mapped through
                // adminers to a staff id. pwd is compared exactly as passed, so it must match the
                // stored form.
                string sql =
                    @"select staff_id from adminers where id = (select user_id from user where email=@Name and pwd=@Pwd limit 1) limit 1; ";
                MySqlParameter[] commandParams = {
                                                    new MySqlParameter("@Name",MySqlDbType.VarChar){Value=name},
                                                    new MySqlParameter("@Pwd",MySqlDbType.VarChar){Value=pwd}
                                                };
                var obj = MySqlHelper.ExecuteScalar(sql, commandParams);
                // No match makes ExecuteScalar return null, and -1 is returned. A NULL staff_id
                // gives DBNull, whose empty text makes int.Parse throw; that is logged and also
                // ends in -1.
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetAuthorizationStaffId(*): " + ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// 添加云端操作日志
        /// </summary>
        /// <returns></returns>
        public static int AddCLog(string key, string content, string mark="", string returnStr="")
        {
            try
            {
                // key and return are qualified with the table name because both are reserved words
                // in MySQL.
                string sql = @"insert into c_log(c_log.key,content,created,mark,c_log.return)";
                sql += " values (@key,@content,@created,@mark,@return);";

                // created is local machine time converted by DatetimeHelper, unlike Add, which
                // uses the server clock.
                MySqlParameter[] commandParams = {
                                                    new MySqlParameter("@key",MySqlDbType.String){Value=key},
                                                    new MySqlParameter("@content",MySqlDbType.Text){Value=content},
                                                    new MySqlParameter("@created",MySqlDbType.Int32){Value=DatetimeHelper.ConvertDateTimeInt(DateTime.Now)},
                                                    new MySqlParameter("@mark",MySqlDbType.String){Value=mark},
                                                    new MySqlParameter("@return",MySqlDbType.String){Value=returnStr}
                                                };

                // Without a transaction, the row is written at once. With one, the row joins that
                // transaction, and the returned count includes rows that may still be rolled back.
                if (CommonServices.TransConn == null)
                {
                    return MySqlHelper.ExecuteNonQuery(sql, commandParams);
                }
                else
                {
                    //使用事务连接完成数据操作,要等待commit或者rollback执行之后事务才结束，sever才正式写数据库
                    return MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sql, commandParams);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OperationLogService.AddCLog(*): " + ex.Message);
                // Unlike the other methods, errors here are logged and then rethrown, so a failure
                // reaches the caller and can stop its transaction work.
                throw ex;
            }
        }
    }
}
