/*
 * Reads and writes reservation data in MySQL through the shared MySqlHelper. It lists the
 * reservations of a seat, loads one reservation, checks and reads its reserved dishes, and stores
 * those dishes with their chosen components. Most reads catch errors and return an empty list,
 * null or false, while the two insert methods log and rethrow. InsertReserveProduct stores plain
 * dish rows with has_component 0. InsertReserveComponentLog stores dish rows with has_component 1
 * and, keyed by each new row id, their selected components in c_reserve_product_component_log,
 * which the GetReserveComponent overloads later read back next to the fixed or default components.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using System.Data;
using DtoMapDtoModel;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 预约服务类
    /// </summary>
    public class ReservationService
    {
        /// <summary>
        /// 查询预约记录
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public static List<ReserveRecordModel> GetReserveList(string seatId)
        {
            // Any failure, including a query or mapping error, ends in the catch and yields an
            // empty list, so callers cannot tell an error from a seat with no reservations.
            try
            {
                // Joins each reservation to its seat links and keeps rows whose active column
                // equals 3 and that are linked to the given seat, returning at most 1000 of them,
                // earliest ontime first.
                string sql = @"
SELECT
	cr.id,
	cr.`name`,
	cr.ontime,
	cr.mobile,
	cr.number,
	cr.seat_name,
	crs.seat_id
FROM
	c_reservation cr
INNER JOIN c_reservation_seat crs ON cr.id = crs.reservation_id
WHERE
	cr.active = 3
AND crs.seat_id = @seatId ORDER BY cr.ontime LIMIT 1000;";
                MySqlParameter[] mysqlParams = new MySqlParameter[]  
                { 
                   new MySqlParameter("@seatId",MySqlDbType.VarChar){Value = seatId}
                };

                DataSet ds = MySqlHelper.ExecuteDataSet(sql,mysqlParams);
                // DataConvert maps each row of the first result table onto a ReserveRecordModel;
                // seat_id here comes from the link table, not from c_reservation.
                return DataConvert<ReserveRecordModel>.ToList(ds.Tables[0]);
            }
            catch
            {
                return new List<ReserveRecordModel>();
            }
        }

        /// <summary>
        /// 查询该预约单是否有菜品
        /// </summary>
        /// <param name="reserveId"></param>
        /// <returns></returns>
        public static bool ReserveProductHasValue(string reserveId)
        {
            string sql = "select count(*) from c_reserve_product where reservation_id=@reservation_id;";
            MySqlParameter parm = new MySqlParameter("@reservation_id", MySqlDbType.VarChar)
            {
                Value = reserveId
            };

            // The scalar is read through ToString and TryParse rather than cast, so whatever
            // numeric type the driver returns for COUNT(*) is accepted.
            object objVal = MySqlHelper.ExecuteScalar(sql, parm);
            if (objVal != null)
            {
                int count = 0;

                // If parsing fails count stays 0, so a null or unparsable result and a zero count
                // all lead to false.
                int.TryParse(objVal.ToString(), out count);
                if (count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 插入预约菜品
        /// </summary>
        /// <param name="reserveId"></param>
        /// <param name="goodsList"></param>
        /// <returns></returns>
        public static bool InsertReserveProduct(string reserveId, List<HistoryGoodDTOViewModel> goodsList)
        {
            try
            {
                // Builds one multi-row INSERT so every dish goes in with a single statement; each
                // row gets its own numbered parameters, while @reservation_id is shared by all
                // rows.
                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO c_reserve_product(reservation_id,goods_id,price,number,mark,kinds_id,weight,goods_type,has_component) VALUES");
                List<MySqlParameter> parms = new List<MySqlParameter>();
                parms.Add(new MySqlParameter("@reservation_id", MySqlDbType.VarChar) { Value = reserveId });
                var count = goodsList.Count();
                int index = 0;
                foreach (var it in goodsList)
                {
                    // For index 0 this emits (@reservation_id, @goods_id0, @price0, ...), and the
                    // literal 0 sets has_component for every row; the parameters added below must
                    // carry the same suffix.
                    sb.AppendFormat("(@reservation_id, @goods_id{0}, @price{0}, @number{0}, @mark{0}, @kinds_id{0}, @weight{0}, @goods_type{0},0)", index);
                    parms.Add(new MySqlParameter("@goods_id" + index, it.GoodId));
                    parms.Add(new MySqlParameter("@price" + index, it.Price));
                    parms.Add(new MySqlParameter("@number" + index, it.Number));
                    parms.Add(new MySqlParameter("@mark" + index, it.Mark ?? string.Empty));
                    // Null or empty values fall back to defaults: kind "0" here and goods type
                    // "normal" two lines below.
                    parms.Add(new MySqlParameter("@kinds_id" + index, string.IsNullOrEmpty(it.KindId) ? "0" : it.KindId));
                    // Stores CheckoutService.CastMilligramUnit's conversion of the dish weight and
                    // unit, the integer that GetReservationGoods later divides per unit.
                    parms.Add(new MySqlParameter("@weight" + index, CheckoutService.CastMilligramUnit(it.Weight, it.Unit)));
                    parms.Add(new MySqlParameter("@goods_type" + index, string.IsNullOrEmpty(it.Goods_type) ? "normal" : it.Goods_type));
                    index++;
                    // count tracks the rows still to emit so a comma separates tuples but none
                    // follows the last; with three goods, commas follow tuples 0 and 1 only.
                    count--;
                    if (count != 0)
                    {
                        sb.Append(",");
                    }
                }
                sb.Append(";");
                // Runs through CommonServices.TransConn, the same connection
                // InsertReserveComponentLog uses; the result is the affected-row count, so true
                // means at least one row went in.
                var result = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sb.ToString(), parms.ToArray());
                if (result > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged under the method name and rethrown, so the caller decides what
                // happens to work already done on that connection.
                SysLogsManager.Instance.AddLogs("InsertReserveProduct: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Stores dishes that carry chosen components: for each dish it inserts a c_reserve_product
        /// row with has_component 1, takes the new row id, then inserts one
        /// c_reserve_product_component_log row per selected detail of that dish, all on
        /// CommonServices.TransConn.
        /// </summary>
        public static void InsertReserveComponentLog(string reserveId, List<HistoryGoodDTOViewModel> orderGoods)
        {
            try
            {
                //选过的必选配件才记录和处理
                if (!orderGoods.Any(it => it.ChooseGoodsDetail != null && it.ChooseGoodsDetail.Any()))
                {
                    // When no dish has any ChooseGoodsDetail entry nothing is written; once one
                    // does, every dish in the list gets a product row, and only dishes with
                    // selected details also get log rows.
                    return;
                }

                foreach (var goodsItem in orderGoods)
                {
                    string reservationProductSql =
                        @"INSERT INTO c_reserve_product(reservation_id,goods_id,price,number,mark,kinds_id,weight,goods_type,has_component)
                    VALUES(@reservation_id,@goods_id,@price,@number,@mark,@kinds_id,@weight,@goods_type,@has_component);";

                    // As in InsertReserveProduct, the stored weight is converted from the dish unit
                    // by CheckoutService.CastMilligramUnit.
                    var paramsArray2 = new MySqlParameter[]
                    {
                        new MySqlParameter("@reservation_id", MySqlDbType.VarChar)
                        {
                            Value = reserveId
                        },
                        new MySqlParameter("@goods_id", MySqlDbType.VarChar)
                        {
                            Value = goodsItem.GoodId
                        },
                        new MySqlParameter("@price", MySqlDbType.Decimal)
                        {
                            Value = goodsItem.Price
                        },
                        new MySqlParameter("@number", MySqlDbType.Int32)
                        {
                            Value = goodsItem.Number
                        },
                        new MySqlParameter("@mark", MySqlDbType.VarChar)
                        {
                            Value = goodsItem.Mark
                        },
                        new MySqlParameter("@kinds_id", MySqlDbType.Int32)
                        {
                            Value = string.IsNullOrEmpty(goodsItem.KindId) ? "0" : goodsItem.KindId
                        },
                        new MySqlParameter("@weight", MySqlDbType.Int32)
                        {
                            Value = CheckoutService.CastMilligramUnit(goodsItem.Weight, goodsItem.Unit)
                        },
                        new MySqlParameter("@goods_type", MySqlDbType.String)
                        {
                            Value = goodsItem.Goods_type??"normal"
                        },
                        //有选过配件的，has_compenent置为1，前端已经选中到已选中列表的配件，表示是的菜品的必选配件，非必选配件没有重复记录
                        new MySqlParameter("@has_component", MySqlDbType.Int32)
                        {
                            Value = 1
                        }
                    };
                    // The returned last-insert id is the c_reserve_product id that links each log
                    // row to this dish row, so the dish insert must run before its log insert.
                    long resultInsertId =
                        MySqlHelper.ExecuteSqlWithLastInsertedIdTrans(
                            CommonServices.TransConn,
                            reservationProductSql,
                            paramsArray2);

                    // The log statement is built per dish and only run when that dish has at least
                    // one selected detail; otherwise this prefix is dropped.
                    string sql = "insert into c_reserve_product_component_log(";
                    sql += "c_reserve_product_id,reservation_id,dish_kitchen_status,is_chuancai,update_time,kinds_id,goods_id,goods_num,choose_id,is_choose)";
                    sql += " values ";

                    //必选配件 拼接插入语句用
                    var detailAll = goodsItem.ChooseGoodsDetail?.Where(p => p.IsSelect);
                    // Only details with IsSelect set are logged.
                    if (detailAll != null
                        && detailAll.Any())
                    {
                        List<MySqlParameter> logParams = new List<MySqlParameter>();
                        logParams.Add(new MySqlParameter("@reservation_id", MySqlDbType.VarChar) { Value = reserveId });
                        int index = 0;
                        // Each selected detail becomes one tuple: the product row id and the
                        // current time go in as literals, the detail id as a numbered @goods_id
                        // parameter, and dish_kitchen_status, is_chuancai, choose_id and is_choose
                        // as 0. A non-empty KindsId must parse as an int, or int.Parse throws into
                        // the catch. Two details give tuples using @goods_id0 and @goods_id1.
                        foreach (var itemDetail in detailAll)
                        {
                            //必选配件的全部已选中
                            sql += string.Format("({0},{1},{2},{3},{4},{5},{6},{7},{8},{9})," ,
                                resultInsertId,
                                "@reservation_id",
                                0,
                                0,
                                DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                string.IsNullOrEmpty(itemDetail.KindsId) ? 0 : int.Parse(itemDetail.KindsId),
                                "@goods_id" + index,
                                itemDetail.Count,
                                0,
                                0);
                            logParams.Add(new MySqlParameter("@goods_id" + index, itemDetail.Id));
                            index++;
                        }

                        // Every tuple was written with a trailing comma, so the last one is
                        // removed before the statement is closed.
                        sql = sql.TrimEnd(',');
                        sql += ";";

                        MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sql.ToString(), logParams.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // As in InsertReserveProduct, failures are logged under the method name and
                // rethrown.
                SysLogsManager.Instance.AddLogs("InsertReserveComponentLog: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 获取预约的必选配件
        /// </summary>
        /// <param name="reserveId"></param>
        /// <param name="reservationProductId"></param>
        /// <param name="goodsId"></param>
        /// <param name="foodChilds"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static ObservableCollection<OrderGoodDetailInfoDTOViewModel> GetReserveComponent(
            string reserveId,
            int reservationProductId,
            string goodsId,
            ObservableCollection<FoodSetPart> foodChilds,
            int number = 1)
        {
            // Holds the fixed components first, with IsSelect false, followed by the logged chosen
            // components, with IsSelect true.
            ObservableCollection<OrderGoodDetailInfoDTOViewModel> orderGoodDetailInfoDtoViewModels = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();

            string fixedGoodsIds = string.Empty;
            List<FoodBriefInfo> fixedGoods = new List<FoodBriefInfo>();
            if (foodChilds != null)
            {
                // Collects the children of every part marked IsFixed; their ids joined by commas,
                // e.g. "12,15", select the component goods read below.
                foreach (FoodSetPart p in foodChilds)
                {
                    if (p.IsFixed)
                    {
                        p.Children.ToList().ForEach(m => fixedGoods.Add(m));
                    }
                }

                if (fixedGoods != null && fixedGoods.Any())
                {
                    fixedGoodsIds = string.Join(",", fixedGoods.Select(p => p.Id).ToArray());
                }
            }

            if (!string.IsNullOrEmpty(fixedGoodsIds))
            {
                // goodsId must parse as an int; the fixed ids go in as the third argument, with an
                // empty string as the second.
                DataSet dsfixed = DataServiceHelper.GetComponentGoods(int.Parse(goodsId), "", fixedGoodsIds);
                if (dsfixed != null && dsfixed.Tables.Count > 0)
                {
                    foreach (DataRow selectGoods in dsfixed.Tables[0].Rows)
                    {
                        // Each fixed row's num becomes both Count and InitCount.
                        int goodsnum = int.Parse(selectGoods["num"].ToString());
                        string id = selectGoods["id"].ToString();
                        int menu_num = goodsnum;
                        orderGoodDetailInfoDtoViewModels.Add(new OrderGoodDetailInfoDTOViewModel()
                        {
                            Name = selectGoods["name"].ToString(),
                            Unit = selectGoods["unit"].ToString(),
                            Count = menu_num,
                            InitCount = goodsnum,
                            Id = id,
                            CategoryID = selectGoods["category_id"].ToString(),
                            CategoryName = selectGoods["cate_name"].ToString(),
                            KindsId = selectGoods["kinds_id"].ToString(),
                            IsSelect = false
                        });
                    }
                }
            }

            // Reads the components logged for this dish row; reservationProductId is an int placed
            // into the SQL text, while the reservation id stays a parameter. The left joins keep a
            // log row even when its goods or category row is missing, leaving those columns empty.
            string reserveComponentSql = $@"select rcl.goods_id,rcl.goods_num,rcl.kinds_id,good.unit,good.category_id,cates.name as cate_name
from c_reserve_product_component_log as rcl
LEFT JOIN c_goods as good ON rcl.goods_id = good.id
LEFT JOIN c_goods_category as cates ON good.category_id = cates.id
where rcl.c_reserve_product_id = {reservationProductId} and rcl.reservation_id = @reservation_id; ";
            MySqlParameter reserveParm = new MySqlParameter("@reservation_id", MySqlDbType.VarChar)
            {
                Value = reserveId
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(reserveComponentSql, reserveParm);

            if (ds != null && ds.Tables != null)
            {
                foreach (DataRow selectGoods in ds.Tables[0].Rows)
                {
                    // A logged component is only returned when it matches, by id, a child of a
                    // part not marked IsFixed; a log row matching children in several such parts
                    // is added once per match.
                    var foodItems = foodChilds.Where(p => !p.IsFixed);

                    foreach (FoodSetPart p in foodItems)
                    {
                        var foodInfo = p.Children.Where(m => m.Id == selectGoods["goods_id"].ToString()).FirstOrDefault();
                        if (foodInfo != null)
                        {
                            int goodsnum = int.Parse(selectGoods["goods_num"].ToString());
                            int menu_num = goodsnum;

                            // The matched FoodBriefInfo inside the caller's foodChilds is changed
                            // in place: HaveValue is set and Count takes the logged goods_num.
                            foodInfo.HaveValue = true;
                            foodInfo.Count = goodsnum;

                            orderGoodDetailInfoDtoViewModels.Add(new OrderGoodDetailInfoDTOViewModel()
                            {
                                Name = foodInfo.Name,
                                Unit = selectGoods["unit"].ToString(),
                                Count = menu_num,
                                InitCount = goodsnum,
                                Id = foodInfo.Id,
                                CategoryID = selectGoods["category_id"].ToString(),
                                CategoryName = selectGoods["cate_name"].ToString(),
                                KindsId = selectGoods["kinds_id"].ToString(),
                                IsSelect = true
                            });
                        }
                    }
                }
            }

            return orderGoodDetailInfoDtoViewModels;
        }

        /// <summary>
        /// 获取预约的商品列表
        /// </summary>
        /// <param name="reserverId"></param>
        /// <returns></returns>
        public static DataSet GetReservationGoods(string reserverId)
        {
            try
            {
                // Returns the not-deleted dish rows of a reservation with their goods data;
                // goods_name gets the kind's attr_name in parentheses when kinds_id is nonzero.
                // Weight is the stored value divided by 1000, then by 50, 500 or 1000 for the
                // other three units; with unit '两' a stored 100000 gives 100000 / 1000 / 50 =
                // 2.00, and any unlisted unit gives 0.
                string sql = @"
SELECT
crp.id,
	crp.goods_id,
    crp.price,
    crp.number,
    crp.mark,
    crp.is_give,
	cg.goods_type,
	cg.good_sn,
	crp.is_huacai,	
	crp.kinds_id,
CASE cg.unit
			WHEN '克' THEN
			 convert(crp.weight / 1000,decimal(10,2))
			WHEN '两' THEN
				convert(crp.weight / 1000 / 50,decimal(10,2))
			WHEN '斤' THEN
				convert(crp.weight / 1000 / 500,decimal(10,2))
			WHEN '公斤' THEN
				convert(crp.weight / 1000 / 1000,decimal(10,2))
			ELSE 0
			END AS weight,
cg.has_component,
	CASE
WHEN crp.kinds_id = 0 THEN
	cg.`name`
ELSE
	CONCAT(
		cg.`name`,
		'(',
		cgk.attr_name,
		')'
	)
END AS goods_name,
 cg.unit
FROM
	c_reserve_product crp
INNER JOIN c_goods cg ON crp.goods_id = cg.id
LEFT JOIN c_goods_kinds cgk ON crp.kinds_id = cgk.id
WHERE
	crp.reservation_id = @reservation_id
AND crp.is_delete = 0;";

                MySqlParameter[] mysqlParams = new MySqlParameter[]  
                { 
                   new MySqlParameter("@reservation_id",MySqlDbType.VarChar){Value = reserverId}
                };

                return MySqlHelper.ExecuteDataSet(sql, mysqlParams);
            }
            catch
            {
                // Any error returns null rather than an empty DataSet, so callers must check for
                // null.
                return null;
            }

        }

        /// <summary>
        /// 获取预约菜品明细
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataSet GetReserveComponent(int id)
        {
            try
            {
                // Combines the default components of the dish's goods, those with group_id 0, with
                // the components logged for that dish row; UNION drops rows identical in name,
                // unit and num, so a component both defaulted and logged with the same count
                // appears once.
                string sql = @"select cg.name,cg.unit,cgc.num
from c_goods_component cgc
left join c_reserve_product crp on  cgc.goods_id = crp.goods_id 
left join c_goods cg on cg.id = cgc.component_goods_id
where crp.id=@id
and cgc.group_id =0
UNION
select cg.name,cg.unit,crpc.goods_num num
from c_reserve_product_component_log crpc
left join c_goods cg on cg.id = crpc.goods_id
where crpc.c_reserve_product_id=@id";
                MySqlParameter parm = new MySqlParameter("@id", MySqlDbType.VarChar)
                {
                    Value = id
                };
                return MySqlHelper.ExecuteDataSet(sql, parm);
            }
            catch (Exception )
            {
                // As in GetReservationGoods, errors return null.
                return null; 
            }
        }

        /// <summary>
        /// 查询预约记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ReserveRecordModel GetReserveInfoById(int id)
        {
            try
            {
                // Loads one reservation, only if its active column equals 3; otherwise the result
                // table is empty and null is returned.
                string sql = @"
SELECT
	cr.id,
	cr.`name`,
	cr.ontime,
	cr.mobile,
	cr.number,
	cr.seat_name,
	cr.seat_id,
	cr.created,
	cr.earnest,
	cr.mark,
	cr.use
FROM c_reservation cr
WHERE cr.active = 3
AND cr.id = @id;";

                MySqlParameter parm = new MySqlParameter("@id", MySqlDbType.Int32)
                {
                    Value = id
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, parm);
                var listR = DataConvert<ReserveRecordModel>.ToList(ds.Tables[0]);
                if (listR != null)
                {
                    // The first mapped row is returned, or null when none matched; errors are
                    // swallowed and also end in null.
                    return listR.FirstOrDefault();
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
