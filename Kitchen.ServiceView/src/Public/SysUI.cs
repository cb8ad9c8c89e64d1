/*
 * Gives the kitchen display direct access to its local SQLite store through the static SqliteDB
 * helper. Each method runs one query or a short run of statements and maps the rows into model
 * objects, counts or status codes. The methods keep no instance state, so the database tables and
 * the static GlobalConfig values are the only shared state. Settings live in Sys_Configure rows
 * keyed by C_ID, and red order flags live in Kit_RefinedDishes keyed by DT_ID, which SetAllNotNull
 * fills in and InspectMtrd checks. ArrangementOvertimeData clears and refills
 * Sys_TemporarySortTable as a grouped snapshot of pending dishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kitchen.Data;
using System.Data;
using Kitchen.Model.Table;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using Kitchen.Model.News;
using Kitchen.Model;
using Kitchen.Model.Other;
using Kitchen.Model.Dishes;


namespace Kitchen.ServiceView.Public
{
    /// <summary>
    /// 没有放入ServiceView的函数
    /// </summary>
    public class SysUI
    {
        #region 尾款
        /// <summary>
        /// 到时菜品统计
        /// </summary>
        /// <param name="DishesID_OrderID">菜品ID或者订单ID</param>
        /// <param name="_OrderType">订单类型</param>
        /// <param name="_IsKichenSQL">判断前厨还是后厨</param>
        /// <returns>数量</returns>
        public int OvertimeDishesNameCount(string DishesID_OrderID, int _OrderType, string _IsKichenSQL, string _OD_SpecsID, string _OD_DishesRemarks)
        {
            string sql = "";
            SQLiteParameter[] param;
            // Order types 1 and 3 count the rows of one dish that match its spec and remarks. Any
            // other type counts every dish of one order. Both branches count only rows whose
            // OD_IsPassDish is 0 and whose order timeout has passed. _IsKichenSQL is pasted into
            // the WHERE clause as it stands, so it must be empty or start with AND.
            if (_OrderType == 1 || _OrderType == 3)
            {
                sql = string.Format(@"select count(1) from Kit_OrderDishes as od
                            where OD_DishesID=@DishesID AND OD_OrderTimeout<=datetime('now','localtime') 
                             AND od.OD_IsPassDish=0 {0} and od.OD_SpecsID=@SpecsID and od.OD_DishesRemarks=@DishesRemarks", _IsKichenSQL);
                param = new SQLiteParameter[] { 
                new SQLiteParameter("@DishesID",DbType.String),
                new SQLiteParameter("@OrderType",DbType.Int32),
                new SQLiteParameter("@SpecsID",DbType.String),
                new SQLiteParameter("@DishesRemarks",DbType.String)};
                param[0].Value = DishesID_OrderID;
                param[1].Value = _OrderType;
                // A null spec or remarks is bound as an empty string. Rows that store NULL in
                // those columns are never counted, because NULL never compares equal in SQL.
                param[2].Value = _OD_SpecsID ?? "";
                param[3].Value = _OD_DishesRemarks ?? "";
            }
            else
            {
                sql = string.Format(@"select count(1) from Kit_OrderDishes as od                            
                            where od.Order_ID=@OrderID and od.OD_OrderTimeout<=datetime('now','localtime') 
                             AND od.OD_IsPassDish=0 {0} ", _IsKichenSQL);
                param = new SQLiteParameter[] {
                new SQLiteParameter("@OrderID",DbType.String),
                new SQLiteParameter("@OrderType",DbType.Int32)};
                param[0].Value = DishesID_OrderID;
                param[1].Value = _OrderType;
            }

            // count(1) comes back as a 64-bit integer, which Convert.ToInt32 narrows to the int
            // result.
            return Convert.ToInt32(SqliteDB.ExecuteScalar(sql, param));
        }

        /// <summary>
        /// 查询定时提醒
        /// </summary>
        /// <returns>时间list</returns>
        public List<DateTime> GetTimeAlarm()
        {
            List<DateTime> l = new List<DateTime>();
            // Each row's alarm time is the earlier of its dish timeout and its order timeout. For
            // example, a dish timeout of 12:10 and an order timeout of 12:30 give 12:10. Only
            // times at or after now are kept, GROUP BY removes duplicates, and the list is sorted
            // ascending. Now is written as yyyy-MM-dd HH:mm:ss so the text comparison matches
            // values in the same form as SQLite's datetime().
            string sql = string.Format(@"SELECT CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end AS Time
                            FROM Kit_OrderDishes as od 
                            WHERE (CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout END)>='{0}'
                            group by CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end 
                            ORDER BY CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DataSet ds = SqliteDB.ExecuteDataset(sql);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Each value is parsed with Convert.ToDateTime. Several dishes that share one
                // alarm time give a single entry.
                l.Add(Convert.ToDateTime(row["Time"]));
            }
            return l;
        }

        /// <summary>
        /// 每次开启界面总存储到temp方便后面搜索和取值
        /// </summary>
        public void ArrangementOvertimeData()
        {
            // The DELETE runs first in the same batch, so the table holds only this snapshot. The
            // SELECT builds one row for each dish, spec and remarks group among dishes with
            // OD_IsPassDish 0. Its order fields come from a row inside the group, and
            // Order_RoomDate falls back to Order_Date when it is null. count(1) is the number of
            // pending dishes in the group. TimeoutCount counts every dish of the same group whose
            // dish or order timeout has passed, without the OD_IsPassDish filter. MixTimeout is
            // the group's earliest alarm time. The INSERT has no column list, so the SELECT
            // columns must keep the order of the table's columns.
            string sql = @"									
							--清空整理表
							DELETE FROM Sys_TemporarySortTable;
							--查询推荐列表
                            Insert into Sys_TemporarySortTable --插入语句
                            SELECT o.Order_ID,o.Order_Type,o.Order_Name,od.OD_ID,od.OD_DishesID,od.OD_DishesName,
                            CASE  WHEN o.Order_RoomDate ISNULL THEN o.Order_Date ELSE o.Order_RoomDate END AS Order_Date,
                            count(1),
                            (select count(1) from  Kit_OrderDishes as od1 
                            LEFT JOIN Kit_Order as o1 on o1.Order_ID=od1.Order_ID
                            WHERE od1.OD_DishesID=od.OD_DishesID AND od1.OD_SpecsID=od.OD_SpecsID AND od1.OD_DishesRemarks = od.OD_DishesRemarks 
                            AND (od1.OD_DishesTimeout<=datetime('now','localtime') or od1.OD_OrderTimeout<=datetime('now','localtime'))) AS TimeoutCount,
                            (SELECT 
                            CASE  WHEN ods1.OD_DishesTimeout<ods1.OD_OrderTimeout then ods1.OD_DishesTimeout else ods1.OD_OrderTimeout end 
                            FROM Kit_OrderDishes as ods1
                            LEFT JOIN Kit_Order as os1 on os1.Order_ID=ods1.Order_ID
                            WHERE ods1.OD_DishesID=od.OD_DishesID AND ods1.OD_SpecsID=od.OD_SpecsID AND ods1.OD_DishesRemarks = od.OD_DishesRemarks						
                            ORDER BY CASE  WHEN ods1.OD_DishesTimeout<ods1.OD_OrderTimeout then ods1.OD_DishesTimeout else ods1.OD_OrderTimeout end
                            LIMIT 1 ) AS MixTimeout,
                            od.OD_DishesRemarks,od.OD_Specs,od.OD_SpecsID 
                            from  Kit_OrderDishes as od
                            LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                            where od.OD_IsPassDish=0 
                            group by od.OD_DishesID,od.OD_SpecsID,od.OD_DishesRemarks
                            ORDER BY od.OD_OrderDate DESC;
                            ";
            // The whole multi-statement text is sent in one ExecuteNonQuery call.
            SqliteDB.ExecuteNonQuery(sql);
        }
        #endregion



        #region 页面初始化
        /// <summary>
        /// 科室系统初始化删除该科室厨房系统不能看到的数据
        /// </summary>
        public void UserKitchenSys()
        {
            // Rows whose OD_DishesState is NULL are also kept, because NULL <> 3 is not true.
            string sql = "DELETE FROM Kit_OrderDishes WHERE OD_DishesState <> 3";//清除没上菜的菜品
            SqliteDB.ExecuteNonQuery(sql);
        }
        #endregion

        #region 系统基础函数
        /// <summary>
        /// 查询本次设备注册标识
        /// </summary>
        /// <returns>注册标识</returns>
        public string InspectRegisterDeviceID()
        {
            // Reads the C4 setting. When it is missing or empty, a new GUID is made and written
            // back, so later calls return that same ID.
            string DeviceID = "";
            string sql = @"select C_Value  from Sys_Configure where C_ID='C4'";
            object obj = SqliteDB.ExecuteScalar(sql);
            if (obj == null || obj.ToString() == "")
            {
                DeviceID = Guid.NewGuid().ToString();
                // UPDATE only changes a C4 row that already exists. Without one, nothing is stored
                // and every call returns a fresh GUID.
                sql = string.Format("UPDATE Sys_Configure SET c_value='{0}' WHERE c_id='C4'", DeviceID);
                SqliteDB.ExecuteNonQuery(sql);
            }
            else
                DeviceID = obj.ToString();

            return DeviceID;
        }

        /// <summary>
        /// 通过菜品类型查询红单状态
        /// </summary>
        /// <param name="_RDList"></param>
        /// <returns></returns>
        public int InspectRefinedDishes(List<MDishesType> _RDList)
        {
            // Returns 0 as soon as one type has no row or an empty RD_ID, and returns 1 only when
            // every type has one. An empty list returns 1.
            foreach (MDishesType dt in _RDList)
            {
                // Convert.ToString turns a null scalar into an empty string, which lets one
                // comparison cover both a missing row and an empty value.
                if (Convert.ToString(SqliteDB.ExecuteScalar("SELECT rd.RD_ID  FROM Kit_RefinedDishes as rd WHERE rd.DT_ID=@DT_ID", new SQLiteParameter[] { new SQLiteParameter("@DT_ID", dt.id) })) == "")
                    return 0;
            }
            return 1;
        }

        /// <summary>
        /// 获取菜品类型红单状态表
        /// </summary>
        /// <returns></returns>
        public List<MRefinedDishes> GetRDList()
        {
            List<MRefinedDishes> MRDList = new List<MRefinedDishes>();

            return MRDList;
        }

        /// <summary>
        /// 获取新消息列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MSelectNews> GetNewsList()
        {
            ObservableCollection<MSelectNews> msnList = new ObservableCollection<MSelectNews>();
            // Loads only unread messages.
            string sql = string.Format(@"SELECT *  FROM Sys_News AS N 
                                        WHERE N.N_IsRead=0");
            DataSet ds = SqliteDB.ExecuteDataset(sql);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                msnList.Add(new MSelectNews
                {
                    N_ID = row["N_ID"].ToString(),
                    N_Type = row["N_Type"].ToString(),
                    N_Key = row["N_Key"].ToString(),
                    N_Json = row["N_Json"].ToString(),
                    N_IsRead = row["N_IsRead"].ToString(),
                    N_Date = Convert.ToDateTime(row["N_Date"]),
                    N_Text = row["N_Text"].ToString(),
                    Time = (DateTime.Now - Convert.ToDateTime(row["N_Date"])).TotalSeconds
                });
            }
            return msnList;
        }

        /// <summary>
        /// 获取所有菜品类型
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MDishesType> GetDishesType(int _rows)
        {
            ObservableCollection<MDishesType> mdt = new ObservableCollection<MDishesType>();

            // Rows come back in DT_Sort order, and only id and name are filled.
            DataSet ds = SqliteDB.ExecuteDataset(string.Format("SELECT *  FROM Kit_DishesType ORDER BY DT_Sort "));
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                mdt.Add(new MDishesType
                {
                    id = row["DT_ID"].ToString(),
                    name = row["DT_Name"].ToString(),
                });
            }
            return mdt;
        }

        /// <summary>
        /// 设置消息为已读
        /// </summary>
        /// <param name="_N_ID"></param>
        /// <returns></returns>
        public int SetNewsIsRead(string _N_ID)
        {
            // Returns the number of rows changed, which is 0 when no message has that ID.
            return SqliteDB.ExecuteNonQuery("UPDATE Sys_News SET N_IsRead=1 WHERE N_ID=@N_ID", new SQLiteParameter[] { new SQLiteParameter("@N_ID", _N_ID) });
        }

        /// <summary>
        /// 获取新消息条数
        /// </summary>
        /// <returns></returns>
        public int GetNewsCount()
        {
            // Uses the same N_IsRead=0 filter as GetNewsList, so at the same moment the count
            // equals the length of that list.
            return Convert.ToInt32(SqliteDB.ExecuteScalar("SELECT count(*)  FROM Sys_News WHERE N_IsRead=0"));
        }

        /// <summary>
        /// 获取 等上菜和已上菜的菜品量
        /// </summary>
        /// <returns></returns>
        public CookingStatusCuont GetOrederDishesCount(string _IsKichenSQL)
        {
            // Groups dishes by OD_IsPassDish after applying the extra _IsKichenSQL filter, which
            // must be empty or start with AND.
            string sql = string.Format("SELECT OD_IsPassDish,COUNT(1) AS dishCount FROM Kit_OrderDishes as od WHERE 1=1 {0} GROUP BY OD_IsPassDish;", _IsKichenSQL);
            CookingStatusCuont csc = new CookingStatusCuont();
            SQLiteDataReader reader = SqliteDB.ExecuteReader(sql);
            // With no reader, the new object is returned unchanged.
            if (reader == null)
                return csc;

            while (reader.Read())
            {
                // The group with value 0 fills WaitDish. Every other value fills HadDish.
                if (reader[0].ToString() == "0")
                {
                    csc.WaitDish = Convert.ToInt32(reader[1]);
                }
                else
                {
                    csc.HadDish = Convert.ToInt32(reader[1]);
                }
            }
            // Closing the reader releases it once every group has been read.
            reader.Close();
            return csc;
        }

        /// <summary>
        /// 获取keytext
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public string GetKeyStr(string _key)
        {
            // Type 1 orders show their table name; every other type, or a dish whose order is not
            // found, shows the fixed takeout label. A type 1 order whose table is not found yields
            // an empty string, and a dish ID that is not found yields null.
            string sql = @"SELECT
                                        CASE WHEN o.Order_Type=1 THEN  t.Table_Name ELSE '外卖' END
                                        FROM Kit_OrderDishes as od  
                                        LEFT JOIN Kit_Order as o  on o.Order_ID=od.Order_ID
                                        LEFT JOIN Kit_Table as t  on o.Table_ID=t.Table_ID WHERE od.OD_ID=@OD_ID 
                                        ";
            return SqliteDB.ExecuteScalar(sql, new SQLiteParameter[] { new SQLiteParameter("@OD_ID", _key) })?.ToString();
        }

        /// <summary>
        /// 获取菜品类型红单状态
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MDishesTypeRD> GetMTRDList()
        {
            ObservableCollection<MDishesTypeRD> MTRDList = new ObservableCollection<MDishesTypeRD>();
            // The LEFT JOIN keeps every dish type. A type with no Kit_RefinedDishes row gets empty
            // RD_ID and RD_IsRefinedDishes, because DBNull.ToString() is empty. A type with
            // several rows appears once for each row.
            string sql = @"SELECT dt.*,rd.RD_IsRefinedDishes,rd.RD_ID  FROM Kit_DishesType as dt 
                        LEFT JOIN Kit_RefinedDishes as rd on dt.DT_ID=rd.DT_ID";
            DataSet ds = SqliteDB.ExecuteDataset(sql);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                MTRDList.Add(new MDishesTypeRD
                {
                    RD_ID = row["RD_ID"].ToString(),
                    DT_ID = row["DT_ID"].ToString(),
                    DT_Name = row["DT_Name"].ToString(),
                    DT_Sort = row["DT_Sort"].ToString(),
                    RD_IsRefinedDishes = row["RD_IsRefinedDishes"].ToString()
                });
            }
            return MTRDList;
        }

        /// <summary>
        /// 获取房间号
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RoomType> GetRooms()
        {
            ObservableCollection<RoomType> rooms = new ObservableCollection<RoomType>();
            DataSet ds = SqliteDB.ExecuteDataset("SELECT *  FROM Kit_TableType");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                rooms.Add(new RoomType
                {
                    RoomId = Convert.ToInt32(row["TT_ID"]),
                    RoomName = row["TT_Name"].ToString(),
                    RoomStatus = Convert.ToInt32(row["TT_Status"])
                });
            }
            return rooms;
        }

        /// <summary>
        /// 保存菜品类型是否为红单状态值
        /// </summary>
        /// <param name="_dtrd"></param>
        /// <returns></returns>
        public int SetMtrd(MDishesTypeRD _dtrd)
        {
            // ExecuteScalar returns the first column of the first matching row. The UPDATE below
            // binds that value as RD_ID, so this relies on RD_ID being the table's first column.
            object obj = SqliteDB.ExecuteScalar("SELECT *  FROM Kit_RefinedDishes WHERE DT_ID=@DT_ID", new SQLiteParameter[] { new SQLiteParameter("@DT_ID", _dtrd.DT_ID) });
            string sql = "";
            SQLiteParameter[] param;
            // With no row for this type, one is inserted. Otherwise the existing row's flag is
            // overwritten.
            if (obj == null)
            {
                sql = "INSERT INTO Kit_RefinedDishes (DT_ID, RD_IsRefinedDishes)VALUES (@DT_ID,@IsRefinedDishes);";
                param = new SQLiteParameter[] { new SQLiteParameter("@DT_ID", _dtrd.DT_ID), new SQLiteParameter("@IsRefinedDishes", _dtrd.RD_IsRefinedDishes) };
            }
            else
            {
                sql = "UPDATE Kit_RefinedDishes SET RD_IsRefinedDishes = @IsRefinedDishes WHERE RD_ID=@RD_ID;";
                param = new SQLiteParameter[] { new SQLiteParameter("@IsRefinedDishes", _dtrd.RD_IsRefinedDishes), new SQLiteParameter("@RD_ID", obj) };
            }
            // Returns 1 when the insert or update touched a row, and 0 otherwise.
            if (SqliteDB.ExecuteNonQuery(sql, param) > 0)
                return 1;                
            else
                return 0;
        }

        /// <summary>
        /// 修改房间号状态
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="roomStatus"></param>
        public void UpdateRoomStatus(object roomId, string roomStatus)
        {
            // roomId is bound as given, so any value SQLite can compare with TT_ID works.
            SqliteDB.ExecuteNonQuery("UPDATE Kit_TableType SET TT_Status=@Status WHERE TT_ID=@TT_ID", new SQLiteParameter[] { new SQLiteParameter("@Status", roomStatus), new SQLiteParameter("@TT_ID", roomId) });
        }

        /// <summary>
        /// 菜品类型红单时如果table为null就赋值为0
        /// </summary>
        public void SetAllNotNull()
        {
            // The LEFT JOIN returns a NULL flag for types that have no Kit_RefinedDishes row. Each
            // type found gets a row with flag "0" inserted, after which InspectMtrd reports true
            // for it.
            DataSet ds = SqliteDB.ExecuteDataset(@"SELECT dt.DT_ID  FROM Kit_DishesType as dt 
                        LEFT JOIN Kit_RefinedDishes as rd on dt.DT_ID=rd.DT_ID WHERE rd.RD_IsRefinedDishes ISNULL");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_RefinedDishes (DT_ID, RD_IsRefinedDishes)VALUES (@DT_ID,@IsRefinedDishes);", new SQLiteParameter[] { new SQLiteParameter("@DT_ID", row["DT_ID"].ToString()), new SQLiteParameter("@IsRefinedDishes", "0") });
            }
        }

        /// <summary>
        /// 检查mefineddishes是否必须包含所有 菜品类型
        /// </summary>
        /// <returns></returns>
        public bool InspectMtrd()
        {
            // True when no dish type is missing a Kit_RefinedDishes row. An empty Kit_DishesType
            // also gives true.
            if (Convert.ToInt32(SqliteDB.ExecuteScalar(@"SELECT count(*)  FROM Kit_DishesType as dt 
                        LEFT JOIN Kit_RefinedDishes as rd on dt.DT_ID=rd.DT_ID WHERE RD_ID ISNULL")) < 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 系统设置所有消息为已读
        /// </summary>
        public void SetNewsAllIS1()
        {
            // No WHERE clause, so every message is marked read, not just the unread ones.
            SqliteDB.ExecuteNonQuery("UPDATE Sys_News SET N_IsRead=1");
        }

        /// <summary>
        /// 保存基础参数设置
        /// </summary>
        /// <param name="_so"></param>
        public void UpdateConfigure(SoftConfig _so)
        {
            // Writes C1, C2, C3 and C5 in turn, then copies the same values into GlobalConfig. The
            // rows are written before parsing. A non-numeric value is therefore stored, then
            // double.Parse throws and leaves GlobalConfig partly updated.
            SqliteDB.ExecuteNonQuery("UPDATE Sys_Configure SET C_Value = @Value WHERE C_ID='C1';", new SQLiteParameter[] { new SQLiteParameter("@Value", _so.time_interval) });
            SqliteDB.ExecuteNonQuery("UPDATE Sys_Configure SET C_Value = @Value WHERE C_ID='C2';", new SQLiteParameter[] { new SQLiteParameter("@Value", _so.time_total) });
            SqliteDB.ExecuteNonQuery("UPDATE Sys_Configure SET C_Value = @Value WHERE C_ID='C3';", new SQLiteParameter[] { new SQLiteParameter("@Value", _so.time_alter) });
            SqliteDB.ExecuteNonQuery("UPDATE Sys_Configure SET C_Value = @Value WHERE C_ID='C5';", new SQLiteParameter[] { new SQLiteParameter("@Value", _so.time_alter_seat_order) });
            GlobalConfig.TimeInterval = double.Parse(_so.time_interval);
            GlobalConfig.TotalTime = double.Parse(_so.time_total);
            GlobalConfig.TakeoutTimeAlarm = double.Parse(_so.time_alter);
            GlobalConfig.HallTimeAlarm = double.Parse(_so.time_alter_seat_order);
        }

        /// <summary>
        /// 保存基础参数设置
        /// </summary>
        /// <param name="_Key"></param>
        /// <param name="_Value"></param>
        public int UpdateConfigure(string _Key, string _Value)
        {
            // Returns the number of rows changed. A key with no row gives 0, and no row is
            // inserted.
            return SqliteDB.ExecuteNonQuery("UPDATE Sys_Configure SET C_Value = @Value WHERE C_ID=@Key;", new SQLiteParameter[] { new SQLiteParameter("@Value", _Value), new SQLiteParameter("@Key", _Key) });
        }

        /// <summary>
        /// 获取打印机参数
        /// </summary>
        public string GetPrintConfigure()
        {
            // On first use the printer row does not exist, so an empty one is inserted and later
            // calls find it. A row holding NULL comes back as an empty string through ToString.
            object reobj = SqliteDB.ExecuteScalar("SELECT c_value FROM Sys_Configure WHERE C_ID='printer'");
            if (reobj == null)
            {
                reobj = "";
                SqliteDB.ExecuteNonQuery("INSERT INTO Sys_Configure(C_ID,C_Name,C_Value) VALUES('printer','小票打印机','')");
            }
            return reobj.ToString();
        }

        /// <summary>
        ///  保存菜品类型排序
        /// </summary>
        public void UpdateDishesTypeSort(string _id, string _sort)
        {
            // The sort value is bound as text, just as the caller passes it.
            SqliteDB.ExecuteNonQuery("UPDATE Kit_DishesType SET DT_Sort = @Sort WHERE DT_ID=@DT_ID;", new SQLiteParameter[] { new SQLiteParameter("@Sort", _sort), new SQLiteParameter("@DT_ID", _id) });
        }

        /// <summary>
        /// 获取配置参数
        /// </summary>
        public string GetConfigure(string _Key)
        {
            // Returns the setting as text, and a stored NULL gives an empty string.
            return SqliteDB.ExecuteScalar("select C_Value  FROM Sys_Configure WHERE C_ID=@Key", new SQLiteParameter[] { new SQLiteParameter("@Key", _Key) }).ToString();
        }

        /// <summary>
        /// Reads a setting through GetConfigure and parses it as a double. For example, "30" gives
        /// 30.0 and an empty value gives 0, while non-numeric text makes double.Parse throw.
        /// </summary>
        public double GetTimeConfig(string _Key)
        {
            string str = GetConfigure(_Key);
            if (!String.IsNullOrEmpty(str))
            {
                return double.Parse(str);
            }
            else
                return 0;
        }
        #endregion

        #region 主页面
        /// <summary>
        /// 修改菜品重量
        /// </summary>
        /// <param name="_OD_ID"></param>
        /// <param name="_Measure"></param>
        /// <returns></returns>
        public int UpdateDishesMeasure(string _OD_ID, double _Measure)
        {
            // The measure is stored as the double's text form. Returns 1 when a row was updated
            // and 0 when no dish has that OD_ID.
            if (SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET OD_DishesMeasure = @Measure WHERE OD_ID=@OD_ID;", new SQLiteParameter[] { new SQLiteParameter("@Measure", _Measure.ToString()), new SQLiteParameter("@OD_ID", _OD_ID) }) < 1)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// 删除菜品
        /// </summary>
        /// <param name="_OD_ID"></param>
        /// <returns></returns>
        public int DeleteDishes(string _OD_ID)
        {
            // Returns 1 when a row was deleted and 0 when the OD_ID matched nothing.
            if (SqliteDB.ExecuteNonQuery("DELETE FROM Kit_OrderDishes WHERE  OD_ID=@OD_ID", new SQLiteParameter[] { new SQLiteParameter("@OD_ID", _OD_ID) }) < 1)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// 修改台号
        /// </summary>
        /// <param name="_Order_ID"></param>
        /// <param name="_Table_ID"></param>
        /// <returns></returns>
        public int UpdateOrderTable(string _Order_ID, string _Table_ID)
        {
            // Returns 1 when the order's table was changed and 0 when the Order_ID matched
            // nothing.
            if (SqliteDB.ExecuteNonQuery("UPDATE Kit_Order SET Table_ID = @Table_ID WHERE Order_ID=@Order_ID;", new SQLiteParameter[] { new SQLiteParameter("@Table_ID", _Table_ID), new SQLiteParameter("@Order_ID", _Order_ID) }) < 1)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// 修改单号
        /// </summary>
        /// <param name="_OD_IDs"></param>
        /// <param name="_Order_ID"></param>
        public int UpdateDishesOreder(string[] _OD_IDs,string _Order_ID)
        {
                // Moves each dish to the order with one UPDATE per ID. Returns 1 even when the
                // array is empty or no ID matches. Dishes updated before a failing call stay
                // updated.
                foreach (string od_id in _OD_IDs)
                {
                    SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET Order_ID = @Order_ID WHERE OD_ID=@OD_ID;", new SQLiteParameter[] { new SQLiteParameter("@Order_ID", _Order_ID), new SQLiteParameter("@OD_ID", od_id) });
                }
                return 1;
        }

        /// <summary>
        /// 上菜设置
        /// </summary>
        /// <param name="_OD_IDs"></param>
        /// <param name="_State"></param>
        public int UpdateDishesState(string[] _OD_IDs, string _State)
        {
            // Sets the state with one UPDATE per dish. It returns 1 whatever matched, just as
            // UpdateDishesOreder does.
            foreach (string od_id in _OD_IDs)
            {
                SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET OD_DishesState = @State WHERE OD_ID=@OD_ID;", new SQLiteParameter[] { new SQLiteParameter("@State", _State), new SQLiteParameter("@OD_ID", od_id) });
            }
            return 1;
        }

        /// <summary>
        /// 提交菜品重量
        /// </summary>
        /// <param name="_OD_ID"></param>
        /// <param name="_OD_DishesMeasure"></param>
        public int UpdateDishWeight(string _OD_ID, string _OD_DishesMeasure)
        {
            // The measure is stored exactly as the text passed in. Unlike UpdateDishesMeasure, no
            // matching row gives -1 rather than 0.
            if (SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET OD_DishesMeasure = @Measure WHERE OD_ID=@OD_ID;", new SQLiteParameter[] { new SQLiteParameter("@Measure", _OD_DishesMeasure), new SQLiteParameter("@OD_ID", _OD_ID) }) < 1)
                return -1;
            else
                return 1;
        }
        #endregion
    }
}
