/*
 * Reads and changes rows of the local Kit_OrderDishes table for the serving screen through
 * SqliteDB. Each method runs its own parameterized statements and shares no state with the others.
 * Passing a dish sets OD_IsPassDish and stamps OD_ServingTime with the local clock, and in most
 * cases forces OD_DishesState to 3. A pass can cover one row, every unpassed row of the same dish,
 * spec and remarks, or every unpassed row of an order. The other methods read one row's display
 * values, build per-dish counts for notifications, set the service prompt state or delete a row.
 */
using Kitchen.Model.Dishes;
using System;
using Kitchen.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Linq;

namespace Kitchen.ServiceView.Dishes
{
    public class DatePutDishes
    {
        /// <summary>
        /// 修改菜品传菜状态
        /// </summary>
        /// <param name="_OD_ID">订单菜品ID</param>
        /// <param name="_OD_IsPassDish">传菜状态</param>
        /// <returns>已传菜时返回-2，否则返回受影响行数</returns>
        public int UpdateDishesState(string _OD_ID, int _OD_IsPassDish)
        {
            string _SQLString = "";
          // The current pass flag is read first, so a second pass of the same row can be reported
          // as -2 instead of overwriting its serving time.
          object res=  SqliteDB.ExecuteScalar("select od.OD_IsPassDish  from Kit_OrderDishes  as od where od.od_id=@ID", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
          // Passing a dish that is already passed returns -2 and writes nothing. Every other call
          // sets the flag, forces OD_DishesState to 3 and stamps the serving time.
          if (res.ToString() == "1" && _OD_IsPassDish == 1)
          {
              return -2;
          }
          else
          {
              SQLiteParameter[] _Parameter = new SQLiteParameter[2];
              _SQLString = @"UPDATE Kit_OrderDishes SET OD_IsPassDish=@ODIsPassDish,OD_DishesState=3,OD_ServingTime=datetime('now','localtime') WHERE OD_ID=@ID";
              _Parameter[0] = new SQLiteParameter("@ODIsPassDish", DbType.Int32);
              _Parameter[1] = new SQLiteParameter("@ID", DbType.String);
              _Parameter[0].Value = _OD_IsPassDish;
              _Parameter[1].Value = _OD_ID;
              return SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
          }
        }


        /// <summary>
        /// 根据菜品ID，修改所有未传菜品的传菜状态
        /// </summary>
        /// <param name="_DishesID">菜品ID</param>
        /// <param name="_OD_Specs">规格ID</param>
        /// <param name="_OD_DishesRemarks">菜品备注</param>
        /// <returns>受影响行数</returns>
        public int UpdateAllDishesState(string _DishesID, string _OD_Specs, string _OD_DishesRemarks)
        {
            string _SQLString = "";
            // Only unpassed rows that match on dish id, spec id and remarks change, so the same
            // dish with a different remark or spec keeps its state. The insert code stores package
            // dishes with spec id "0", so they all match each other on that column. The result is
            // the number of rows set.
            _SQLString = @"UPDATE Kit_OrderDishes SET OD_IsPassDish=1,OD_DishesState=3,OD_ServingTime=datetime('now','localtime') WHERE OD_DishesID=@DishesID AND OD_IsPassDish=0 and OD_SpecsID=@SpecsID and OD_DishesRemarks=@DishesRemarks";
            SQLiteParameter[] _Parameter = new SQLiteParameter[]{
                                   new SQLiteParameter("@DishesID",DbType.String){Value=_DishesID},
                                   new SQLiteParameter("@SpecsID",DbType.String){Value=_OD_Specs},
                                   new SQLiteParameter("@DishesRemarks",DbType.String){Value=_OD_DishesRemarks}
            };
            return SqliteDB.ExecuteNonQuery(_SQLString, _Parameter);
        }

        /// <summary>
        /// 根据订单ID  修改订单下所有未传菜品的传菜状态
        /// </summary>
        /// <param name="_OrderID">订单ID</param>
        /// <returns>受影响行数</returns>
        public int UpdateAllOrderState(string _OrderID)
        {
            string _SQLString = "";
            // Unlike the single and per-dish updates, this one leaves OD_DishesState as it was and
            // sets only the flag and serving time. Rows already passed keep their first serving
            // time.
            _SQLString = @"UPDATE Kit_OrderDishes SET OD_IsPassDish=1,OD_ServingTime=datetime('now','localtime') WHERE Order_ID=@OrderID AND OD_IsPassDish=0";
            return SqliteDB.ExecuteNonQuery(_SQLString, new SQLiteParameter[] { new SQLiteParameter("@OrderID", DbType.String) { Value = _OrderID } });
        }

        /// <summary>
        /// 修改在服务提示状态
        /// </summary>
        /// <param name="_OD_ID">订单菜品ID</param>
        /// <param name="_OD_DishesServiceState">服务提示状态</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int UpdateDishesServiceState(string _OD_ID, string _OD_DishesServiceState)
        {
            string _SQLString = @"UPDATE Kit_OrderDishes SET OD_DishesServiceState=@ServiceState WHERE OD_ID=@ID";
            SQLiteParameter[] _Parameter = new SQLiteParameter[]{
                                   new SQLiteParameter("@ServiceState",DbType.String){Value=_OD_DishesServiceState},
                                   new SQLiteParameter("@ID",DbType.String){Value=_OD_ID}
            };
           // Any row count of one or more becomes 1, so an OD_ID with no row gives 0.
           if (SqliteDB.ExecuteNonQuery(_SQLString, _Parameter)<1)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 获取消息提示数据
        /// </summary>
        /// <param name="_OD_IDList">订单菜品ID列表</param>
        /// <returns>消息提示菜品列表</returns>
        public List<MNewsDishes> GetDishesNews(List<string> _OD_IDList)
        {
            string _OD_ID = "";
            List<SQLiteParameter> _Parameter = new List<SQLiteParameter>();
            foreach (string item in _OD_IDList)
            {
                // Each id gets its own numbered parameter, so two ids build "@ODID0,@ODID1,"
                // before the tail is added.
                string _Name = "@ODID" + _Parameter.Count;
                _OD_ID += string.Format("{0},", _Name);
                _Parameter.Add(new SQLiteParameter(_Name, DbType.String) { Value = item });
            }
            // The closing '0' literal keeps the IN list from being empty. Two ids give
            // "@ODID0,@ODID1,'0'", and an empty list gives just "'0'", which is still valid SQL.
            _OD_ID += string.Format("'{0}'", "0");

            // For each requested row, the three subqueries count rows of the same dish id and
            // remarks across all orders. NotCooking counts those in state 1, AwaitedTimeCooking
            // counts the state-1 rows whose earlier deadline has passed, and IsCooking counts all
            // of them whatever their state. With a dish timeout of 12:15 and an order timeout of
            // 12:30, the CASE picks 12:15, so the row is counted from 12:15 on.
            string _SQLString = string.Format(
              @"SELECT oda.OD_ID,oda.OD_DishesName,oda.OD_DishesRemarks,oda.OD_DishesMeasure,oda.OD_DishesMeasurement,
                            (SELECT count(*) 
                            FROM Kit_OrderDishes as  od where od.OD_DishesID=oda.OD_DishesID 
                            AND od.OD_DishesState=1 
                            AND od.OD_DishesRemarks=oda.OD_DishesRemarks)AS NotCooking ,
                            (SELECT count(*)
                            FROM Kit_OrderDishes as  od where od.OD_DishesID=oda.OD_DishesID  
                            AND od.OD_DishesState=1 
                            AND od.OD_DishesRemarks=oda.OD_DishesRemarks
                            AND (CASE  WHEN od.OD_DishesTimeout<od.OD_OrderTimeout then od.OD_DishesTimeout else od.OD_OrderTimeout end )<=datetime('now','localtime'))  AS AwaitedTimeCooking,
                            (SELECT count(*) 
                            FROM Kit_OrderDishes as  od where od.OD_DishesID=oda.OD_DishesID  
                            AND od.OD_DishesRemarks=oda.OD_DishesRemarks) AS IsCooking
                            FROM Kit_OrderDishes as oda WHERE oda.OD_ID in ({0}) 
                            ", _OD_ID);
            List<MNewsDishes> _DishesList = new List<MNewsDishes>();
            DataSet dsFromSqlStr = SqliteDB.ExecuteDataset(_SQLString, _Parameter.ToArray());
            foreach (DataRow row in dsFromSqlStr.Tables[0].Rows)
            {
                // Every column is turned into text, so the counts arrive as strings such as "3".
                _DishesList.Add(new MNewsDishes
                {
                    OD_ID = row["OD_ID"].ToString(),
                    OD_DishesName = row["OD_DishesName"].ToString(),
                    OD_DishesRemarks = row["OD_DishesRemarks"].ToString(),
                    NotCooking = row["NotCooking"].ToString(),
                    AwaitedTimeCooking = row["AwaitedTimeCooking"].ToString(),
                    IsCooking = row["IsCooking"].ToString(),
                    OD_DishesMeasure = row["OD_DishesMeasure"].ToString(),
                    OD_DishesMeasurement = row["OD_DishesMeasurement"].ToString()
                });
            }
            return _DishesList;

        }

        /// <summary>
        /// 获取菜品名称、传菜状态、是否称重及重量/数量
        /// </summary>
        /// <param name="_OD_ID">订单菜品ID</param>
        /// <returns>菜品不存在时返回null</returns>
        public List<string> GetDishesState(string _OD_ID)
        {
            List<string> list = new List<string>();
           // These are four separate lookups on the same row. Only the pass flag is checked for
           // null, and a null flag is taken as the sign that OD_ID has no row.
           object state= SqliteDB.ExecuteScalar("select   OD_IsPassDish from Kit_OrderDishes where OD_ID=@ID", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
           object DishesName = SqliteDB.ExecuteScalar("select   OD_DishesName from Kit_OrderDishes where OD_ID=@ID", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
           object IsMeasure = SqliteDB.ExecuteScalar("select   OD_IsMeasure from Kit_OrderDishes where OD_ID=@ID", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
           object DishesMeasure = SqliteDB.ExecuteScalar("select   OD_DishesMeasure from Kit_OrderDishes where OD_ID=@ID", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
           if(state==null)
               return null;
           // The list order is name, pass flag, weighed flag (1 or 0), then weight or count, which
           // is not the order of the queries above.
           list.Add(DishesName.ToString());
           list.Add(state.ToString());
           list.Add(IsMeasure.ToString());
           list.Add(DishesMeasure.ToString());
           return list;
        }


        /// <summary>
        /// 删除菜品数据
        /// </summary>
        /// <param name="_OD_ID">订单菜品ID</param>
        /// <returns>受影响行数</returns>
        public int DeleteDishes(string _OD_ID)
        {

            return SqliteDB.ExecuteNonQuery(@"DELETE FROM Kit_OrderDishes  WHERE OD_ID=@ID ;", new SQLiteParameter[] { new SQLiteParameter("@ID", DbType.String) { Value = _OD_ID } });
        }
    }
}
