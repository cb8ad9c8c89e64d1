/*
 * Records which staff member did what to each dish of an order, as rows in
 * c_order_waiter_relation, and reads those rows back. Add is the single insert path:
 * CreateWaiterRelation builds a model for added, given, refunded or cancelled dishes,
 * ChangeDeskRelations builds a pair for a seat transfer, and both hand it to Add. The lookups map
 * order and goods ids to c_order_goods primary keys, so each logged row can point at its exact
 * order line. CreateWaiterRelation reads and writes the shared SystemValue.CurOrderWaiterRelation
 * and SystemValue.WorkerNum. InitRelationTable backfills rows for today's orders once, guarded by
 * a saved config flag.
 */
using System;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Text;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.Tool.Common;
using System.Data;
using LorveZo.Tool.Config;
using Newtonsoft.Json;
using LorveZo.SqlServiceHelper.Model;
using DtoMapDtoModel;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool;
using System.Linq;
using System.Transactions;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// Stateless static service; all data lives in the database or in SystemValue.
    /// </summary>
    public class RelateWaiterService
    {

        /// <summary>
        /// Inserts one row per entry in model.DishOperTypes and returns the sum of the counts that
        /// ExecuteNonQuery reports for each insert.
        /// </summary>
        public static int Add(OrderWaiterRelation model)
        {
            int count = 0;
            // A null model or an empty DishOperTypes list inserts nothing and returns 0.
            if (model != null && model.DishOperTypes.Count>0)
            {
                foreach (var item in model.DishOperTypes)
                {
                    // A new statement and parameter set is built for each dish, and the inserts
                    // run one call at a time.
                    StringBuilder strSql=new StringBuilder();
                    strSql.Append("insert into c_order_waiter_relation(");
                    strSql.Append("orderId,cOrderGoodsId,goodsId,goodsName,operNum,goodsPrice,totalPrice,operType,worker_num,operTime,mark,seatName,unit,stuffName)");
                    strSql.Append(" values (");
                    strSql.Append("@OrderId,@COrderGoodsId,@GoodsId,@GoodsName,@OperNum,@GoodsPrice,@TotalPrice,@OperType,@WorkerNum,@OperTime,@Mark,@SeatName,@Unit,@StuffName);");
                    MySqlParameter[] parameters ={
					        new MySqlParameter("@OrderId", MySqlDbType.Int32),
                            new MySqlParameter("@COrderGoodsId", MySqlDbType.Int32),
					        new MySqlParameter("@GoodsId", MySqlDbType.Int32),
					        new MySqlParameter("@GoodsName", MySqlDbType.String,50),
					        new MySqlParameter("@OperNum", MySqlDbType.Decimal,10),
					        new MySqlParameter("@GoodsPrice", MySqlDbType.Decimal,10),
                             new MySqlParameter("@TotalPrice", MySqlDbType.Decimal,10),
					        new MySqlParameter("@OperType", MySqlDbType.Int32,4),
                            new MySqlParameter("@WorkerNum", MySqlDbType.String,50),
					        new MySqlParameter("@OperTime", MySqlDbType.DateTime,11),
					        new MySqlParameter("@Mark", MySqlDbType.String,200),
                            new MySqlParameter("@SeatName", MySqlDbType.String,50),
                            new MySqlParameter("@Unit", MySqlDbType.String,20),
                            new MySqlParameter("@StuffName", MySqlDbType.String,50)};
                    // OrderId, WorkerNum, OperTime, Mark and SeatName come from the header model
                    // and repeat on every row; the remaining values come from the dish entry.
                    parameters[0].Value = model.OrderId;
                    parameters[1].Value = item.COrderGoodsId;
                    parameters[2].Value = item.GoodsId;
                    parameters[3].Value = item.GoodsName;
                    parameters[4].Value = item.OperNum;
                    parameters[5].Value = item.GoodsPrice;
                    parameters[6].Value = item.TotalPrice;
                    parameters[7].Value = item.OperType;
                    // Null text values are stored as empty strings; OperTime and the numeric
                    // fields are passed through unchanged.
                    parameters[8].Value = model.WorkerNum == null ? "" : model.WorkerNum;
                    parameters[9].Value = model.OperTime;
                    parameters[10].Value = model.Mark == null ? "" : model.Mark;
                    parameters[11].Value = model.SeatName == null ? "" : model.SeatName;
                    parameters[12].Value = item.Unit == null ? "" : item.Unit;
                    parameters[13].Value = item.StuffName == null ? "" : item.StuffName;

                    // For example, three dish entries that each report 1 give a returned count of
                    // 3.
                    count += MySqlHelper.ExecuteNonQuery(strSql.ToString(), parameters);
                }
            }

            return count;
        }

        /// <summary>
        /// 设置修改称的称重值
        /// </summary>
        /// <param name="cOrderGoodsId"></param>
        /// <param name="goodsId"></param>
        /// <param name="orderId"></param>
        /// <param name="weightVal"></param>
        public static void SetWeightValue(int cOrderGoodsId, string goodsId, string orderId, DateTime operTime, string weightVal)
        {
            // Writes a new weight into operNum and refreshes operTime on the rows of one order
            // line. The match is on cOrderGoodsId and goodsId.
            string sql = "update c_order_waiter_relation set operNum=@OperNum, operTime=@OperTime where cOrderGoodsId=@COrderGoodsId and goodsId=@GoodsId ";
            // Without an orderId, the filter is only cOrderGoodsId and goodsId, so matching rows
            // of any order are updated.
            if (!string.IsNullOrEmpty(orderId))
            {
                sql += " and orderId=@OrderId ";
            }

            // Values are bound by parameter name, so the order of this array does not have to
            // follow the SQL text; @OrderId is supplied even when the SQL does not use it.
            var parms = new MySqlParameter[] 
            { 
                new MySqlParameter("@OperNum", MySqlDbType.String, 50) {Value=weightVal},
                new MySqlParameter("@OperTime", MySqlDbType.String, 50) {Value=operTime},
                new MySqlParameter("@OrderId", MySqlDbType.String, 50) {Value=orderId},
                new MySqlParameter("@COrderGoodsId", MySqlDbType.Int32, 4) {Value=cOrderGoodsId},
                new MySqlParameter("@GoodsId", MySqlDbType.String, 50) {Value=goodsId}
            };
            MySqlHelper.ExecuteNonQuery(sql, parms);
        }

        /// <summary>
        /// 重新订单菜品对应的店指导单记录的单价和总价
        /// </summary>
        /// <param name="cOrderGoodsId"></param>
        /// <param name="goodsId"></param>
        /// <param name="orderId"></param>
        /// <param name="dishPrice"></param>
        /// <param name="totalPrice"></param>
        /// <param name="mark"></param>
        public static void AlterDishPrice(string cOrderGoodsId, string goodsId, string orderId, string dishPrice, string totalPrice, string mark)
        {
            // Overwrites unit price, total and mark on the rows of one order line. All three keys
            // must match, so a wrong orderId updates nothing.
            string sql = "update c_order_waiter_relation set goodsPrice=@GoodsPrice, totalPrice=@TotalPrice,mark=@Mark where orderId=@OrderId and cOrderGoodsId=@COrderGoodsId and goodsId=@GoodsId";
            var parms = new MySqlParameter[] 
            { 
                new MySqlParameter("@GoodsPrice", MySqlDbType.String, 50) {Value=dishPrice},
                new MySqlParameter("@TotalPrice", MySqlDbType.String, 50) {Value=totalPrice},
                new MySqlParameter("@OrderId", MySqlDbType.String, 50) {Value=orderId},
                new MySqlParameter("@COrderGoodsId", MySqlDbType.String, 50) {Value=cOrderGoodsId},
                new MySqlParameter("@GoodsId", MySqlDbType.String, 50) {Value=goodsId},
                new MySqlParameter("@Mark", MySqlDbType.String, 50) {Value="临时改价 - "+mark}
            };
            MySqlHelper.ExecuteNonQuery(sql, parms);
        }
        
        /// <summary>
        /// 转台的时候记账
        /// </summary>
        /// <param name="fromSeatModel"></param>
        /// <param name="toSeatModel"></param>
        /// <param name="cOrderGoodsId"></param>
        /// <param name="workerNum"></param>
        public static void ChangeDeskRelations(SeatModel fromSeatModel, SeatModel toSeatModel, string cOrderGoodsId, string workerNum)
        {
            // The cOrderGoodsId argument is a JSON array of SwitchDeskModel entries, one per dish
            // moved, not a single id.
            SwitchDeskModel[] jsonModels = JsonConvert.DeserializeObject<SwitchDeskModel[]>(cOrderGoodsId);

            // A null or empty array logs nothing.
            if (jsonModels != null && jsonModels.Length != 0)
            {
                // Only the first entry's SwitchReason is used, and it is appended to both marks.
                var reason = string.IsNullOrEmpty(jsonModels[0].SwitchReason) ? "" : " -- " + jsonModels[0].SwitchReason;
                // Two header models are built, one for the source seat and one for the target.
                // Each uses its own seat's OrderId and No, so the move-out and move-in rows land
                // under different orders.
                OrderWaiterRelation fromRelationModel = new OrderWaiterRelation() { Mark = "转出到: "+toSeatModel.No+reason, OperTime = DateTime.Now, OrderId = fromSeatModel.OrderId, SeatName = fromSeatModel.No, WorkerNum = workerNum };
                OrderWaiterRelation toRelationModel = new OrderWaiterRelation() { Mark = "从 "+fromSeatModel.No+" 转入"+reason, OperTime = DateTime.Now, OrderId = toSeatModel.OrderId, SeatName = toSeatModel.No, WorkerNum = workerNum };
                // The staff name is looked up once and reused for every row written by this call.
                var stuff = EmployeeService.GetStuffName(workerNum);

                for (int i = 0; i < jsonModels.Length; i++)
                {
                    // Unit, name and price come from the newest logged row for this order line on
                    // the source order. If that line has no earlier row, the dish is skipped on
                    // both sides.
                    var lastRelationDish = GetOrderGoodLastRelation(fromSeatModel.OrderId, jsonModels[i].Id.ToString());
                    if (lastRelationDish != null)
                    {
                        DishOperRelation dor1 = new DishOperRelation();
                        // The goods id comes from the JSON entry, while name, price and unit come
                        // from the earlier row.
                        dor1.GoodsId = jsonModels[i].GoodId.ToString();//所转菜品的Id
                        dor1.COrderGoodsId = lastRelationDish.COrderGoodsId;//OrderGoodsId
                        dor1.GoodsName = lastRelationDish.GoodsName;
                        dor1.GoodsPrice = lastRelationDish.GoodsPrice;
                        // The quantity is the number moved, not the line's original quantity.
                        dor1.OperNum = jsonModels[i].SwitchNumber.ToString();//所转菜品的数量
                        dor1.OperType = (int)OrderWaiterOperationTypes.SwitchDeskOut;
                        dor1.StuffName = stuff;
                        // The total is the moved count multiplied by the last logged unit price,
                        // e.g. SwitchNumber 2 and GoodsPrice "18.00" give a product of 36.
                        dor1.TotalPrice = StringHelper.GetProduct(dor1.OperNum, dor1.GoodsPrice);
                        dor1.Unit = lastRelationDish.Unit;
                        fromRelationModel.DishOperTypes.Add(dor1);

                        DishOperRelation dor2 = new DishOperRelation();
                        dor2.GoodsId = jsonModels[i].GoodId.ToString();
                        dor2.COrderGoodsId = lastRelationDish.COrderGoodsId;
                        dor2.GoodsName = lastRelationDish.GoodsName;
                        dor2.GoodsPrice = lastRelationDish.GoodsPrice;
                        dor2.OperNum = jsonModels[i].SwitchNumber.ToString();
                        dor2.OperType = (int)OrderWaiterOperationTypes.SwitchDeskIn;
                        dor2.StuffName = stuff;
                        // The move-in row reuses the move-out total, so both sides record the same
                        // amount.
                        dor2.TotalPrice = dor1.TotalPrice;
                        dor2.Unit = lastRelationDish.Unit;
                        toRelationModel.DishOperTypes.Add(dor2);
                    }
                }


                // Each side is written only if it has at least one dish. Because the same dishes
                // are added to both lists, in practice both are written or neither is.
                if (fromRelationModel.DishOperTypes.Count > 0)
                {
                    RelateWaiterService.Add(fromRelationModel);
                }
                if (toRelationModel.DishOperTypes.Count > 0)
                {
                    RelateWaiterService.Add(toRelationModel);
                }
            }
        }

        /// <summary>
        /// 转台的时候，需要重新更新订单工号记录表中订单的台名
        /// </summary>
        /// <param name="orderId"></param>
        public static void RefreshRelationSeatName(string orderId)
        {
            // An empty order id returns without touching the database.
            if (string.IsNullOrEmpty(orderId))
            {
                return;
            }
            // The current seat name for the order is fetched. If none is found, the existing
            // seatName values are left as they are.
            var deskName = SeatService.GetSeatNameByOrderId(orderId);
            if (!string.IsNullOrEmpty(deskName))
            {
                // Every logged row of the order is updated, including rows written before the
                // transfer.
                string sql = "update c_order_waiter_relation set seatName=@SeatName where orderId=@OrderId ";
                var parms = new MySqlParameter[]
                {
                    new MySqlParameter("@SeatName", MySqlDbType.String, 50) {Value=deskName},
                    new MySqlParameter("@OrderId", MySqlDbType.String, 50) {Value=orderId}
                };
                MySqlHelper.ExecuteNonQuery(sql, parms);
            }
        }

        /// <summary>
        /// 返回指定订单的菜品的最近工号记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="goodId"></param>
        /// <returns></returns>
        public static DishOperRelation GetOrderGoodLastRelation(string orderId, string goodId)
        {
            // Despite the parameter name, goodId is compared with cOrderGoodsId, an order-line
            // key. Ordering by id descending with limit 1 returns the most recently inserted row.
            string sql = "select * from c_order_waiter_relation where orderId=@OrderId and cOrderGoodsId=@GoodId order by id desc limit 1";
            var parms = new MySqlParameter[]{
                new MySqlParameter("@OrderId", MySqlDbType.String,50){Value=orderId},
                new MySqlParameter("@GoodId",MySqlDbType.String,50){Value=goodId}
            };
            var ds = MySqlHelper.ExecuteDataSet(sql, parms);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count>0)
            {
                // The loop returns on its first row, so at most one object is built.
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    DishOperRelation dor = new DishOperRelation();
                    int id=0;
                    dor.COrderGoodsId = 0;
                    // A cOrderGoodsId that does not parse as an integer is left as 0.
                    if (int.TryParse(dr["cOrderGoodsId"].ToString(),out id))
                    {
                        dor.COrderGoodsId = id;
                    }
                    dor.GoodsName = dr["goodsName"].ToString();
                    dor.GoodsPrice = dr["goodsPrice"].ToString();
                    dor.GoodsId = dr["goodsId"].ToString();
                    dor.OperNum = dr["operNum"].ToString();
                    // operType must hold an integer, because int.Parse throws on an empty or
                    // non-numeric value.
                    dor.OperType = int.Parse(dr["operType"].ToString());
                    dor.StuffName = dr["stuffName"].ToString();
                    // TotalPrice is recomputed from operNum and goodsPrice rather than read from
                    // the stored totalPrice column.
                    dor.TotalPrice = StringHelper.GetProduct(dor.OperNum,dor.GoodsPrice);
                    dor.Unit = dr["unit"].ToString();
                    // When no staff name was stored, it is resolved from the row's worker_num.
                    if (string.IsNullOrEmpty(dor.StuffName))
                    {
                        string workerNum = dr["worker_num"].ToString();
                        dor.StuffName = EmployeeService.GetStuffName(workerNum);
                    }
                    return dor;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定订单工牌记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<DishOperRelation> GetDishOperRelations(string orderId)
        {
            // Loads every logged row of one order, with no ordering. COrderGoodsId is not filled
            // in on these objects.
            string sql = "select * from c_order_waiter_relation where orderId=@OrderId";
            var parms = new MySqlParameter[]{new MySqlParameter("@OrderId", MySqlDbType.String,50){Value=orderId}};
            
            var ds= MySqlHelper.ExecuteDataSet(sql, parms);
            // An empty result falls through to the combined-order lookup instead of returning an
            // empty list.
            if (ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
            {
                List<DishOperRelation> list = new List<DishOperRelation>();
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    DishOperRelation dor = new DishOperRelation();
                    dor.GoodsName = dr["goodsName"].ToString();
                    dor.GoodsPrice = dr["goodsPrice"].ToString();
                    dor.GoodsId = dr["goodsId"].ToString();
                    dor.OperNum = dr["operNum"].ToString();
                    dor.OperType = int.Parse(dr["operType"].ToString());
                    dor.StuffName = dr["stuffName"].ToString();
                    dor.TotalPrice = StringHelper.GetProduct(dor.OperNum,dor.GoodsPrice);
                    dor.Unit = dr["unit"].ToString();
                    if (string.IsNullOrEmpty(dor.StuffName))
                    {
                        string workerNum = dr["worker_num"].ToString();
                        dor.StuffName = EmployeeService.GetStuffName(workerNum);
                    }
                    list.Add(dor);
                }
                return list;
            }
            else
            {
                // This path returns a list that may be empty but is not null.
                return getCombineDishOperRelations(orderId);
            }
        }

        /// <summary>
        /// 获取合单的工卡日志记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        private static List<DishOperRelation> getCombineDishOperRelations(string orderId)
        {
            // Matches only when @OrderId is a main order (main_order = -1). Its vcode is then
            // compared with the main_order of other orders, and the rows of those linked orders
            // are returned. For any other order the inner select is empty, so nothing matches.
            string sql = "select * from c_order_waiter_relation where orderId in (select id from c_order where main_order = (select vcode from c_order where id=@OrderId and main_order=-1))";
            var parms = new MySqlParameter[] { new MySqlParameter("@OrderId", MySqlDbType.String, 50) { Value = orderId } };

            var ds = MySqlHelper.ExecuteDataSet(sql, parms);
            // The list is created before the query, so an empty result gives an empty list rather
            // than null.
            List<DishOperRelation> list = new List<DishOperRelation>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DishOperRelation dor = new DishOperRelation();
                    dor.GoodsName = dr["goodsName"].ToString();
                    dor.GoodsPrice = dr["goodsPrice"].ToString();
                    dor.GoodsId = dr["goodsId"].ToString();
                    dor.OperNum = dr["operNum"].ToString();
                    dor.OperType = int.Parse(dr["operType"].ToString());
                    dor.StuffName = dr["stuffName"].ToString();
                    dor.TotalPrice = StringHelper.GetProduct(dor.OperNum, dor.GoodsPrice);
                    dor.Unit = dr["unit"].ToString();
                    if (string.IsNullOrEmpty(dor.StuffName))
                    {
                        string workerNum = dr["worker_num"].ToString();
                        dor.StuffName = EmployeeService.GetStuffName(workerNum);
                    }
                    list.Add(dor);
                }
            }
            return list;
        }

        /// <summary>
        /// 初始化工号记录表
        /// </summary>
        public static void InitRelationTable()
        {
            // The config flag makes the backfill run once. The flag is set only after a successful
            // insert.
            if (!LorveZo.Tool.Config.ConfigManager.Instance.Config.IsRelationTableInitialized)
            {
                try
                {
                    // Copies every c_order_goods line of orders created on the current database
                    // date, with operType 1. totalPrice is the whole order's total_price, not the
                    // line total. Because the seat join matches any seat linked to the order
                    // through seat_order, an order with two seats yields two rows per line.
                    string strSql = "" +
                    @"
                        insert into c_order_waiter_relation(
            	        cOrderGoodsId,
            	        orderId,
            	        goodsId,
            	        goodsName,
            	        goodsPrice,
            	        totalPrice,
            	        operNum,
            	        unit,
            	        operType,
            	        worker_num,
            	        operTime,
            	        seatName,
            	        stuffName)
                    select cog.id as cOrderGoodsId,
            			cog.order_id as orderId,
            			cog.goods_id as goodsId,
            			cg.name as goodsName, 
            			cog.price as goodsPrice,
            			co.total_price as totalPrice,
            			cog.goods_num	as operNum,
            			cg.unit as unit,
            			1,
            			emp.worker_num as worker_num, 
            			co.created as operTime,
            			cs.no,
            			emp.name as stuffName 
            			from c_order_goods cog 
                            left join c_goods cg on cog.goods_id=cg.id
                            left join employee emp on emp.id =cog.operate_staff_id
                            left join c_order co on co.id=cog.order_id
                            left join c_seat cs on cs.id in (select seat_id from seat_order where order_id=cog.order_id)
                            where cog.order_id in (select id from c_order where date(created)=CURDATE());";

                    // The flag is set and saved only after the insert returns. On an exception it
                    // is logged and the flag stays false, so a later call tries again.
                    MySqlHelper.ExecuteNonQuery(strSql);
                    LorveZo.Tool.Config.ConfigManager.Instance.Config.IsRelationTableInitialized = true;
                    LorveZo.Tool.Config.ConfigManager.Instance.SaveConfig();
                }
                catch (Exception ex)
                {
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                    LorveZo.Tool.Config.ConfigManager.Instance.Config.IsRelationTableInitialized = false;
                }
            }
        }

        /// <summary>
        /// 获取订单刚添加的菜品
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="goodsCount"></param>
        /// <returns></returns>
        public static List<string> GetNewCOrderGoodsIds(string orderId, int goodsCount)
        {
            // Takes the goodsCount highest ids of the order's lines, which the query returns
            // newest first.
            string strSql = string.Format("SELECT id FROM c_order_goods WHERE order_id=@OrderId order by id desc limit @GoodsCount;");
            MySqlParameter[] param = new MySqlParameter[] 
                { 
                    new MySqlParameter("@OrderId",MySqlDbType.String,50),
                    new MySqlParameter("@GoodsCount", MySqlDbType.Int32, 11)
                };
            param[0].Value = orderId;
            param[1].Value = goodsCount;
            var ds=MySqlHelper.ExecuteDataSet(strSql, param);
            List<string> curentCOrderGoodsIds = new List<string>();
            if (ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
            {
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    curentCOrderGoodsIds.Add(dr["id"].ToString());
                }
            }
            curentCOrderGoodsIds.Reverse();
            return curentCOrderGoodsIds;
        }

        /// <summary>
        /// 根据订单ID和菜品ID获取c_order_goods里面的主键，int GetCOrderGoodsId
        /// </summary>
        /// <returns></returns>
        public static int GetCOrderGoodsId(string orderId,string goodsId,int offset=0,bool isGive=false,bool isDelete=false)
        {
            // Picks the order line for a goods id by position. offset is a zero-based index over
            // the matching lines, ordered by id ascending.
            string strSql = "SELECT id FROM c_order_goods WHERE order_id=@OrderId and goods_id=@GoodsId ";
            // isGive takes precedence: if both flags are true, only is_give=1 is applied.
            if (isGive)
            {
                strSql += " and is_give=1 ";
            }
            else
                if(isDelete)
                {
                    strSql += " and is_delete=1 ";
                }
            strSql += " order by id asc limit @StartOffset,1;";
            
            MySqlParameter[] param = new MySqlParameter[] 
                { 
                    new MySqlParameter("@OrderId",MySqlDbType.String,50),
                    new MySqlParameter("@GoodsId", MySqlDbType.String,50),
                    new MySqlParameter("@StartOffset",MySqlDbType.Int32)
                };
            param[0].Value = orderId;
            param[1].Value = goodsId;
            param[2].Value = offset;
            object result = MySqlHelper.ExecuteScalar(strSql, param);
            if (result != null)
            {
                return int.Parse(result.ToString());
            }
            return 0;
        }

        /// <summary>
        /// 根据订单菜品ID获取订单ID，string GetOrderIdByCGoodId
        /// </summary>
        /// <returns></returns>
        public static string GetOrderIdByCGoodId(int cordergoodId)
        {
           // Any exception, like a missing row, returns an empty string.
           try
            {
                string strSql = "SELECT order_id FROM c_order_goods WHERE id=@OrderGoodId ";
                MySqlParameter[] param = new MySqlParameter[] 
                { 
                    new MySqlParameter("@OrderGoodId",MySqlDbType.String,50)
                };
                param[0].Value = cordergoodId;
            
                object result = MySqlHelper.ExecuteScalar(strSql, param);
                if (result != null)
                {
                    return result.ToString();
                }
                return "";
            }
            catch(Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据工牌号获取ID，int GetStuffId
        /// </summary>
        /// <returns></returns>
        public static int GetStuffId(string worker_num)
        {
            // Returns -1 when no employee has this worker number or when the query or parse
            // throws.
            try
            {
                string strSql = "SELECT id FROM employee WHERE worker_num=@WorkerNum ";
                MySqlParameter[] param = new MySqlParameter[] 
                { 
                    new MySqlParameter("@WorkerNum",MySqlDbType.String,50)
                };
                param[0].Value = worker_num;
            
                object result = MySqlHelper.ExecuteScalar(strSql, param);
                if (result != null)
                {
                    return int.Parse(result.ToString());
                }
                return -1;
            }
            catch(Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据菜品列表生成当前订单的工号操作记录
        /// </summary>
        /// <param name="models"></param>
        /// <param name="_orderId"></param>
        public static void CreateWaiterRelation(List<HistoryGoodDTOViewModel> models,string _orderId,string Remark="",string _deskName="",bool isAdd=false, int _modifyHistoryFrom = 0)
        {
            // Builds rows on the shared SystemValue.CurOrderWaiterRelation object, so values left
            // from an earlier call (for example OrderId) can carry over.
            if (SystemValue.CurOrderWaiterRelation == null)
            {
                SystemValue.CurOrderWaiterRelation = new OrderWaiterRelation();
            }
            OrderWaiterRelation owr = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
            // A non-empty worker number must exist, otherwise a message is shown and nothing is
            // logged. An empty worker number is not checked and is logged as "".
            owr.WorkerNum = string.IsNullOrEmpty(SystemValue.WorkerNum) ? "" : SystemValue.WorkerNum;
            if (!string.IsNullOrEmpty(owr.WorkerNum))
            {
                if (!EmployeeService.IsWorkerNumExist(owr.WorkerNum))
                {
                    HttpBaseHelper.Instance.ShowMessage("工号不存在", "提示");
                    return;
                }
}
            // The header OperType is not written by Add; each row's value comes from the dish
            // entries.
            owr.OperType = 5;
            owr.Mark = Remark;
            // An empty _orderId keeps the order id already held by the shared object.
            owr.OrderId =  (string.IsNullOrEmpty(_orderId) ? owr.OrderId : _orderId);
            owr.SeatName = _deskName;
            owr.OperTime = DateTime.Now;
            // If no order id can be resolved, nothing is written and the shared object is left as
            // modified above.
            if (!string.IsNullOrEmpty(owr.OrderId))
            {
                var stuff = EmployeeService.GetStuffName(owr.WorkerNum);
                // Entries from the previous use of the shared object are cleared, so only this
                // call's dishes are inserted.
                owr.DishOperTypes.Clear();
                foreach (var item in models)
                {
                    DishOperRelation dor = new DishOperRelation();
                    int offset = 0;
                    // When the same GoodId appears more than once, the entry's position among
                    // those duplicates becomes the offset. For example, two entries for goods 7
                    // map to the first and second c_order_goods lines of goods 7 by ascending id.
                    if (models.Count(it => it.GoodId.Equals(item.GoodId)) > 1)
                    {
                        var mlist = models.FindAll(it => it.GoodId.Equals(item.GoodId));
                        offset = mlist.IndexOf(item);
                        offset = offset >= 0 ? offset : 0;
} 
                    // The resolved owr.OrderId is used here, so the lookup matches the order the
                    // rows are logged under even when _orderId is empty.
                    dor.COrderGoodsId = GetCOrderGoodsId(owr.OrderId, item.GoodId, offset, _modifyHistoryFrom == 1, _modifyHistoryFrom == 2);
                    dor.GoodsId = item.GoodId;
                    dor.GoodsName = item.Name;
                    // isAdd logs AddDishes. Otherwise _modifyHistoryFrom 1 logs GiveDishes, 4 logs
                    // CancelGive, and any other value logs RefundDishes. Values 1 and 2 also
                    // restrict the line lookup to given or deleted lines.
                    if (isAdd)
                    {
                        dor.OperType = (int)OrderWaiterOperationTypes.AddDishes;
}
                    else
                    {
                        dor.OperType = _modifyHistoryFrom == 1 ? (int)GiveRefundTypes.GiveDishes : (int)GiveRefundTypes.RefundDishes; //6为赠， 7为退菜
                        if (_modifyHistoryFrom == 4)
                        {
                            dor.OperType = (int)GiveRefundTypes.CancelGive;
}
}
                    dor.OperNum = item.Number;
                    dor.Unit = item.Unit;
                    // The total is derived from the entry's Number and Price.
                    dor.TotalPrice = StringHelper.GetProduct(item.Number, item.Price);
                    dor.GoodsPrice = item.Price;
                    dor.StuffName = stuff;
                    // The header Mark is overwritten on each pass. Add runs after the loop, so
                    // every row gets the last entry's mark, and Remark survives only when models
                    // is empty.
                    owr.Mark = string.IsNullOrEmpty(item.Mark) ? item.OperateRemark : item.Mark;
                    owr.DishOperTypes.Add(dor);
}
                RelateWaiterService.Add(owr);
                // The worker number and the model are stored back into SystemValue for the next
                // call.
                SystemValue.WorkerNum = owr.WorkerNum;
                SystemValue.CurOrderWaiterRelation = owr;
                // After logging, the shared header's OperType is set to 3.
                if (SystemValue.CurOrderWaiterRelation != null)
                {
                    (SystemValue.CurOrderWaiterRelation as OrderWaiterRelation).OperType = 3;
}
}
}
    }
}
