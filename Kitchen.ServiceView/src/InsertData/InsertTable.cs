/*
 * Copies incoming lists of table types, tables, dish categories, orders and order dishes into
 * local SQLite tables through SqliteDB. ClearData empties those tables. Each Set method stops with
 * 0 at the first failed insert and otherwise returns 1. Call order matters: SetTable looks up type
 * names in Kit_TableType, SetOrder keeps only seat orders on tables of shown types, and
 * SetOrderDishes reads each order's Order_Type from Kit_Order to choose its alarm time. After the
 * inserts, orders on hidden table types and dishes of hidden categories are deleted. Separate
 * methods mark passed dishes and store messages.
 */
using Kitchen.Model.Table;
using System;
using Kitchen.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Data;
using Kitchen.Win.UIHande;
using Kitchen.Model.News;
using Kitchen.Model;

namespace Kitchen.ServiceView.InsertData
{
    public class InsertTable
    {
        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearData()
        {
            // Each table is emptied by its own statement. Kit_RefinedDishes, which
            // DeleteNoShowGoods reads, is not touched.
            SqliteDB.ExecuteNonQuery("DELETE FROM Kit_TableType", new SQLiteParameter[0]); //清空桌位类型表数据
            SqliteDB.ExecuteNonQuery("DELETE FROM Kit_Table", new SQLiteParameter[0]);  //清空桌位表数据
            SqliteDB.ExecuteNonQuery("DELETE FROM Kit_DishesType", new SQLiteParameter[0]);  //清空菜肴类型表数据
            SqliteDB.ExecuteNonQuery("DELETE FROM Kit_Order", new SQLiteParameter[0]);  //清空订单表数据
            SqliteDB.ExecuteNonQuery("DELETE FROM Kit_OrderDishes", new SQLiteParameter[0]);  //清空订单菜品表数据
            SqliteDB.ExecuteNonQuery("DELETE FROM Sys_News", new SQLiteParameter[0]);  //清空消息表数据
        }

        /// <summary>
        /// 更新桌位类型表
        /// </summary>
        /// <param name="_TableTypeList">桌位类型列表</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int SetTableType(List<MTableType> _TableTypeList)
        {
            string _SQLString = "";
            SQLiteParameter[] _Parameter ;
            // One row is inserted per item. An empty list inserts nothing and returns 1. A failed
            // insert returns 0 at once, and the rows already inserted stay.
            foreach (var item in _TableTypeList)
            {
                _SQLString = @"INSERT INTO Kit_TableType (TT_ID, TT_Name) VALUES (@TTID, @TTName);";
                _Parameter = new SQLiteParameter[]{ 
                                   new SQLiteParameter("@TTID",DbType.String),
                                   new SQLiteParameter("@TTName",DbType.String)
                };
                _Parameter[0].Value = item.id;
                _Parameter[1].Value = item.name;
                int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
                if (count < 1)
                {
                    return 0;
                }

            }
            return 1;
        }

        /// <summary>
        /// 更新桌位表
        /// </summary>
        /// <param name="_TableList">桌位列表</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int SetTable(List<MTable> _TableList)
        {
            string _SQLString = "";
            SQLiteParameter[] _Parameter;
            // This must run after SetTableType so the type lookup below can find each name.
            // Failure handling is the same as there: 0 at the first failed insert, with earlier
            // rows kept.
            foreach (var item in _TableList)
            {
                _SQLString = @"INSERT INTO Kit_Table (Table_ID, Table_Name,TT_ID) VALUES (@TableID, @TableName,@TTID);";
                _Parameter = new SQLiteParameter[]{ 
                                   new SQLiteParameter("@TableID",DbType.String),
                                   new SQLiteParameter("@TableName",DbType.String),
                                   new SQLiteParameter("@TTID",DbType.String)
                };
                _Parameter[0].Value = item.id;
                // The name is the type name plus the table number plus "号", so type "大厅" and no
                // "5" give "大厅5号". If the type id has no row, the type name part is left
                // empty.
                _Parameter[1].Value = string.Format("{0}{1}号", Convert.ToString(SqliteDB.ExecuteScalar("SELECT TT_Name  FROM Kit_TableType WHERE TT_ID=@TTID", new SQLiteParameter[] { new SQLiteParameter("@TTID", DbType.String) { Value = item.c_room_type_id } })), item.no);
                _Parameter[2].Value = item.c_room_type_id;
                int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
                if (count < 1)
                {
                    return 0;
                }

            }
            return 1;
        }

        /// <summary>
        /// 插入菜肴类型
        /// </summary>
        /// <param name="_DishesTypeList">菜肴类型列表</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int SetDishesType(List<MDishesType> _DishesTypeList)
        {
            string _SQLString = "";
            SQLiteParameter[] _Parameter;
            // Category_sort is stored in DT_Sort as an integer. A failed insert stops the loop the
            // same way as in SetTableType.
            foreach (var item in _DishesTypeList)
            {
                _SQLString = @"INSERT INTO Kit_DishesType (DT_ID, DT_Name,DT_Sort) VALUES (@DTID, @DTName,@DTSort);";
                _Parameter = new SQLiteParameter[]{ 
                                   new SQLiteParameter("@DTID",DbType.String),
                                   new SQLiteParameter("@DTName",DbType.String),
                                   new SQLiteParameter("@DTSort",DbType.Int32)
                };
                _Parameter[0].Value = item.id;
                _Parameter[1].Value = item.name;
                _Parameter[2].Value = item.Category_sort;
                int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
                if (count < 1)
                {
                    return 0;
                }

            }
            return 1;
        }

        /// <summary>
        /// 获取所有桌位信息
        /// </summary>
        /// <returns>显示中的桌位ID列表</returns>
        private List<string> GetAllSeats()
        {
            // Only tables whose type has TT_Status 1 are returned. A table whose type row is
            // missing also drops out through the inner join.
            using (DataSet dsFromSqlStr = SqliteDB.ExecuteDataset(@"SELECT S.Table_ID FROM Kit_Table S INNER JOIN Kit_TableType r ON S.TT_ID = R.TT_ID WHERE R.TT_Status=1", new SQLiteParameter[0]))
            {
               return  dsFromSqlStr.Tables[0].Rows.Cast<DataRow>().Select(row =>Convert.ToString( row["Table_ID"])).ToList();
            }
        }

     
        /// <summary>
        /// 删除不显示的订单
        /// </summary>
        private void DeleteNoShowOrders()
        {
            // Orders whose table type has TT_Status 0 are removed. Only Kit_Order rows are deleted
            // here, and their Kit_OrderDishes rows stay in place.
            string _SQLString = @"DELETE FROM Kit_Order WHERE Table_ID IN 
(SELECT S.Table_ID FROM Kit_Table S INNER JOIN Kit_TableType r ON S.TT_ID = R.TT_ID WHERE R.TT_Status=0)";
            SqliteDB.ExecuteNonQuery(_SQLString, new SQLiteParameter[0]);
        }

        /// <summary>
        /// 删除不显示的菜
        /// </summary>
        private void DeleteNoShowGoods()
        {
            // A dish row is removed only when its category appears in Kit_RefinedDishes with
            // RD_IsRefinedDishes 0. Categories with no row there are kept.
            string _SQLString = @"DELETE FROM Kit_OrderDishes WHERE DT_ID IN(SELECT DT_ID FROM Kit_RefinedDishes WHERE RD_IsRefinedDishes=0);";
            SqliteDB.ExecuteNonQuery(_SQLString, new SQLiteParameter[0]);
        }

        /// <summary>
        /// 插入订单表数据
        /// </summary>
        /// <param name="orderList">订单列表</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int SetOrder(List<MOrder> orderList)
        {
          // The visible seat list is read once before the loop, from the table data inserted
          // earlier.
          List<string> seats= GetAllSeats();
            string _SQLString = "";
            SQLiteParameter[] _Parameter;
            foreach (var order in orderList)
            {
                // Only seat orders are checked. One whose seat is not on a shown table is skipped
                // without error, while takeaway and snack orders go through whatever their seat
                // id.
                if (order.COrder_order_type == "c_seat_order") //检查桌位是否可用
                {
                    string seat = (from s in seats where s == order.CSeat_id select s).FirstOrDefault();
                    if (seat==null)
                    {
                        continue;
                    }
                }
                //检查是否已存在订单
                object obj= SqliteDB.ExecuteScalar(@"select Order_ID  FROM Kit_Order where Order_ID=@OrderID", new SQLiteParameter[] { new SQLiteParameter("@OrderID", DbType.String) { Value = order.COrder_id } }); 
                // An order id that is already stored is skipped, not updated. Repeated syncs
                // therefore add no duplicates and leave the stored fields unchanged.
                if (obj != null&&obj.ToString()!="")
                {
                    continue;
                }
                _SQLString = @"INSERT INTO Kit_Order (Order_ID, Table_ID,Order_Code,Order_Name,Order_Type,Order_Date,Order_Remarks,Order_RoomDate) 
                        VALUES (@OrderID, @TableID,@OrderCode,@OrderName,@OrderType,@OrderDate,@OrderRemarks,@OrderRoomDate);";
                _Parameter = new SQLiteParameter[]{
                                   new SQLiteParameter("@OrderID",DbType.String),
                                   new SQLiteParameter("@TableID",DbType.String),
                                   new SQLiteParameter("@OrderCode",DbType.String),
                                   new SQLiteParameter("@OrderName",DbType.String),
                                   new SQLiteParameter("@OrderType",DbType.Int32),
                                   new SQLiteParameter("@OrderDate",DbType.DateTime),
                                   new SQLiteParameter("@OrderRemarks",DbType.String){Value=order.COrder_mark},
                                  new SQLiteParameter("@OrderRoomDate",DbType.DateTime){Value=order.deliver_time}
                };

              



                _Parameter[0].Value = order.COrder_id;
                _Parameter[1].Value = order.CSeat_id;
                _Parameter[2].Value = order.COrder_sn;
                // The display name depends on the order type. A takeaway with order code
                // "A1001234" becomes "外卖1234" from its last four characters. A snack from "mobile"
                // with serial 12 becomes "快餐M12", and other snacks become "快餐12". Every other type
                // gets "堂食".
                switch (order.COrder_order_type)
                {
                    case "c_takeaway":
                        _Parameter[3].Value = string.Format("外卖{0}", order.COrder_sn.Substring(order.COrder_sn.Length-4));
                        break;
                    case "c_snack":
                        if (order.COrder_order_from=="mobile") //微信点单
                        {
                            _Parameter[3].Value = string.Format("快餐{1}{0}", order.CSnack_serial, "M");
                        }
                        else
                        {
                            _Parameter[3].Value = string.Format("快餐{0}", order.CSnack_serial);
                        }
                        break;
                    default:
                        _Parameter[3].Value = "堂食";
                        break;
                }
                  
                // Order_Type is 2 for takeaway, 3 for snack and 1 for everything else.
                // SetOrderDishes treats only 1 as dine-in when it picks the order alarm time.
                _Parameter[4].Value = order.COrder_order_type == "c_takeaway" ? 2 : (order.COrder_order_type == "c_snack" ? 3 : 1);
                _Parameter[5].Value = order.COrder_created;


                // A failed insert returns 0 before DeleteNoShowOrders runs, so the hidden-table
                // cleanup happens only after a complete pass. A list whose orders are all skipped
                // still returns 1.
                int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
                if (count < 1)
                {
                    return 0;
                }
               
               
            }
            DeleteNoShowOrders(); //删除不显示的订单
            return 1;
        }

        /// <summary>
        /// 插入订单菜品
        /// </summary>
        /// <param name="_OrderDishesList">订单菜品列表</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int SetOrderDishes(List<MOrderDishes> _OrderDishesList)
        {
            string _SQLString = "";
            SQLiteParameter[] _Parameter;
            // Only dishes not yet passed ("0") are synced, so every row inserted below gets
            // OD_IsPassDish 0.
            List<MOrderDishes> list = _OrderDishesList.Where(s => s.COrderGood_is_chuancai == "0").ToList();
            foreach (var item in list)
            {
                //检查是否已存在菜品
                object obj = SqliteDB.ExecuteScalar(@"select OD_ID FROM Kit_OrderDishes where OD_ID=@ODID", new SQLiteParameter[] { new SQLiteParameter("@ODID", DbType.String) { Value = item.COrderGood_id } });
                // A row that already exists has only its done flag and service state refreshed.
                // Its name, amount, kitchen state and timeouts stay as first inserted. Both new
                // values are integers formatted into the statement text.
                if (obj != null && obj.ToString() != "")
                {
                    //已存在, 执行更新动作
                    string updateSql = string.Format(@"UPDATE Kit_OrderDishes SET OD_IsDone = {0},OD_DishesServiceState= {1} WHERE OD_ID=@ODID;", item.COrder_is_done ? 1 : 0,ConvertDishState(item.COrderGood_reminder_status));
                    SqliteDB.ExecuteNonQuery(updateSql, new SQLiteParameter[] { new SQLiteParameter("@ODID", DbType.String) { Value = item.COrderGood_id } });
                   continue;
                }
                _SQLString = @"INSERT INTO Kit_OrderDishes 
                        (OD_ID, Order_ID,OD_DishesID,OD_DishesSort,OD_DishesCode,OD_DishesName,
                        OD_OrderDate,OD_DishesRemarks,OD_DishesMeasure,OD_DishesServiceState,OD_DishesMeasurement,
                        DT_ID,OD_DishesState,OD_IsMeasure,OD_IsPackage,OD_Specs,OD_IsPassDish,OD_SpecsID,OD_PinYinCode,OD_IsDone,OD_DishesTimeout,OD_OrderTimeout)
                        VALUES (@ODID, @OrderID,@ODDishesID,@ODDishesSort,@ODDishesCode,@ODDishesName,
                        @ODOrderDate,@ODDishesRemarks,@ODDishesMeasure,@ODDishesServiceState,@ODDishesMeasurement,
                        @DTID,@ODDishesState,@ODIsMeasure,@ODIsPackage,@ODSpecs,@ODIsPassDish,@ODSpecsID,@ODPinYinCode,@OD_IsDone,@ODDishesTimeout,@ODOrderTimeout);";
                // 菜品超时=下单时间+超时时间(C2); 订单超时=下单时间+桌台订单超时报警时间(C5, 堂食)或外卖报警时间(C3, 其他单)
                DateTime _OrderDate = PublicHande.StampToDateTime(item.COrderGood_update_time);
                // Order_Type is read back from Kit_Order, so SetOrder must have stored the order
                // first. With no order row the value is null, Convert.ToString gives "", and the
                // takeout alarm time is used. Example: a dine-in dish placed at 12:00 with
                // TotalTime 15 and HallTimeAlarm 30 times out at 12:15, and its order at 12:30.
                object _OrderType = SqliteDB.ExecuteScalar("SELECT Order_Type FROM Kit_Order WHERE Order_ID=@OrderID", new SQLiteParameter[] { new SQLiteParameter("@OrderID", DbType.String) { Value = item.COrder_id } });
                _Parameter = new SQLiteParameter[]{
                                   new SQLiteParameter("@ODID",DbType.String){Value=item.COrderGood_id},//订单菜品ID 
                                   new SQLiteParameter("@OrderID",DbType.String){Value=item.COrder_id},//订单ID
                                   new SQLiteParameter("@ODDishesID",DbType.String){Value=item.CGood_id},//菜品ID
                                   new SQLiteParameter("@ODDishesSort",DbType.String){Value="0"},//菜品排序
                                   new SQLiteParameter("@ODDishesCode",DbType.String){Value=item.CGood_good_sn},//菜品代码
                                   new SQLiteParameter("@ODDishesName",DbType.String){Value=item.CGood_name},//菜品名称
                                   new SQLiteParameter("@ODOrderDate",DbType.DateTime){Value=_OrderDate},//下单时间
                                   new SQLiteParameter("@ODDishesRemarks",DbType.String){Value=item.COrderGood_remark},//菜品备注
                                   new SQLiteParameter("@ODDishesMeasure",DbType.Double),//菜品称重重量/数量
                                   new SQLiteParameter("@ODDishesServiceState",DbType.Int32){Value=ConvertDishState(item.COrderGood_reminder_status) },//服务提示状态
                                   new SQLiteParameter("@ODDishesMeasurement",DbType.String){Value=item.CGood_unit},//菜品单位
                                   new SQLiteParameter("@DTID",DbType.String){Value=item.CGood_category_id},//菜品类型ID
                                   new SQLiteParameter("@ODDishesState",DbType.String){Value=item.COrderGood_dish_kitchen_status},//菜品状态
                                   new SQLiteParameter("@ODIsMeasure",DbType.Int32),//是否称重
                                   new SQLiteParameter("@ODIsPackage",DbType.Int32){Value=item.CGood_has_component},//是否套餐菜品
                                   new SQLiteParameter("@ODSpecs",DbType.String),//菜品规格
                                   new SQLiteParameter("@ODIsPassDish",DbType.Int32){Value=int.Parse(item.COrderGood_is_chuancai)},//是否传菜0/1
                                   new SQLiteParameter("@ODSpecsID",DbType.Int32),//规格ID
                                   new SQLiteParameter("@ODPinYinCode",DbType.String){Value=item.CGood_pynumber}, //菜品编码
                                   new SQLiteParameter("@OD_IsDone",DbType.Boolean){Value=item.COrder_is_done},//是否已完成
                                   new SQLiteParameter("@ODDishesTimeout",DbType.DateTime){Value=_OrderDate.AddMinutes(GlobalConfig.TotalTime)},//菜品超时时间
                                   new SQLiteParameter("@ODOrderTimeout",DbType.DateTime){Value=_OrderDate.AddMinutes(Convert.ToString(_OrderType) == "1" ? GlobalConfig.HallTimeAlarm : GlobalConfig.TakeoutTimeAlarm)}//订单超时时间
    };
                // Parameter 8 holds the weight for weighed goods and the count for all others.
                // Parameter 13 records which one it is as 1 or 0.
                switch (item.CGood_goods_type)
                {
                    case "is_weight":
                        _Parameter[8].Value = item.COrderGood_weight; //称重
                        break;
                    default:
                        _Parameter[8].Value = item.COrderGood_goods_num; //数量
                        break;
                }
                switch (item.CGood_goods_type)
                {
                    case "is_weight":
                        _Parameter[13].Value = 1;
                        break;
                    default:
                        _Parameter[13].Value = 0;
                        break;
                }
                // A spec name such as "大份" is stored as "(大份)". With no spec name, the column gets
                // null.
                string _Specs = null;
                if (!string.IsNullOrEmpty(item.CGoodsKind_attr_name))
                {
                    _Specs = "(" + item.CGoodsKind_attr_name + ")";
                }

                _Parameter[15].Value = _Specs;


                // Package dishes store spec id "0" instead of their kinds id. Per-dish passing in
                // UpdateAllDishesState therefore groups them by dish id and remarks alone.
                if (item.CGood_has_component == "1")
                    _Parameter[17].Value = "0";
                else
                    _Parameter[17].Value = item.COrderGood_kinds_id;
                
                // The same stop-at-first-failure rule applies as in SetOrder. DeleteNoShowGoods
                // runs only when every insert succeeded.
                int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
                if (count < 1)
                {
                    return 0;
                }
              

            }
            DeleteNoShowGoods(); //删除不显示菜品
            return 1;
        }

        /// <summary>
        /// 标记已传菜品
        /// </summary>
        /// <param name="_OD_IDs">已传的订单菜品ID</param>
        /// <returns>更新的菜品数</returns>
        public int SetHasCheckedDishes(List<string> _OD_IDs)
        {
            int count = 0;
            // The result is the sum of the rows each id changed. An id that is already passed or
            // not present adds 0, so three ids with one already passed return 2. Unlike
            // UpdateDishesState, no serving time is written.
            foreach (string id in _OD_IDs)
            {
                count += SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET OD_IsPassDish=1,OD_DishesState=3 WHERE OD_ID=@ID AND OD_IsPassDish=0",
                    new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = id } });
            }
            return count;
        }

        /// <summary>
        /// 服务提示状态
        /// </summary>
        /// <param name="reminderStatus">提示状态</param>
        /// <returns>服务提示状态值</returns>
        private int ConvertDishState(string reminderStatus)
        {
            int ActService = 0;
            // The remote reminder status is mapped to the local OD_DishesServiceState number:
            // "qi_cai" gives 1, "hurry_dishes" 2, "jia_ji" 3 and "ji_qi" 0. "jiao_qi", any unknown
            // text and null all give 5, because a null string in a switch falls to default.
            switch (reminderStatus)
            {
                case "jiao_qi":
                    ActService = 5;
                    break;
                case "ji_qi":
                    ActService = 0;
                    break;
                case "jia_ji":
                    ActService = 3;
                    break;
                case "hurry_dishes":
                    ActService = 2;
                    break;
                case "qi_cai":
                    ActService = 1;
                    break;
                default:
                    ActService = 5;
                    break;
            }
            return ActService;
        }

        /// <summary>
        /// 添加一条消息
        /// </summary>
        /// <param name="_News">消息</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int AddMNews(MNews _News)
        {
            string _SQLString = @"INSERT INTO Sys_News (N_Type, N_Text, N_Key,N_Json,N_IsRead,N_Date)  
                        VALUES (@N_Type,@N_Text,@N_Key,@N_Json,@N_IsRead,@N_Date);";//sql语句
            SQLiteParameter[] _Parameter = new SQLiteParameter[]{ 
                                   new SQLiteParameter("@N_Type",DbType.Int32),
                                   new SQLiteParameter("@N_Text",DbType.String),
                                   new SQLiteParameter("@N_Key",DbType.String),
                                   new SQLiteParameter("@N_Json",DbType.String),
                                   new SQLiteParameter("@N_IsRead",DbType.Int32),
                                   new SQLiteParameter("@N_Date",DbType.DateTime)
                };
            _Parameter[0].Value = _News.N_Type;
            _Parameter[1].Value = _News.N_Text;
            _Parameter[2].Value = _News.N_Key;
            _Parameter[3].Value = _News.N_Json;
            _Parameter[4].Value = _News.N_IsRead;
            // The stored date is the local clock at insert time, not a value taken from the
            // message.
            _Parameter[5].Value = DateTime.Now;
            int count = SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
            // One or more inserted rows return 1, and none returns 0.
            if (count < 1)
            {
                return 0;
            }
            return 1;

        }
    }
}
