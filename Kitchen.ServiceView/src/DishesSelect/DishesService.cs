/*
 * Reads kitchen order-dish rows from a local SQLite database through SqliteDB and turns each row
 * into a view model for the kitchen screens. It also offers one cleanup delete. Each query method
 * builds parameterized SQL, runs it and walks the rows with the same steps: scale the amount of
 * weighed dishes, fall back from an empty table name or date, and turn stored timestamps into
 * second counts relative to DateTime.Now. A dish's deadline is always the earlier of
 * OD_DishesTimeout and OD_OrderTimeout, and remaining time comes from GlobalConfig minute
 * settings, so results depend on the clock at the moment of the call. The paged methods use
 * SQLite's LIMIT offset,count form.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Kitchen.Data;
using Kitchen.Model.Dishes;
using Kitchen.Model.Order;
using System.Data.SQLite;
using Kitchen.Model;
using System.Data;

namespace Kitchen.ServiceView.DishesSelect
{
    /// <summary>
    /// Has no fields, so calls share no state: each method runs its own queries through SqliteDB
    /// and builds a fresh collection or model.
    /// </summary>
    public class DishesService
    {
        /// <summary>
        /// Pages through dishes not yet passed (OD_IsPassDish 0). It either matches one dish id,
        /// spec id and remark exactly or, when _Code is non-empty, matches any dish whose code,
        /// pinyin code or name contains _Code.
        /// </summary>
        public ObservableCollection<MDishes> SelectDishes(string _DishesID, string _RowS, string _RowE, string _IsKichenSQL, string _Code, string _OD_SpecsID, string _OD_DishesRemarks)
        {
            ObservableCollection<MDishes> dishes_list = new ObservableCollection<MDishes>();
            SQLiteParameter[] parameters =
                new SQLiteParameter[]
                {
                    new SQLiteParameter("@DishesID",DbType.String),
                    new SQLiteParameter("@RowS",DbType.Int32),
                    new SQLiteParameter("@RowE",DbType.Int32),
                    new SQLiteParameter("@SpecsID",DbType.String),
                    new SQLiteParameter("@DishesRemarks",DbType.String),
                    new SQLiteParameter("@Code",DbType.String)
                };
            parameters[0].Value = _DishesID;
            // The string bounds are bound to Int32 parameters and fill LIMIT @RowS,@RowE, which
            // SQLite reads as offset then count: "0","20" returns the first 20 rows and "20","20"
            // returns rows 21 to 40, so _RowE is a row count, not an end index.
            parameters[1].Value = _RowS;
            parameters[2].Value = _RowE;
            // Null spec, remark and code arguments become empty strings so no parameter is null;
            // an empty @Code turns each LIKE pattern into '%%'.
            parameters[3].Value = _OD_SpecsID ?? "";
            parameters[4].Value = _OD_DishesRemarks ?? "";
            parameters[5].Value = _Code ?? "";

            var isDishSQL = " AND od.OD_DishesID=@DishesID ";
            var isDishSpecsSQL = " AND od.OD_SpecsID=@SpecsID ";
            var isDishRemarksSQL = " AND od.OD_DishesRemarks=@DishesRemarks ";
            // A search code clears all three exact-match fragments together, so the search covers
            // every unpassed dish instead of one dish line.
            if (!string.IsNullOrEmpty(_Code))
            {
                isDishSQL = "";
                isDishSpecsSQL = "";
                isDishRemarksSQL = "";
            }
            // Rows whose deadline is at or before local now sort first (6 before 7), then by
            // service state, dish type sort order and earliest deadline. With an empty @Code the
            // LIKE clauses still keep any row where at least one of the three columns is non-null.
            var sql = string.Format(@"
                                ---查询超时菜品
                                select t.Table_Name,o.Order_Name,
                                CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end  as AwaitedTime,
                                od.*
                                FROM Kit_OrderDishes as od 
                                LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                LEFT JOIN Kit_Table as t on t.Table_ID=o.Table_ID
                                LEFT JOIN Kit_DishesType as dt on dt.DT_ID=od.DT_ID
                                WHERE od.OD_IsPassDish=0 {0} {1} {2}
                                AND (od.OD_DishesCode LIKE ('%' || @Code || '%') OR od.OD_PinYinCode LIKE ('%' || @Code || '%') OR od.OD_DishesName LIKE ('%' || @Code || '%')) 
                                ORDER BY CASE  WHEN 
                                    (datetime('now','localtime')>=
                                    (CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end)) 
                                THEN 6 ELSE 7  END,
                                od.OD_DishesServiceState,dt.DT_Sort,
                                CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end
                                LIMIT @RowS,@RowE", isDishSQL, isDishSpecsSQL, isDishRemarksSQL);

            using (DataSet ds = SqliteDB.ExecuteDataset(sql, parameters))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string OD_DishesMeasure = "0";
                    if (dr["OD_IsMeasure"].ToString() == "1")
                    {
                        switch (dr["OD_DishesMeasurement"].ToString())
                        {
                            case "克": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000).ToString(); break;
                            case "两": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 50000).ToString(); break;
                            case "斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 500000).ToString(); break;
                            case "公斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000000).ToString(); break;
                        }
                    }
                    else
                    {
                        OD_DishesMeasure = dr["OD_DishesMeasure"].ToString();
                    }

                    // Table_Name falls back to Order_Name when the table join gave nothing, so
                    // orders without a table still get a label. WaitingTime is seconds since
                    // OD_OrderDate, and an empty date counts from 0001-01-01, giving a very large
                    // value. AwaitedTime is seconds until the deadline and turns negative once it
                    // has passed.
                    MDishes mdish = new MDishes()
                    {
                        OD_ID = dr["OD_ID"].ToString(),
                        OD_DishesID = dr["OD_DishesID"].ToString(),
                        OD_DishesServiceState = dr["OD_DishesServiceState"].ToString(),
                        Table_Name = dr["Table_Name"].ToString()==""? dr["Order_Name"].ToString(): dr["Table_Name"].ToString(),
                        OD_DishesRemarks = dr["OD_DishesRemarks"].ToString(),
                        OD_DishesMeasure = OD_DishesMeasure,
                        OD_DishesMeasurement = dr["OD_DishesMeasurement"].ToString(),
                        WaitingTime = (DateTime.Now - (dr["OD_OrderDate"].ToString()==""? Convert.ToDateTime("0001-01-01"):Convert.ToDateTime(dr["OD_OrderDate"]))).TotalSeconds,
                        AwaitedTime= ((dr["AwaitedTime"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["AwaitedTime"])) - DateTime.Now).TotalSeconds,
                        OD_DishesState = dr["OD_DishesState"].ToString(),
                        OD_DishesName = dr["OD_DishesName"].ToString(),
                        OD_IsMeasure = Convert.ToInt32(dr["OD_IsMeasure"]),
                        OD_Specs = dr["OD_Specs"].ToString(),
                        OD_SpecsID = dr["OD_SpecsID"].ToString()
                    };
                    // Remaining seconds are the order date plus GlobalConfig.TotalTime minutes
                    // minus now. With TotalTime 30 and an order placed 10 minutes ago this is
                    // 1200; it goes negative after the limit.
                    mdish.LeftTime =
                            ((dr["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["OD_OrderDate"])).AddMinutes(GlobalConfig.TotalTime) - DateTime.Now).TotalSeconds;
                    dishes_list.Add(mdish);
                }
                return dishes_list;
            }
        }
        /// <summary>
        /// Pages through dishes with the given pass flag, either for one order or, when _Code is
        /// non-empty, across all orders by code, pinyin code or name substring. Unlike SelectDishes
        /// it also copies the order id, order type, package flag and pass flag into each item.
        /// </summary>
        public ObservableCollection<TakeOutOrderDishes> SelectTakeDishesList(string _Order_ID, string _RowS, string _RowE, string _IsPassDish, string _IsKichenSQL, string _Code)
        {
            ObservableCollection<TakeOutOrderDishes> ordtakedishes_list = new ObservableCollection<TakeOutOrderDishes>();

            // Values are set inline. _IsPassDish, _RowS and _RowE are strings bound to Int32
            // parameters, and _RowS and _RowE again mean LIMIT offset and count.
            SQLiteParameter[] parameters =
                 new SQLiteParameter[]
                {
                    new SQLiteParameter("@ODIsPassDish",DbType.Int32){Value=_IsPassDish},
                    new SQLiteParameter("@RowS",DbType.Int32){Value=_RowS},
                    new SQLiteParameter("@RowE",DbType.Int32){Value=_RowE},
                    new SQLiteParameter("@OrderID",DbType.String){Value=_Order_ID},
                    new SQLiteParameter("@Code",DbType.String){Value=_Code ?? ""}
                };

            //  单个订单|省略就是查询所有菜品
            var isOrderSQL = string.IsNullOrEmpty(_Code) ? " AND od.Order_ID=@OrderID" : "";
            // Same overdue-first ordering and substring search as SelectDishes; the only optional
            // fragment here is the order filter.
            string sql = string.Format(@"
                         ---查询订单菜品
                        SELECT od.*,t.Table_Name,o.Order_Name,o.Order_Type,
                            CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end  as AwaitedTime  
                        FROM Kit_OrderDishes as od 
                        LEFT JOIN Kit_DishesType as dt on dt.DT_ID=od.DT_ID
                        LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                        LEFT JOIN Kit_Table as t on t.Table_ID=o.Table_ID
                        WHERE od.OD_IsPassDish=@ODIsPassDish {0} 
                        AND (od.OD_DishesCode LIKE ('%' || @Code || '%') OR od.OD_PinYinCode LIKE ('%' || @Code || '%') OR od.OD_DishesName LIKE ('%' || @Code || '%'))
                        ORDER BY CASE  WHEN (datetime('now','localtime')>=(CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end)) THEN
                        6 ELSE 7  END ,od.OD_DishesServiceState,dt.DT_Sort,CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end
                        LIMIT @RowS,@RowE", isOrderSQL);
            using (DataSet ds = SqliteDB.ExecuteDataset(sql, parameters))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Same unit scaling as in SelectDishes: an unlisted unit on a weighed dish
                    // yields "0", and a non-weighed dish keeps its stored text.
                    string OD_DishesMeasure = "0";
                    if (dr["OD_IsMeasure"].ToString() == "1")
                    {
                        switch (dr["OD_DishesMeasurement"].ToString())
                        {
                            case "克": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000).ToString(); break;
                            case "两": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 50000).ToString(); break;
                            case "斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 500000).ToString(); break;
                            case "公斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000000).ToString(); break;
                        }
                    }
                    else
                        OD_DishesMeasure = dr["OD_DishesMeasure"].ToString();

                    // OrderType is read with int.Parse, so each dish row needs a joined order with
                    // a numeric Order_Type; an empty value throws FormatException and stops the
                    // whole list.
                    TakeOutOrderDishes mdish = new TakeOutOrderDishes()
                    {
                        OD_ID = dr["OD_ID"].ToString(),
                        OD_DishesID = dr["OD_DishesID"].ToString(),
                        OD_DishesRemarks = dr["OD_DishesRemarks"].ToString(),
                        OD_DishesMeasure = OD_DishesMeasure,
                        Table_Name = dr["Table_Name"].ToString()==""?dr["Order_Name"].ToString():dr["Table_Name"].ToString(),
                        OD_DishesMeasurement = dr["OD_DishesMeasurement"].ToString(),
                        WaitingTime = (DateTime.Now - (dr["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["OD_OrderDate"]))).TotalSeconds,
                        AwaitedTime = ((dr["AwaitedTime"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["AwaitedTime"]))-DateTime.Now).TotalSeconds,
                        
                        OD_DishesState = dr["OD_DishesState"].ToString(),
                        OD_DishesName = dr["OD_DishesName"].ToString(),
                        Order_ID = dr["Order_ID"].ToString(),
                        OrderType = int.Parse(dr["Order_Type"].ToString()),
                        OD_DishesServiceState = dr["OD_DishesServiceState"].ToString(),
                        OD_IsMeasure = Convert.ToInt32(dr["OD_IsMeasure"]),
                        OD_IsPackage = dr["OD_IsPackage"].ToString(),
                        OD_Specs = dr["OD_Specs"].ToString(),
                        OD_IsPassDish = dr["OD_IsPassDish"].ToString(),
                        OD_SpecsID = dr["OD_SpecsID"].ToString()
                    };
                    // Order type 1 allows GlobalConfig.TotalTime minutes and any other type allows
                    // GlobalConfig.TakeoutTimeAlarm minutes. For example, with TakeoutTimeAlarm 45
                    // and an order placed 50 minutes ago, LeftTime is -300.
                    mdish.LeftTime = 
                        ((dr["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["OD_OrderDate"])).AddMinutes(mdish.OrderType == 1 ? GlobalConfig.TotalTime : GlobalConfig.TakeoutTimeAlarm) - DateTime.Now).TotalSeconds;
                    
                    ordtakedishes_list.Add(mdish);
                }
                 return ordtakedishes_list;
             }
        }


        /// <summary>
        /// Loads one order header by id, then every dish of that order with no paging. It returns
        /// null when no order row matches, so callers must check before using DishesList.
        /// </summary>
        public OrderDishes SelectOrderDishesList(string _OrderID, string _IsKichenSQL)
        {
            OrderDishes OrderTakemodel = new OrderDishes();

            SQLiteParameter[] parameters;
            string sql = "";
            // One @OrderID parameter array serves both the header query and the dish query below.
            parameters = new SQLiteParameter[] 
                {
                     new SQLiteParameter("@OrderID",DbType.String)
                };
            parameters[0].Value = _OrderID;
            sql = @"SELECT * FROM Kit_Order AS o
                    LEFT JOIN Kit_Table as t on t.Table_ID=o.Table_ID
                    WHERE Order_ID=@OrderID ";
           
            DataRow dr = SqliteDB.ExecuteDataRow(sql, parameters);
            if (dr == null) return null;

            OrderTakemodel.Order_ID = dr["Order_ID"].ToString();//订单ID
            OrderTakemodel.Order_Code = dr["Order_Code"].ToString();//订单编号
            OrderTakemodel.Order_Name = dr["Order_Name"].ToString();//订单名称
            OrderTakemodel.Order_Remarks = dr["Order_Remarks"].ToString();//订单备注
            OrderTakemodel.Table_Name = dr["Table_Name"].ToString();//桌位名称
            OrderTakemodel.Order_Type = dr["Order_Type"].ToString();//订单类型  0: 外卖 1: 堂食

            // Empty date fields are skipped rather than passed to Convert.ToDateTime, so
            // Order_Date and Order_RoomDate keep the model's default instead of throwing.
            if (dr["Order_Date"].ToString() != "")
                OrderTakemodel.Order_Date = Convert.ToDateTime(dr["Order_Date"]);

            if (dr["Order_RoomDate"].ToString() != "")
                OrderTakemodel.Order_RoomDate = Convert.ToDateTime(dr["Order_RoomDate"]);

            // _IsKichenSQL is placed verbatim after the order filter, so callers pass an empty
            // string or a fragment that begins with AND. Rows sort by OD_IsPassDish ascending,
            // then dish type order, then earliest deadline.
            sql = string.Format(@"select t.Table_Name,o.Table_ID,o.Order_Type,
                                CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end  as AwaitedTime,
                                od.*
                                from Kit_OrderDishes as od 
                                LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                LEFT JOIN Kit_Table as t on t.Table_ID=o.Table_ID
								LEFT JOIN Kit_DishesType as dt on dt.DT_ID=od.DT_ID
                                WHERE o.Order_ID=@OrderID
                                 {0} 
                                ORDER BY od.OD_IsPassDish,dt.DT_Sort,CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end", _IsKichenSQL);


            // Every dish row of the order is turned into an MDishes and appended to the header
            // model's DishesList, so the returned model carries the dishes in the SQL sort order.
            DataSet ds = SqliteDB.ExecuteDataset(sql, parameters);
            foreach (DataRow drList in ds.Tables[0].Rows)
            {
                string OD_DishesMeasure = "0";
                #region  转换菜品数量特殊单位

                // Same unit scaling as the paged queries, with the same "0" result for an unlisted
                // unit.
                if (drList["OD_IsMeasure"].ToString() == "1")
                {
                    switch (drList["OD_DishesMeasurement"].ToString())
                    {
                        case "克": OD_DishesMeasure = (Convert.ToDouble(drList["OD_DishesMeasure"]) / 1000).ToString(); break;
                        case "两": OD_DishesMeasure = (Convert.ToDouble(drList["OD_DishesMeasure"]) / 50000).ToString(); break;
                        case "斤": OD_DishesMeasure = (Convert.ToDouble(drList["OD_DishesMeasure"]) / 500000).ToString(); break;
                        case "公斤": OD_DishesMeasure = (Convert.ToDouble(drList["OD_DishesMeasure"]) / 1000000).ToString(); break;
                    }
                }
                else
                    OD_DishesMeasure = drList["OD_DishesMeasure"].ToString();

                #endregion
                // Unlike the paged queries, Table_Name gets no Order_Name fallback here, and
                // Order_ID comes from the header rather than the dish row.
                MDishes mdishes = new MDishes()
                {
                    Order_ID = OrderTakemodel.Order_ID,//订单ID
                    OD_ID = drList["OD_ID"].ToString(),
                    OD_DishesID = drList["OD_DishesID"].ToString(),//菜品ID
                    OD_DishesServiceState = drList["OD_DishesServiceState"].ToString(),//菜品状态：等待 提醒 已超时
                    Table_Name = drList["Table_Name"].ToString(),//桌位名称
                    OD_DishesRemarks = drList["OD_DishesRemarks"].ToString(),//菜品备注
                    OD_DishesMeasure = OD_DishesMeasure,//菜品数量
                    OD_DishesMeasurement = drList["OD_DishesMeasurement"].ToString(),//菜品单位
                    WaitingTime = (DateTime.Now - (drList["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(drList["OD_OrderDate"]))).TotalSeconds,//等待时间
                    AwaitedTime = ((drList["AwaitedTime"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(drList["AwaitedTime"])) - DateTime.Now).TotalSeconds,
                    OD_DishesState = drList["OD_DishesState"].ToString(),//菜品是否划菜
                    OD_DishesName = drList["OD_DishesName"].ToString(),//菜品名称
                    OD_IsMeasure = Convert.ToInt32(drList["OD_IsMeasure"]),//菜品是否是数量菜
                    OD_Specs = drList["OD_Specs"].ToString(),//菜品规格
                    OD_IsPassDish = drList["OD_IsPassDish"].ToString(),
                    OD_SpecsID = drList["OD_SpecsID"].ToString()
                };
                // Computed from WaitingTime instead of the order date, which gives the same result
                // as date plus TotalTime minutes minus now: TotalTime 30 and a 600-second wait
                // give 1200. The order type does not change the limit here.
                mdishes.LeftTime = GlobalConfig.TotalTime * 60 - mdishes.WaitingTime;


                OrderTakemodel.DishesList.Add(mdishes);

            }
            return OrderTakemodel;
        }

        /// <summary>
        /// Pages through dishes in one OD_DishesState that match a dish id, spec id and remark
        /// exactly, with the newest OD_ServingTime first. Null spec or remark arguments become
        /// empty strings, so they match only rows that store an empty string, because SQL equality
        /// with NULL is never true.
        /// </summary>
        public ObservableCollection<MDishes> SelectDishes(int _State, string _DishesID, string _RowS, string _RowE, string _OD_SpecsID, string _OD_DishesRemarks)
        {
            ObservableCollection<MDishes> dishes_list = new ObservableCollection<MDishes>();

            string sql = string.Empty;
            // Text holds the table name for Order_Type 1 and the order name for every other type.
            sql = @"SELECT  CASE WHEN o.Order_Type=1 THEN 
                                    t.Table_Name
                                    ELSE  o.Order_Name END AS Text,
                                    od.*  
                                    FROM Kit_OrderDishes as od
                                    LEFT JOIN Kit_Order as o on o.Order_ID=od.Order_ID
                                    LEFT JOIN Kit_Table as t  on  t.Table_ID=o.Table_ID 
                                    WHERE od.OD_DishesState=@State and od.OD_DishesID=@DishesID  and od.OD_SpecsID=@SpecsID and od.OD_DishesRemarks=@DishesRemarks
                                    ORDER BY od.OD_ServingTime desc
                                    LIMIT @RowS,@RowE";
            SQLiteParameter[] parameters =
                new SQLiteParameter[]
                {
                    new SQLiteParameter("@State",DbType.String),
                    new SQLiteParameter("@DishesID",DbType.String),
                    new SQLiteParameter("@RowS",DbType.Int32),
                    new SQLiteParameter("@RowE",DbType.Int32),
                    new SQLiteParameter("@SpecsID",DbType.String),
                    new SQLiteParameter("@DishesRemarks",DbType.String)
                };
            parameters[0].Value = _State;
            parameters[1].Value = _DishesID;
            // As in the other paged queries, _RowS is the LIMIT offset and _RowE the maximum
            // number of rows.
            parameters[2].Value = _RowS;
            parameters[3].Value = _RowE;
            parameters[4].Value = _OD_SpecsID ?? "";
            parameters[5].Value = _OD_DishesRemarks ?? "";
            DataSet ds = SqliteDB.ExecuteDataset(sql,parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string OD_DishesMeasure = "0";
                #region  转换菜品数量特殊单位

                // Same unit scaling as the other queries.
                if (dr["OD_IsMeasure"].ToString() == "1")
                {
                    switch (dr["OD_DishesMeasurement"].ToString())
                    {
                        case "克": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000).ToString(); break;
                        case "两": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 50000).ToString(); break;
                        case "斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 500000).ToString(); break;
                        case "公斤": OD_DishesMeasure = (Convert.ToDouble(dr["OD_DishesMeasure"]) / 1000000).ToString(); break;
                    }
                }
                else
                    OD_DishesMeasure = dr["OD_DishesMeasure"].ToString();

                #endregion
                // OD_DishesName receives the Text column, so in this list it carries the table or
                // order label rather than the dish name. Table_Name and AwaitedTime are not set
                // here.
                MDishes mdishes = new MDishes()
                {
                    OD_ID = dr["OD_ID"].ToString(),
                    OD_DishesID = dr["OD_DishesID"].ToString(),
                    OD_DishesRemarks = dr["OD_DishesRemarks"].ToString(),
                    OD_DishesMeasure = OD_DishesMeasure,
                    OD_DishesMeasurement = dr["OD_DishesMeasurement"].ToString(),
                    WaitingTime = (DateTime.Now - (dr["OD_OrderDate"].ToString() == "" ? Convert.ToDateTime("0001-01-01") : Convert.ToDateTime(dr["OD_OrderDate"]))).TotalSeconds,
                    OD_DishesState = dr["OD_DishesState"].ToString(),
                    OD_DishesName = dr["Text"].ToString(),
                    OD_IsMeasure = Convert.ToInt32(dr["OD_IsMeasure"]),
                    OD_IsPackage = dr["OD_IsPackage"].ToString(),
                    OD_Specs = dr["OD_Specs"].ToString(),
                    OD_SpecsID = dr["OD_SpecsID"].ToString()
                };
                // Same TotalTime-based countdown as SelectOrderDishesList, derived from
                // WaitingTime, with no order-type distinction.
                mdishes.LeftTime = GlobalConfig.TotalTime * 60 - mdishes.WaitingTime;
                dishes_list.Add(mdishes);
            }
            return dishes_list;
        }

        /// <summary>
        /// Permanently removes every dish row that has OD_IsPassDish 1 and OD_DishesState 3. It
        /// takes no arguments and returns no count of deleted rows.
        /// </summary>
        public void DeleteAllPassedDishes()
        {
            string sql = @"DELETE FROM Kit_OrderDishes WHERE OD_IsPassDish=1 AND OD_DishesState=3;";
            SqliteDB.ExecuteNonQuery(sql);
        }
    }
}
