/*
 * Reads kitchen-display data from the local SQLite database and turns it into observable lists and
 * counts: recommended dishes, dine-in tables or fast-food order names, takeout orders, dishes by
 * state, and totals for paging. Each list method binds its arguments as parameters and runs a
 * query through SqliteDB.ExecuteDataset. It then maps rows into model objects, reading empty or
 * NULL dates as DateTime.MinValue and turning timestamps into seconds against DateTime.Now and
 * GlobalConfig minute limits. The table and takeout lists replace the SQL row count with the
 * portion count from GetUnCookDishesCountA. GetUnCookDishesCountB uses GetTakeout_OrderIds to
 * leave out the takeout orders held in Sys_TemporarySortTable.
 */
using Kitchen.Model;
using Kitchen.Model.DishesGrouping;
using Kitchen.Model.Dishes;
using System;
using System.Collections.Generic;
using Kitchen.Data;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Data;
using System.Text;

namespace Kitchen.ServiceView.DishesGrouping
{
    /// <summary>
    /// Holds no fields. Each method builds its own parameters and SQL and reads a fresh DataSet, so
    /// every result reflects the database at the moment of that call, and the methods can be called
    /// in any order.
    /// </summary>
    public class Recom
    {


        /// <summary>
        /// 推荐列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RecomList> SelectRecomList(string _RowS, string _RowE)
        {
            // Builds one RecomList per Sys_TemporarySortTable row whose dish, spec and remarks
            // match a group of dishes not yet passed, ordered by MixTimeout and paged by the two
            // row arguments.
            ObservableCollection<RecomList> _RecommendList = new ObservableCollection<RecomList>();
            SQLiteParameter[] SqliteParameter1 =                 
             {
                 new SQLiteParameter("@RowS",DbType.Int32),
                new SQLiteParameter("@RowE",DbType.Int32)
             };
            // The row arguments arrive as strings but are bound to Int32 parameters. SQLite reads
            // LIMIT a,b as "skip a rows, then return at most b", so _RowS is an offset and _RowE a
            // page size. For example, "20" and "10" return rows 21 to 30.
            SqliteParameter1[0].Value = _RowS;
            SqliteParameter1[1].Value = _RowE;

            // The subquery collapses unpassed Kit_OrderDishes rows into one row per dish, spec and
            // remarks, keeping the highest OD_DishesServiceState. Its bare OD_OrderDate comes from
            // the row holding that maximum. The inner join drops temporary rows with nothing left
            // to pass. IFNULL turns a missing state into 0, so the Convert.ToInt32 at the end of
            // the initializer gets a number.
            string SQL = @"
 --查询推荐列表
SELECT IFNULL(k.OD_DishesServiceState,0) AS OD_DishesServiceState,t.*, k.OD_OrderDate as dishOrderDate
FROM Sys_TemporarySortTable t
INNER JOIN (
     SELECT  OD_DishesID,OD_SpecsID,OD_DishesRemarks,MAX(OD_DishesServiceState) AS OD_DishesServiceState, OD_OrderDate
     FROM   Kit_OrderDishes  WHERE OD_IsPassDish=0
     GROUP BY OD_DishesID,OD_SpecsID,OD_DishesRemarks
     ) k 
 ON t.OD_DishesID=k.OD_DishesID AND t.OD_SpecsID=k.OD_SpecsID AND t.Remarks=k.OD_DishesRemarks
 ORDER BY MixTimeout LIMIT @RowS,@RowE";

            // The using block disposes the DataSet once the loop ends. The list is returned from
            // inside the block and holds only strings and numbers taken from the rows.
            using (DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1))
            {


                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // A DBNull cell's ToString is an empty string, so each == "" test catches both
                    // empty text and NULL and substitutes 0001-01-01, which is DateTime.MinValue.
                    // MixTimeout is not kept as read: it becomes the seconds elapsed since that
                    // timestamp. For example, a value 90 seconds old gives 90, and an empty one
                    // gives a very large number.
                    RecomList RecommendItem = new RecomList()
                    {
                        Order_ID = dr["Order_ID"].ToString(),
                        Order_Type = dr["Order_Type"].ToString(),
                        Order_Name = dr["Order_Name"].ToString(),
                        OD_ID = dr["OD_ID"].ToString(),
                        OD_DishesID = dr["OD_DishesID"].ToString(),
                        OD_DishesName =dr["OD_DishesName"].ToString(),
                        OD_OrderDate = dr["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["OD_OrderDate"]),
                        DishOrderDate = dr["dishOrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["dishOrderDate"]),
                        Count = Convert.ToInt32(dr["Count"]),
                        TimeoutCount = Convert.ToInt32(dr["TimeoutCount"]),
                        MixTimeout = (DateTime.Now - (dr["MixTimeout"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["MixTimeout"]))).TotalSeconds,
                        Remarks = dr["Remarks"].ToString(),
                        OD_Specs = dr["OD_Specs"].ToString(),
                        OD_SpecsID = dr["OD_SpecsID"].ToString(),
                        OD_DishesServiceState = Convert.ToInt32(dr["OD_DishesServiceState"])
                    };
                    // LeftTime is the deadline minus now, in seconds. Order_Type "1" gets
                    // GlobalConfig.TotalTime minutes and every other type gets
                    // GlobalConfig.TakeoutTimeAlarm. For example, with TotalTime 30 and a dish
                    // ordered 10 minutes ago, LeftTime is 1200. Past the deadline the value turns
                    // negative.
                    RecommendItem.LeftTime = (Convert.ToDateTime(RecommendItem.DishOrderDate).AddMinutes(RecommendItem.Order_Type == "1" ? GlobalConfig.TotalTime : GlobalConfig.TakeoutTimeAlarm) - DateTime.Now).TotalSeconds;
                    _RecommendList.Add(RecommendItem);
                }
                return _RecommendList;
            }
        }

        /// <summary>
        /// 桌台列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IsCookingList> SelectIsCookingList(string _RowS, string _RowE, string _Order_Type,string _IsPassDishSQL,string _IsPassDish)
        {

            // Returns one IsCookingList entry per dine-in table (Order_Type "1") or per fast-food
            // order name (Order_Type "3"). Each entry carries a waiting time, a remaining or
            // elapsed time and an unfinished portion count.
            ObservableCollection<IsCookingList> _IsCookingList = new ObservableCollection<IsCookingList>();
            SQLiteParameter[] SqliteParameter1 =                 
             {
                 new SQLiteParameter("@RowS",DbType.Int32),
                new SQLiteParameter("@RowE",DbType.Int32),
                new SQLiteParameter("@OrderType",DbType.Int32),
                new SQLiteParameter("@IsPassDish",DbType.Int32)
             };
            // All four arguments are strings bound to Int32 parameters. _IsPassDish picks passed
            // (1) or unpassed (0) dish rows in the outer WHERE, while the NotCookingCount subquery
            // always counts rows with OD_IsPassDish=0.
            SqliteParameter1[0].Value = _RowS;
            SqliteParameter1[1].Value = _RowE;
            SqliteParameter1[2].Value = _Order_Type;
            SqliteParameter1[3].Value = _IsPassDish;

            
            // SQL stays empty unless _Order_Type is "1" or "3".
            string SQL = "";
            // _IsPassDishSQL is pasted verbatim at both {0} positions, after the subquery's and
            // after the outer query's WHERE conditions, and is not bound. It therefore has to read
            // as valid SQL in both places, for example an empty string or a clause starting with
            // AND. firstUnPassDeadline is the OD_OrderDate of the unpassed dish with the lowest
            // OD_ID. lastDishPassTime is the newest OD_ServingTime among passed dishes.
            if (_Order_Type == "1")
                SQL = string.Format(@"
                               SELECT t.Table_Name,t.Table_ID,o.Order_Date,o.Order_Name,o.Order_ID,o.Order_Code,
                                    (SELECT count(*) FROM Kit_OrderDishes as od1 
                                    LEFT JOIN Kit_Order as o1 on  o1.Order_ID=od1.Order_ID
                                    WHERE o1.Order_Type=@OrderType AND od1.OD_IsPassDish=0 AND  o1.Order_ID=od.Order_ID {0}
                                    ) NotCookingCount,
                                    (select OD_OrderDate from Kit_OrderDishes kod where kod.Order_ID=od.Order_ID and kod.OD_IsPassDish=0 order by kod.OD_ID asc limit 1
                                    ) firstUnPassDeadline,
                                    (select OD_ServingTime from Kit_OrderDishes pkod where pkod.Order_ID=od.Order_ID and pkod.OD_IsPassDish=1 order by pkod.OD_ServingTime desc limit 1
                                    ) lastDishPassTime,
                                    o.Order_Remarks
                                    FROM Kit_OrderDishes as od 
                                    LEFT JOIN Kit_Order as o on  o.Order_ID=od.Order_ID
                                    LEFT JOIN Kit_Table as t  on t.Table_ID=o.Table_ID
                                    WHERE o.Order_Type=@OrderType AND od.OD_IsPassDish=@IsPassDish {0}
                                    GROUP BY o.Table_ID 
                                    ORDER BY o.Order_Date
                                    LIMIT @RowS,@RowE
                                ", _IsPassDishSQL);
            else if (_Order_Type == "3")    //快餐
                SQL = string.Format(@"
                               SELECT t.Table_Name,t.Table_ID,o.Order_Date,o.Order_Name,o.Order_ID,o.Order_Code,
                                    (SELECT count(*) FROM Kit_OrderDishes as od1 
                                    LEFT JOIN Kit_Order as o1 on  o1.Order_ID=od1.Order_ID
                                    WHERE o1.Order_Type=@OrderType AND od1.OD_IsPassDish=0 and o1.Order_Name=o.Order_Name {0}
                                    ) NotCookingCount,
                                    (select OD_OrderDate from Kit_OrderDishes kod where kod.Order_ID=od.Order_ID and kod.OD_IsPassDish=0 order by kod.OD_ID asc limit 1
                                    ) firstUnPassDeadline,
                                    (select OD_ServingTime from Kit_OrderDishes pkod where pkod.Order_ID=od.Order_ID and pkod.OD_IsPassDish=1 order by pkod.OD_ServingTime desc limit 1
                                    ) lastDishPassTime,
                                    o.Order_Remarks
                                    FROM Kit_OrderDishes as od 
                                    LEFT JOIN Kit_Order as o on  o.Order_ID=od.Order_ID
                                    LEFT JOIN Kit_Table as t  on t.Table_ID=o.Table_ID
                                    WHERE o.Order_Type=@OrderType AND od.OD_IsPassDish=@IsPassDish {0}
                                    GROUP BY o.Order_Name 
                                    ORDER BY o.Order_Date
                                    LIMIT @RowS,@RowE
                                ", _IsPassDishSQL);

            // In the fast-food query, the subquery matches on Order_Name instead of Order_ID and
            // rows group by Order_Name, so orders sharing a name collapse into one entry. The
            // order columns of a grouped row come from one of its rows.
            DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Table_Name falls back to Order_Name when the row has no table name, for instance
                // when the LEFT JOIN to Kit_Table matched nothing. WaitingTime is the number of
                // seconds since Order_Date. The three time fields stay as text and are parsed
                // below.
                IsCookingList IsCookingItem = new IsCookingList()
                {
                    Table_ID = dr["Table_ID"].ToString(),
                    Table_Name = dr["Table_Name"].ToString() == "" ? dr["Order_Name"].ToString() : dr["Table_Name"].ToString(),
                    WaitingTime = (DateTime.Now - (dr["Order_Date"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["Order_Date"]))).TotalSeconds,
                    NotCookingCount = Convert.ToInt32(dr["NotCookingCount"]),
                    DishOrderDateTime = dr["firstUnPassDeadline"].ToString(),
                    DishStartOrderTime = dr["Order_Date"].ToString(),
                    LastDishPassTime = dr["lastDishPassTime"].ToString(),
                    Order_Remarks = dr["Order_Remarks"].ToString(),
                    Order_ID = dr["Order_ID"].ToString(),
                    Order_Code = "单号:" + dr["Order_Code"].ToString()
                };

                // When _IsPassDish is "1", LeftTime measures elapsed time. Otherwise it counts
                // down from the first unpassed dish's OD_OrderDate plus the configured minutes, as
                // in SelectRecomList.
                if (_IsPassDish == "1")
                {
                    //LeftTime 计算
                    if (!string.IsNullOrEmpty(IsCookingItem.DishStartOrderTime) && !string.IsNullOrEmpty(IsCookingItem.LastDishPassTime))
                    {

                        // With both times present, LeftTime is the span from order start to the
                        // latest serving, and it no longer changes with the clock. For example, a
                        // last dish served 25 minutes after Order_Date gives 1500.
                        IsCookingItem.LeftTime = (Convert.ToDateTime(IsCookingItem.LastDishPassTime) - Convert.ToDateTime(IsCookingItem.DishStartOrderTime)).TotalSeconds;
                    }
                    else
                    {
                        // Without a serving time, the span runs from Order_Date up to now and
                        // keeps growing on each call.
                        IsCookingItem.LeftTime = (DateTime.Now - Convert.ToDateTime(IsCookingItem.DishStartOrderTime)).TotalSeconds;

                    }
                }
                else
                {
                    //已接订单剩余时间处理
                    IsCookingItem.LeftTime = ((IsCookingItem.DishOrderDateTime == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(IsCookingItem.DishOrderDateTime)).
                        AddMinutes(_Order_Type == "1" ? GlobalConfig.TotalTime : GlobalConfig.TakeoutTimeAlarm) - DateTime.Now).TotalSeconds;
                }
                _IsCookingList.Add(IsCookingItem);
                // The SQL count of dish rows is overwritten right after Add with the portion count
                // from GetUnCookDishesCountA, which is -1 if that query throws. For a fast-food
                // entry, this counts only the Order_ID carried by the grouped row, not every order
                // sharing the name.
                _IsCookingList[(_IsCookingList.Count) - 1].NotCookingCount = GetUnCookDishesCountA(_IsCookingList[(_IsCookingList.Count) - 1].Order_ID, 0);
            }
            return _IsCookingList;
        }

        /// <summary>
        /// 外卖列表
        /// </summary>
        /// <param name="_RowS"></param>
        /// <param name="_RowE"></param>
        /// <returns></returns>
        public ObservableCollection<TakeList> SelecrTakeLsit(string _RowS, string _RowE, string _IsPassDishSQL, string _IsPassDish)
        {
            // Lists takeout orders (Order_Type 2, fixed in the SQL), one per Order_ID, paged by
            // offset and page size like the other lists.
            ObservableCollection<TakeList> _IsTakeoutList = new ObservableCollection<TakeList>();
            SQLiteParameter[] SqliteParameter1 =                 
             {
                 new SQLiteParameter("@RowS",DbType.Int32),
                new SQLiteParameter("@RowE",DbType.Int32),
                new SQLiteParameter("@IsPassDish",DbType.Int32)
                 
             };
            SqliteParameter1[0].Value = _RowS;
            SqliteParameter1[1].Value = _RowE;
            SqliteParameter1[2].Value = _IsPassDish;

            // {0} is inserted twice. Inside the subquery it falls between the LEFT JOIN and that
            // subquery's WHERE, and in the outer query it follows the WHERE conditions.
            // _IsPassDishSQL must therefore be valid SQL in both spots. This query has no table
            // join.
            string SQL = string.Format(@"
                                    SELECT o.Order_ID,o.Order_Name,o.Order_RoomDate,o.Order_Date,
                                    (SELECT count(*) FROM Kit_OrderDishes as od1 
                                    LEFT JOIN Kit_Order as o1 on  o1.Order_ID=od1.Order_ID {0}
                                    WHERE o1.Order_Type=2 AND o1.Order_ID=o.Order_ID AND od1.OD_IsPassDish=0) NotCookingCount,
                                    (select OD_OrderDate from Kit_OrderDishes kod where kod.Order_ID=od.Order_ID and kod.OD_IsPassDish=0 order by kod.OD_ID asc limit 1
                                    ) firstUnPassDeadline,
                                    (select OD_ServingTime from Kit_OrderDishes pkod where pkod.Order_ID=od.Order_ID and pkod.OD_IsPassDish=1 order by pkod.OD_ServingTime desc limit 1
                                    ) lastDishPassTime,
                                    o.Order_Remarks
                                    FROM Kit_OrderDishes as od 
                                    LEFT JOIN Kit_Order as o on  o.Order_ID=od.Order_ID
                                    WHERE o.Order_Type=2 AND od.OD_IsPassDish=@IsPassDish {0}
                                    GROUP BY o.Order_ID 
                                    ORDER BY o.Order_Date
                                    LIMIT @RowS,@RowE
                                ", _IsPassDishSQL);

            DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {


                // WaitingTime counts seconds since Order_RoomDate, and an empty value is read as
                // DateTime.MinValue, giving a very large figure. DishStartOrderTime, which the
                // elapsed-time branch below uses, still comes from Order_Date.
                TakeList TakeItem = new TakeList()
                {
                    Order_ID = dr["Order_ID"].ToString(),
                    Order_Name = dr["Order_Name"].ToString(),
                    //制作时间
                    WaitingTime = (DateTime.Now - (dr["Order_RoomDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["Order_RoomDate"]))).TotalSeconds,
                    NotCookingCount = Convert.ToInt32(dr["NotCookingCount"]),
                    DishOrderDateTime = dr["firstUnPassDeadline"].ToString(),
                    DishStartOrderTime = dr["Order_Date"].ToString(),
                    LastDishPassTime = dr["lastDishPassTime"].ToString(),
                    Order_Remarks = dr["Order_Remarks"].ToString()
                };
                // Follows the same LeftTime rules as SelectIsCookingList, except that the
                // countdown branch always adds GlobalConfig.TakeoutTimeAlarm minutes.
                if (_IsPassDish == "1")
                {
                    //LeftTime 计算
                    if (!string.IsNullOrEmpty(TakeItem.DishStartOrderTime) && !string.IsNullOrEmpty(TakeItem.LastDishPassTime))
                    {

                        TakeItem.LeftTime = (Convert.ToDateTime(TakeItem.LastDishPassTime) - Convert.ToDateTime(TakeItem.DishStartOrderTime)).TotalSeconds;
                    }
                    else
                    {
                        TakeItem.LeftTime = (DateTime.Now - Convert.ToDateTime(TakeItem.DishStartOrderTime)).TotalSeconds;
                    }
                }
                else
                {
                    //已接订单剩余时间处理
                    TakeItem.LeftTime = ((TakeItem.DishOrderDateTime == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(TakeItem.DishOrderDateTime)).
                        AddMinutes(GlobalConfig.TakeoutTimeAlarm) - DateTime.Now).TotalSeconds;
                }
                _IsTakeoutList.Add(TakeItem);
                // As in the table list, the SQL row count is replaced by the portion count of this
                // order's unpassed dishes.
                _IsTakeoutList[(_IsTakeoutList.Count) - 1].NotCookingCount = GetUnCookDishesCountA(_IsTakeoutList[(_IsTakeoutList.Count) - 1].Order_ID, 0);
            }
            return _IsTakeoutList;
        }



        /// <summary>
        /// 菜品备菜
        /// </summary>
        /// <param name="_DishesState"></param>
        /// <param name="_RowS"></param>
        /// <param name="_RowE"></param>
        /// <returns></returns>
        public ObservableCollection<MDishes> SelecrDishes(int _DishesState, string _RowS, string _RowE)
        {
            // Returns one MDishes per distinct dish name among rows whose OD_DishesState equals
            // _DishesState. Only the dish ID and name are filled in.
            ObservableCollection<MDishes> _IsDishesStandyList = new ObservableCollection<MDishes>();
            SQLiteParameter[] SqliteParameter1 =                 
             {
                new SQLiteParameter("@DishesState",DbType.Int32),
                 new SQLiteParameter("@RowS",DbType.Int32),
                new SQLiteParameter("@RowE",DbType.Int32)
             };
            SqliteParameter1[0].Value = _DishesState;
            SqliteParameter1[1].Value = _RowS;
            SqliteParameter1[2].Value = _RowE;

            // Grouping by name with SELECT * and no aggregate makes SQLite fill the other columns,
            // including OD_DishesID, from one row of each group. Two dish IDs sharing a name
            // therefore yield a single entry. The ORDER BY sorts groups by that row's
            // OD_ServingTime, newest first.
            string SQL = string.Format(@"
                                    SELECT *  FROM Kit_OrderDishes as od 
                                    WHERE od.OD_DishesState=@DishesState
                                    GROUP BY od.OD_DishesName
                                    ORDER BY od.OD_ServingTime desc
                                    -- LIMIT @RowS,@RowE
                                ");

            DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                _IsDishesStandyList.Add(new MDishes()
                {
                    OD_DishesID = dr["OD_DishesID"].ToString(),
                    OD_DishesName = dr["OD_DishesName"].ToString()
                });
            }
            return _IsDishesStandyList;
        }



        /// <summary>
        /// 查询数量
        /// </summary>
        /// <param name="_countType"></param>
        /// <param name="_Key"></param>
        /// <returns></returns>
        public int GetCount(CountType _countType, int _rowCount, params string[] _Key)
        {
            // _Key is positional, and its layout depends on _countType. Recom, Table,
            // FastFoodTable and Order read only _Key[0], the pass flag. OrederID, DishesID and
            // FastFoodDishesID read [0] key, [1] pass flag, [2] a raw SQL fragment and [3] search
            // text. DishesState reads [0] dish ID and [1] pass flag. Passing fewer elements than a
            // case reads throws IndexOutOfRangeException.
            switch (_countType)
            {
                //推荐数
                case CountType.Recom:
                    // Joins temporary rows to their own order-dish row by OD_ID, whereas
                    // SelectRecomList matches on dish, spec and remarks.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar("SELECT count(1) FROM Sys_TemporarySortTable te INNER JOIN Kit_OrderDishes ki ON te.OD_ID=ki.OD_ID WHERE ki.OD_IsPassDish=@IsPassDish",
                        new SQLiteParameter[] { new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[0] } }));
                //桌台数
                case CountType.Table:
                    // Counts distinct table names among dine-in rows with the given pass flag.
                    // Rows whose table join finds nothing share a NULL name and count as one
                    // group.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(@"SELECT count(*)  FROM (
                                                                    SELECT t.Table_Name FROM Kit_OrderDishes as od 
                                                                    LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                                                    LEFT JOIN Kit_Table as t  on t.Table_ID=o.Table_ID
                                                                    WHERE o.Order_Type=1 AND od.OD_IsPassDish=@IsPassDish
                                                                    GROUP BY t.Table_Name)",
                        new SQLiteParameter[] { new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[0] } }));
                case CountType.FastFoodTable:
                    // Groups by Order_Name, matching the grouping in the fast-food branch of
                    // SelectIsCookingList.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(@"SELECT count(*)  FROM (
                                                                    SELECT o.Order_Name FROM Kit_OrderDishes as od 
                                                                    LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                                                    LEFT JOIN Kit_Table as t  on t.Table_ID=o.Table_ID
                                                                    WHERE o.Order_Type=3 AND od.OD_IsPassDish=@IsPassDish
                                                                    GROUP BY o.Order_Name)",
                        new SQLiteParameter[] { new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[0] } }));
                //外卖单数
                case CountType.Order:
                    // The inner query yields one row per takeout Order_ID, so the outer count is
                    // the number of orders. The INNER JOIN skips dish rows that have no order.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(@"SELECT count(1)  FROM (
                                                                 SELECT OD_ID FROM Kit_OrderDishes as od 
                                                                 INNER JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                                                 WHERE o.Order_Type=2 AND od.OD_IsPassDish=@IsPassDish
                                                                 GROUP BY o.Order_ID)",
                        new SQLiteParameter[] { new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[0] } }));

                //桌台菜单数
                case CountType.OrederID:
                    // _Key[2] is formatted into the text as is, while the key and search text are
                    // bound. A null key or search becomes an empty string. With an empty search
                    // each pattern is '%%', which matches any non-NULL code, pinyin code or name,
                    // leaving only the order, pass flag and fragment to filter.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(string.Format(@"SELECT count(*)  FROM Kit_OrderDishes as od  WHERE od.Order_ID=@Key AND od.OD_IsPassDish=@IsPassDish {0} AND (od.OD_DishesCode LIKE ('%' || @Search || '%') OR od.OD_PinYinCode LIKE ('%' || @Search || '%') OR od.OD_DishesName LIKE ('%' || @Search || '%'))", _Key[2]),
                        new SQLiteParameter[]
                        {
                            new SQLiteParameter("@Key", DbType.String) { Value = _Key[0] ?? "" },
                            new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[1] },
                            new SQLiteParameter("@Search", DbType.String) { Value = _Key[3] ?? "" }
                        }));


                case CountType.DishesID:
                    // Uses the same search rules, counting rows of one dish ID across dine-in
                    // orders (Order_Type 1).
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(string.Format(@"SELECT count(*)  FROM Kit_OrderDishes as od LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID   WHERE od.OD_DishesID=@Key AND o.Order_Type=1 AND od.OD_IsPassDish=@IsPassDish {0} AND (od.OD_DishesCode LIKE ('%' || @Search || '%') OR od.OD_PinYinCode LIKE ('%' || @Search || '%') OR od.OD_DishesName LIKE ('%' || @Search || '%'))", _Key[2]),
                        new SQLiteParameter[]
                        {
                            new SQLiteParameter("@Key", DbType.String) { Value = _Key[0] ?? "" },
                            new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[1] },
                            new SQLiteParameter("@Search", DbType.String) { Value = _Key[3] ?? "" }
                        }));

                case CountType.FastFoodDishesID:
                    // Uses the same search rules as the dine-in dish count, restricted to
                    // Order_Type 3.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(string.Format(@"SELECT count(*)  FROM Kit_OrderDishes as od LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID   WHERE od.OD_DishesID=@Key AND o.Order_Type=3 AND od.OD_IsPassDish=@IsPassDish  {0} AND (od.OD_DishesCode LIKE ('%' || @Search || '%') OR od.OD_PinYinCode LIKE ('%' || @Search || '%') OR od.OD_DishesName LIKE ('%' || @Search || '%'))", _Key[2]),
                        new SQLiteParameter[]
                        {
                            new SQLiteParameter("@Key", DbType.String) { Value = _Key[0] ?? "" },
                            new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[1] },
                            new SQLiteParameter("@Search", DbType.String) { Value = _Key[3] ?? "" }
                        }));

                    //备菜状态菜品
                case CountType.DishesState:
                    // Counts rows of one dish ID with the given pass flag across every order type,
                    // with no search or extra fragment.
                    return Convert.ToInt32(SqliteDB.ExecuteScalar(@"SELECT count(*)  FROM Kit_OrderDishes as od WHERE od.OD_DishesID=@Key AND od.OD_IsPassDish=@IsPassDish",
                        new SQLiteParameter[]
                        {
                            new SQLiteParameter("@Key", DbType.String) { Value = _Key[0] ?? "" },
                            new SQLiteParameter("@IsPassDish", DbType.Int32) { Value = _Key[1] }
                        }));
                    
                // Any value outside the handled members returns 0. Aliases such as CookCount share
                // their base member's number and so reach that member's case.
                default: return 0;
            }
        }

        /// <summary>
        /// 获取未做份数
        /// </summary>
        /// <param name="Order_ID"></param>
        /// <param name="OD_IsPassDish"></param>
        /// <returns></returns>
        public int GetUnCookDishesCountA(string Order_ID, int OD_IsPassDish)
        {
            // Sums unfinished portions for one order. Any exception from the query or the row
            // handling makes the method return -1 instead of throwing.
            try
            {
                SQLiteParameter[] SqliteParameter1 =                 
             {
                new SQLiteParameter("@Order_ID",DbType.String),
                new SQLiteParameter("@OD_IsPassDish",DbType.Int32)
             };
                SqliteParameter1[0].Value = Order_ID;
                SqliteParameter1[1].Value = OD_IsPassDish;

                string SQL = string.Format(@"SELECT OD_DishesMeasure,OD_IsMeasure  FROM Kit_OrderDishes where Order_ID=@Order_ID AND OD_IsPassDish=@OD_IsPassDish;");
                DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
                int CookDishesCount = 0;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int isMeasure = 0;
                    // Rows whose OD_IsMeasure does not parse as an integer, including NULL read as
                    // an empty string, add nothing.
                    bool isParse = int.TryParse(dr["OD_IsMeasure"].ToString(), out isMeasure);
                    if (isParse)
                    {
                        // A positive OD_IsMeasure counts the row as one portion whatever its
                        // measure. Zero or a negative value falls through to adding the measure
                        // itself.
                        if (isMeasure > 0)
                        {
                            CookDishesCount++;
                        }
                        else
                        {
                            float count = 0;
                            string dishesMeasure = dr["OD_DishesMeasure"].ToString();
                            // float.TryParse follows the current culture, and the cast to int
                            // truncates toward zero. For example, rows (IsMeasure 1, measure 2.5),
                            // (0, 2.5) and (0, 3) give 1 + 2 + 3 = 6.
                            isParse = float.TryParse(dishesMeasure, out count);
                            if (isParse)
                            {
                                CookDishesCount += (int)count;
                            }
                        }
                    }
                }
                return CookDishesCount;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        /// <summary>
        /// 获取未做菜品份数
        /// </summary>
        /// <param name="OD_DishesID"></param>
        /// <param name="OD_IsPassDish"></param>
        /// <param name="Order_Type"></param>
        /// <returns></returns>
        public int GetUnCookDishesCountB(string OD_DishesID, int OD_IsPassDish, string Order_Type, string Order_ID, string OD_SpecsID, string remark)
        {
            // Sums unfinished portions of one dish. With Order_Type "1" it looks across all orders
            // that match the dish, spec and remarks; otherwise it looks within the single given
            // order and spec. It applies GetUnCookDishesCountA's per-row rules and returns -1 if
            // anything throws.
            try
            {
                SQLiteParameter[] SqliteParameter1 = 
                {
                    new SQLiteParameter("@OD_DishesID",DbType.String){Value=OD_DishesID},
                    new SQLiteParameter("@OD_IsPassDish",DbType.Int32){Value=OD_IsPassDish},
                    new SQLiteParameter("@Order_ID",DbType.String){Value=Order_ID},
                    new SQLiteParameter("@OD_SpecsID",DbType.String){Value=OD_SpecsID},
                    new SQLiteParameter("@OD_DishesRemarks",DbType.String){Value=remark}

            };
                string SQL = string.Empty;
                //外卖
                if (Order_Type.Equals("1"))
                {
                    //找出外卖ID集合
                    string orderIds = GetTakeout_OrderIds();
                    // GetTakeout_OrderIds returns an already quoted, comma-separated list, which
                    // goes straight into NOT IN. Only a non-empty list is used that way; an empty
                    // one sends control to the query without the exclusion.
                    if (!string.IsNullOrEmpty(orderIds))
                    {
                        // The remark filter is applied here as in the fallback query below,
                        // and the listed takeout orders are excluded.
                        SQL = string.Format(@"SELECT OD_DishesMeasure,OD_IsMeasure  FROM Kit_OrderDishes where OD_DishesID=@OD_DishesID AND OD_IsPassDish=@OD_IsPassDish AND OD_SpecsID=@OD_SpecsID AND OD_DishesRemarks=@OD_DishesRemarks AND Order_ID not in ({0}) ", orderIds);
                    }
                    else
                    {//没有获取到的外卖单号默认查询所有
                        SQL = @"SELECT OD_DishesMeasure,OD_IsMeasure FROM Kit_OrderDishes where OD_DishesID=@OD_DishesID AND OD_IsPassDish=@OD_IsPassDish AND OD_SpecsID=@OD_SpecsID AND OD_DishesRemarks=@OD_DishesRemarks";
                    }
                }
                else
                {
                    // This query filters by Order_ID and spec but not by remarks, so dishes of one
                    // order that differ only in remarks are summed together.
                    SQL = @"SELECT OD_DishesMeasure,OD_IsMeasure FROM Kit_OrderDishes where OD_DishesID=@OD_DishesID AND OD_IsPassDish=@OD_IsPassDish AND Order_ID =@Order_ID AND OD_SpecsID=@OD_SpecsID ";
                }
                DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
                int CookDishesCount = 0;
                // For each row, a parseable positive OD_IsMeasure adds 1, a parseable zero or
                // negative one adds the truncated OD_DishesMeasure, and an unparseable one adds
                // nothing.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int isMeasure = 0;
                    bool isParse = int.TryParse(dr["OD_IsMeasure"].ToString(), out isMeasure);
                    if (isParse)
                    {
                        if (isMeasure > 0)
                        {
                            CookDishesCount++;
                        }
                        else
                        {
                            float count = 0;
                            string dishesMeasure = dr["OD_DishesMeasure"].ToString();
                            isParse = float.TryParse(dishesMeasure, out count);
                            if (isParse)
                            {
                                CookDishesCount += (int)count;
                            }
                        }
                    }
                }
                return CookDishesCount;
            }
            catch (Exception ex)
            {
                return -1;
            }

        }

        /// <summary>
        /// 暂时处理，计算外卖做菜份数的时候把修改后外卖单的外卖做菜份数排除
        /// </summary>
        public string GetTakeout_OrderIds()
        {
            // Passes an empty parameter array because the query has no placeholders.
            SQLiteParameter[] SqliteParameter1 =
             {
             };
            // Reads the Order_ID of every takeout row (Order_Type 2) in Sys_TemporarySortTable.
            // Duplicates are kept, so an ID can appear more than once in the list, which a NOT IN
            // check tolerates.
            string SQL = string.Format(@"SELECT Order_ID  FROM Sys_TemporarySortTable where Order_Type=2 ");
            DataSet ds = SqliteDB.ExecuteDataset(SQL, SqliteParameter1);
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string Order_ID = dr["Order_ID"].ToString();
                // Empty IDs, including NULL cells read as an empty string, are skipped, so the
                // list never contains ''.
                if (Order_ID != null && Order_ID.Length > 0)
                {
                    // Each ID is wrapped in single quotes with any embedded quote doubled, the SQL
                    // escape for string literals. For example, A1 and O'B give 'A1','O''B', plus a
                    // trailing comma until the step below removes it.
                    sb.AppendFormat("'{0}',", Order_ID.Replace("'", "''"));
                }
            }
            //去掉最后的逗号
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            // Returns an empty string when no usable ID was found, and GetUnCookDishesCountB
            // checks for that before building its NOT IN.
            return sb.ToString();
        }


        /// <summary>
        /// 查询类别
        /// </summary>
        public enum CountType
        {
            //推荐数
            Recom = 1,
            /// <summary>
            /// Explicit numbers start at 1, so default(CountType), which is 0, matches no case in
            /// GetCount and yields 0.
            /// </summary>
            Table = 2,
            Order = 3,
            OrederID = 4,
            DishesID = 5,
            DishesState = 6,
            FastFoodDishesID = 7,
            FastFoodTable = 8,
            //页面使用的名称
            CookCount = Recom,
            /// <summary>
            /// This member, CookCount above and the ones below are aliases that carry the same
            /// numbers as the members they equal, so GetCount handles them through those members'
            /// cases. 已下单分组明细总数 and 按序号已下单分组明细总数 both equal OrederID and behave identically there.
            /// </summary>
            StewCount = Table,
            StewTakeCount = FastFoodTable,
            TakeOrder = Order,
            OnlyDishes = DishesState,
            未下单菜品明细总数 = DishesID,
            已下单分组明细总数 = OrederID,
            按序号已下单分组明细总数 = OrederID
        }
    }
}
