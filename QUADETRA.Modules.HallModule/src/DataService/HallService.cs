/*
 * Data access for a restaurant hall screen, reading and updating seats, orders, reservations and
 * queue dishes in MySQL. Each query goes through MySqlHelper with MySqlParameter values. Result
 * tables are turned into model lists by DataConvert, or read row by row from a data reader.
 * GetAllSeats is the main path: it loads one page of seats for a room type with each seat's open
 * order and reservation, then may run a second query to mark combined seats as paid. Most methods
 * catch exceptions and return an empty list, false or a default model, so a failure looks the same
 * as no data. DelPreOrderFoods, UpdataOrderTotalPrice and the reserver id conversion in
 * GetReservationOrQueueGoods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using MySql.Data.MySqlClient;
using LorveZo.Tool.Common;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;
using System.Data;
using WpfClient.Modules.HallModule.Model;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.HallModule.DataService
{
    /// <summary>
    /// Holds no state apart from the SQL constants, so its static and instance methods can be
    /// called in any order.
    /// </summary>
    public class HallService
    {
        /// <summary>
        /// 查询座位信息的sql
        /// </summary>
        private const string SeatSql = @"
SELECT
    CASE WHEN s.active='2' THEN
     (
	    CASE csp.service_type WHEN 'none' THEN 0
	    WHEN 'static' THEN csp.`value`
	    WHEN 'consume' THEN ((t.total_price- (CASE WHEN t.give_discount IS NULL THEN 0 ELSE t.give_discount END))* csp.`value` )/100
	    WHEN 'people' THEN t.persons * csp.`value` END)
     ELSE 0 END AS service_Fee,
	s.id,s.no,s.active,s.code,s.combine_id,s.pre_check_flg,s.maximum,
	s.c_room_type_id,r.id AS c_reservation_id,r.mobile,	r.name,r.ontime,t.service_charge,
    t.earnest,t.give_discount,
	CASE WHEN ISNULL(r.id) THEN 0 ELSE 1 END AS has_reservation,
    CASE WHEN s.active=2 THEN t.created ELSE r.created END AS created,
    CASE WHEN s.active=2 THEN t.persons WHEN ISNULL(r.number) THEN s.maximum ELSE r.number END AS current_number,
    t.total_price,t.member_discount,t.discount,t.id AS order_id,
    CASE WHEN t2.goods_count>0 THEN 1 ELSE 0 END AS has_goods
FROM c_seat s  LEFT JOIN c_room_service_prices csp ON s.c_room_type_id=csp.c_room_type_id
LEFT JOIN (
		SELECT * FROM (
			SELECT r1.id,r1.mobile,r1.name,r1.number,r1.ontime,r1.created,r2.seat_id 
				FROM c_reservation r1 INNER JOIN c_reservation_seat r2 ON r1.id=r2.reservation_id
			WHERE r1.active='3' OR r1.active='1' ORDER BY r1.ontime) re GROUP BY re.seat_id 
) r ON s.id = r.seat_id
LEFT JOIN (
	SELECT * FROM (
		SELECT co.id,co.service_charge,so.seat_id,co.total_price,co.member_discount,co.discount,co.persons,co.created,so.earnest,co.give_discount
			FROM seat_order so INNER JOIN c_order co ON so.order_id=co.id				
			WHERE co.is_done = 0 AND co.is_cancel=0 ORDER BY co.id DESC) od GROUP BY od.seat_id
) t ON (s.active = 2 AND s.id = t.seat_id)
LEFT JOIN (
	SELECT order_id,COUNT(1) AS goods_count FROM c_order_goods WHERE is_delete=0 GROUP BY order_id
) t2 ON (s.active = 2 AND t2.order_id = t.id)
WHERE s.c_room_type_id = @c_room_type_id AND s.active=@active AND s.is_del = 0
ORDER BY s.`code`,s.`no` LIMIT @fromLimit,@endLimit;
";
        /// <summary>
        /// Used by GetAllSeats when active is "-1". It differs from SeatSql in three ways: it has
        /// no active filter, it takes earnest as the sum of the order's c_order_price_record values
        /// instead of seat_order.earnest, and its reservation subquery also selects r1.earnest. In
        /// both queries service_Fee is nonzero only for seats with active 2. 'static' gives the
        /// value itself, 'none' gives 0, and 'people' gives persons times value. 'consume' gives
        /// (total_price − give_discount) × value / 100, so a total of 200, a give_discount of 20
        /// and a value of 10 give 18. current_number is the order's persons for an eating seat,
        /// otherwise the reservation's number, otherwise the seat's maximum.
        /// </summary>
        private const string AllSeatSql =  @"
SELECT
    CASE WHEN s.active='2' THEN
     (
	    CASE csp.service_type WHEN 'none' THEN 0
	    WHEN 'static' THEN csp.`value`
	    WHEN 'consume' THEN ((t.total_price- (CASE WHEN t.give_discount IS NULL THEN 0 ELSE t.give_discount END))* csp.`value` )/100
	    WHEN 'people' THEN t.persons * csp.`value` END)
     ELSE 0 END AS service_Fee,
	s.id,s.no,s.active,s.code,s.combine_id,s.pre_check_flg,s.maximum,
	s.c_room_type_id,r.id AS c_reservation_id,r.mobile,	r.name,r.ontime,t.service_charge,
    t.earnest,t.give_discount,
	CASE WHEN ISNULL(r.id) THEN 0 ELSE 1 END AS has_reservation,
    CASE WHEN s.active=2 THEN t.created ELSE r.created END AS created,
    CASE WHEN s.active=2 THEN t.persons WHEN ISNULL(r.number) THEN s.maximum ELSE r.number END AS current_number,
    t.total_price,t.member_discount,t.discount,t.id AS order_id,
    CASE WHEN t2.goods_count>0 THEN 1 ELSE 0 END AS has_goods
FROM c_seat s  LEFT JOIN c_room_service_prices csp ON s.c_room_type_id=csp.c_room_type_id
LEFT JOIN (
		SELECT * FROM (
			SELECT r1.id,r1.mobile,r1.name,r1.number,r1.ontime,r1.created,r1.earnest,r2.seat_id 
				FROM c_reservation r1 INNER JOIN c_reservation_seat r2 ON r1.id=r2.reservation_id
			WHERE r1.active='3' OR r1.active='1' ORDER BY r1.ontime) re GROUP BY re.seat_id 
) r ON s.id = r.seat_id
LEFT JOIN (
	SELECT * FROM (
		SELECT co.id,co.service_charge,so.seat_id,co.total_price,co.member_discount,co.discount,co.persons,co.created,pr.earnest,co.give_discount
			FROM seat_order so INNER JOIN c_order co ON so.order_id=co.id
				LEFT JOIN (SELECT SUM(`value`) AS earnest,order_id FROM c_order_price_record GROUP BY order_id) pr
    ON (co.id = pr.order_id)
			WHERE co.is_done = 0 AND co.is_cancel=0 ORDER BY co.id DESC) od GROUP BY od.seat_id
) t ON (s.active = 2 AND s.id = t.seat_id)
LEFT JOIN (
	SELECT order_id,COUNT(1) AS goods_count FROM c_order_goods WHERE is_delete=0 GROUP BY order_id
) t2 ON (s.active = 2 AND t2.order_id = t.id)
WHERE s.c_room_type_id = @c_room_type_id AND s.is_del = 0
ORDER BY s.`code`,s.`no` LIMIT @fromLimit,@endLimit;
";
 
        /// <summary>
        /// For each combine_id with active seats in the room type and open, uncancelled orders, it
        /// sums earnest and compares it with the sum of total_price − discount + service fee. The
        /// result is the '已付' label only when earnest is positive and covers that sum. Example: two
        /// orders of 100 with no discount and a static fee of 10 need 220, so an earnest total of
        /// 220 gives the label. Here 'consume' uses total_price without subtracting give_discount.
        /// </summary>
        private const string SqlCombineSeat = @"SELECT cs.combine_id,
	CASE WHEN SUM(sor.earnest) > 0  AND SUM(sor.earnest) >= SUM(cor.total_price - IFNULL(cor.discount,0) + 
		(
			CASE csp.service_type 
	    WHEN 'static' THEN csp.`value`
	    WHEN 'consume' THEN (cor.total_price * csp.`value`)/100
	    WHEN 'people' THEN cor.persons * csp.`value` ELSE 0 END
		)
) THEN '已付' ELSE '' END AS has_paid 
FROM 	c_order cor
INNER JOIN seat_order sor ON cor.id = sor.order_id
INNER JOIN c_seat cs ON sor.seat_id = cs.id
LEFT JOIN c_room_service_prices csp ON cs.c_room_type_id=csp.c_room_type_id
WHERE cs.combine_id > 0 AND cs.c_room_type_id = @c_room_type_id AND cs.active=2 AND cor.is_done = 0 AND is_cancel = 0
GROUP BY cs.combine_id;";

        /// <summary>
        /// Rewrites total_price of every open, uncancelled order from its undeleted goods. Goods of
        /// type 'is_weight' are charged price × converted weight, and other goods price ×
        /// goods_num. The stored weight is divided by 1000 and then by 50, 500 or 1000 depending on
        /// the unit, and unknown units give weight 0. Example: unit 斤 with weight 250000 gives
        /// 250000/1000/500 = 0.5, so at price 30 the line adds 15. Orders with no goods rows get no
        /// match from the inner join and keep their old total.
        /// </summary>
        private const string SqlUpdateOrderPrice = @"UPDATE c_order cc
INNER JOIN (
	SELECT
		t.order_id,
		SUM(
			t.price *
			IF (t.goods_type = 'is_weight',t.weight,t.goods_num)
		) AS sum_money
	FROM
		(
			SELECT
				CASE cg.unit
			WHEN '克' THEN
				og.weight / 1000
			WHEN '两' THEN
				og.weight / 1000 / 50
			WHEN '斤' THEN
				og.weight / 1000 / 500
			WHEN '公斤' THEN
				og.weight / 1000 / 1000
			ELSE 0
			END AS weight,
			og.order_id,
			og.goods_type,
			og.price,
			og.goods_num
		FROM c_order_goods og
		INNER JOIN c_goods cg ON og.goods_id = cg.id
		WHERE og.is_delete = 0
		) t GROUP BY t.order_id
) t1 ON cc.id = t1.order_id
SET cc.total_price = t1.sum_money
WHERE cc.is_done = 0 AND cc.is_cancel = 0;";

        /// <summary>
        /// 搜索桌位
        /// </summary>
        private const string SearchSeatSql = @"
SELECT
    CASE WHEN s.active='2' THEN
     (
	    CASE csp.service_type WHEN 'none' THEN 0
	    WHEN 'static' THEN csp.`value`
	    WHEN 'consume' THEN ((t.total_price- (CASE WHEN t.give_discount IS NULL THEN 0 ELSE t.give_discount END))* csp.`value` )/100
	    WHEN 'people' THEN t.persons * csp.`value` END)
     ELSE 0 END AS service_Fee,
	s.id,s.no,s.active,s.code,s.combine_id,s.pre_check_flg,s.maximum,
	s.c_room_type_id,r.id AS c_reservation_id,r.mobile,	r.name,r.ontime,t.service_charge,
    t.earnest,
	CASE WHEN ISNULL(r.id) THEN 0 ELSE 1 END AS has_reservation,
    CASE WHEN s.active=2 THEN t.created ELSE r.created END AS created,
    CASE WHEN s.active=2 THEN t.persons WHEN ISNULL(r.number) THEN s.maximum ELSE r.number END AS current_number,
    t.total_price,t.member_discount,t.discount,t.id AS order_id,
    CASE WHEN t2.goods_count>0 THEN 1 ELSE 0 END AS has_goods
FROM c_seat s  LEFT JOIN c_room_service_prices csp ON s.c_room_type_id=csp.c_room_type_id
LEFT JOIN (
		SELECT * FROM (
			SELECT r1.id,r1.mobile,r1.name,r1.number,r1.ontime,r1.created,r2.seat_id 
				FROM c_reservation r1 INNER JOIN c_reservation_seat r2 ON r1.id=r2.reservation_id
			WHERE r1.active='3' OR r1.active='1' ORDER BY r1.ontime) re GROUP BY re.seat_id 
) r ON s.id = r.seat_id
LEFT JOIN (
	SELECT * FROM (
		SELECT co.id,co.service_charge,so.seat_id,co.total_price,co.member_discount,co.discount,co.persons,co.created,so.earnest,co.give_discount
			FROM seat_order so INNER JOIN c_order co ON so.order_id=co.id				
			WHERE co.is_done = 0 AND co.is_cancel=0 ORDER BY co.id DESC) od GROUP BY od.seat_id
) t ON (s.active = 2 AND s.id = t.seat_id)
LEFT JOIN (
	SELECT order_id,COUNT(1) AS goods_count FROM c_order_goods WHERE is_delete=0 GROUP BY order_id
) t2 ON (s.active = 2 AND t2.order_id = t.id)
WHERE s.`code`=@code AND s.is_del = 0 LIMIT 2;";
        /// <summary>
        /// 获取预订时选择的桌位
        /// </summary>
        /// <param name="reservationId"></param>
        /// <returns></returns>
        public static List<ReservationSeatModel> GetReservationSeats(string reservationId)
        {
            try
            {
                // Returns one row per seat linked to the reservation, with the seat's number,
                // capacity and current active state. The result is empty when the reservation has
                // no seats.
                var sql = @"
SELECT
    cr.id,
	cr.mark,
	crs.seat_id,
	cs. NO,
	cs.maximum,
    cs.active
FROM
	c_reservation cr
INNER JOIN c_reservation_seat crs ON cr.id = crs.reservation_id
INNER JOIN c_seat cs ON crs.seat_id = cs.id
WHERE	crs.reservation_id = @reservation_id;";
                var paras = new[]
                                {
                                      new MySqlParameter("@reservation_id",MySqlDbType.VarChar){Value = reservationId},     
                                };
                var ds = MySqlHelper.ExecuteDataSet(sql, paras);
                // Only the first table of the data set is read, because the command contains a
                // single SELECT.
                return DataConvert<ReservationSeatModel>.ToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // The error is logged and an empty list is returned, so callers cannot tell a
                // failure from a reservation without seats.
                SysLogsManager.Instance.AddError(ex.Message, "预订桌位");
                return new List<ReservationSeatModel>();
            }
        }
        /// <summary>
        /// 更新预定菜品的时候删除预订菜品
        /// </summary>
        /// <param name="reserveId"></param>
        /// <returns></returns>
        public static bool DelPreOrderFoods(string reserveId)
        {
            // Both deletes run in one command with the same parameter, clearing the reserved
            // dishes and their component log together. There is no try/catch, so database errors
            // reach the caller. True means the helper reported more than zero affected rows, which
            // is false when the reservation had no dishes.
            const string sql = @"
DELETE FROM c_reserve_product WHERE reservation_id=@reservation_id;
DELETE FROM c_reserve_product_component_log WHERE reservation_id=@reservation_id";
            var para = new MySqlParameter("@reservation_id", MySqlDbType.VarChar){Value = reserveId};
            var result = MySqlHelper.ExecuteNonQuery(sql, para);
            return result > 0;
        }

        /// <summary>
        /// 新增预订菜品
        /// </summary>
        /// <param name="reserveId"></param>
        /// <param name="goodsId"></param>
        /// <param name="price"></param>
        /// <param name="number"></param>
        /// <param name="mark"></param>
        /// <param name="kindsId"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        public static bool InsertPreOrderFoods(string reserveId,string goodsId,string price,string number,string mark,string kindsId,string weight)
        {
            try {
                // The weight is stored from @weight. A null kindsId is stored as 0, the value the goods queries
                // use to mean the plain dish name without a kind.
                const string sql = @"INSERT INTO c_reserve_product(reservation_id,goods_id,price,number,mark,kinds_id,weight)
                    VALUES(@reservation_id,@goods_id,@price,@number,@mark,@kinds_id,@weight);";
                // Number, kinds and weight are typed Int32 and price Decimal, but they receive
                // strings that the provider converts. A null weight is sent as "0", just as a null
                // kindsId is.
                var paras = new[]
                                {
                                    new MySqlParameter("@reservation_id",MySqlDbType.VarChar){Value = reserveId},
                                    new MySqlParameter("@goods_id",MySqlDbType.VarChar){Value = goodsId},
                                    new MySqlParameter("@price",MySqlDbType.Decimal){Value = price},
                                    new MySqlParameter("@number",MySqlDbType.Int32){Value = number},
                                    new MySqlParameter("@mark",MySqlDbType.VarChar){Value = mark},
                                    new MySqlParameter("@kinds_id",MySqlDbType.Int32){Value = kindsId??"0"},
                                    new MySqlParameter("@weight",MySqlDbType.Int32){Value = weight??"0"},
                                };
                var result = MySqlHelper.ExecuteNonQuery(sql, paras);
                return result > 0;
            } catch (Exception) {
               // Any exception, including a bad conversion or a duplicate key, gives false and is
               // not logged.
               return false; 
            }
        }

        /// <summary>
        /// 查找桌位
        /// </summary>
        /// <param name="seatCode"></param>
        /// <returns></returns>
        public List<SeatModel> GetSeatByCode(string seatCode)
        {
            try
            {
                List<SeatModel> Seats = new List<SeatModel>();
                var para = new MySqlParameter("@code", MySqlDbType.VarChar) { Value = seatCode };
                // SearchSeatSql matches on seat code among undeleted seats with LIMIT 2. A result
                // of two seats therefore shows that the code is not unique. Unlike the other seat
                // queries, it selects no give_discount column.
                DataSet ds = MySqlHelper.ExecuteDataSet(SearchSeatSql, para);
                // A missing data set, a missing table or no rows all give the empty list created
                // above.
                if (ds == null || ds.Tables.Count==0 || ds.Tables[0].Rows.Count==0) return Seats;
                Seats = DataConvert<SeatModel>.ToList(ds.Tables[0]);
                return Seats;
            }
            catch (Exception)
            {
                return new List<SeatModel>();
            }
        }

        /// <summary>
        /// 获取房间位置最大最小limitid
        /// </summary>
        /// <param name="roomId">房间id</param>
        /// <param name="fromLimit">起始值</param>
        /// <param name="endLimit">结束值</param>
        /// <param name="active">桌位状态</param>
        /// <returns></returns>
        public List<SeatModel> GetAllSeats(int roomId, int fromLimit, int endLimit,string active)
        {
            try
            {
                // The query keeps @active only in SeatSql, where it filters s.active; AllSeatSql
                // ignores it. MySQL reads LIMIT @fromLimit,@endLimit as offset and row count. So
                // fromLimit 20 with endLimit 10 returns rows 21 to 30, not rows 20 to 10.
                var pram = new[] 
                               {
                                 new MySqlParameter("@c_room_type_id",MySqlDbType.Int32){Value=roomId},
                                 new MySqlParameter("@active",MySqlDbType.Int32){Value=active},
                                 new MySqlParameter("@fromLimit",MySqlDbType.Int32){Value=fromLimit},
                                 new MySqlParameter("@endLimit",MySqlDbType.Int32){Value=endLimit}   
                               };
                DataSet ds = MySqlHelper.ExecuteDataSet((active == "-1" ? AllSeatSql : SeatSql), pram);
                var result= DataConvert<SeatModel>.ToList(ds.Tables[0]);
                // A combine_id of "0" marks a seat that is not combined. When every seat on the
                // page is uncombined, the paid-status query is skipped.
                if (result.All(s => s.CombineId == "0"))
                {
                    return result;
                } //是否有拼桌
                if (result.All(s => s.Earnest == "")) return result; //为了效率earnest为空则表示没下单
                
                // The combine query covers the whole room type, not just the loaded page. Each row
                // sets HasPaid on every seat of this page that shares its combine_id, and seats
                // with no matching row keep their HasPaid unchanged.
                var para = new MySqlParameter("@c_room_type_id", MySqlDbType.Int32) { Value = roomId };
                var reader = MySqlHelper.ExecuteReader(SqlCombineSeat, para);
                if (reader == null) return result;
                while (reader.Read())
                {
                    var haspaid = reader["has_paid"].ToString();
                    foreach (var seat in result.Where(seat => seat.CombineId == reader["combine_id"].ToString()))
                    {
                        seat.HasPaid = haspaid;
                    }
                }
                reader.Close();
                return result;
            }
            catch (Exception ex)
            {
                // The error is logged only when SystemValue.IsMainHost is true. Either way the
                // caller gets an empty list, which hides the failure from the display.
                if (SystemValue.IsMainHost)
                    SysLogsManager.Instance.AddLogs(string.Format("获取桌位列表报错:{0}\r\n{1}", ex.Message, ex.InnerException == null ? "" : ex.InnerException.Message));
                return new List<SeatModel>();
            }
        }

        /// <summary>
        /// 根据房间ID获取该房间下的桌位总数
        /// </summary>
        /// <param name="roomId">房间Id</param>
        /// <returns></returns>
        public SeatNumberModel GetSeatCount(int roomId)
        {
            var seatNumber = new SeatNumberModel();
            try
            {
                // Counts undeleted seats per active value in one grouped query, so each active
                // value appears at most once.
                const string sql = @"SELECT  active,COUNT(1) as count FROM c_seat where c_room_type_id=@c_room_type_id and is_del=0 GROUP BY active;";
                var pram = new MySqlParameter("@c_room_type_id", MySqlDbType.VarChar) { Value = roomId };
                var reader = MySqlHelper.ExecuteReader(sql, pram);
                if (reader == null) return seatNumber;
                while (reader.Read())
                {
                    var count = Convert.ToInt32(reader["count"]);
                    // Only active values 0 to 3 are counted. Seats in any other state are left out
                    // of every total, including TotalAll.
                    switch (reader["active"].ToString())
                    {
                        case "0"://待点餐
                            seatNumber.TotalWaiting = count;
                            break;
                        case "1"://等待中
                            seatNumber.TotalWaitted = count;
                            break;
                        case "2"://就餐中
                            seatNumber.TotalEating = count;
                            break;
                        case "3"://未按时到店
                            seatNumber.TotalEatted = count;
                            break;
                    }
                }
                reader.Close();
                // Example: 3 seats waiting, 0 waited, 5 eating and 1 late give TotalAll 9. If an
                // exception occurs while reading, the model returned holds only the counts read so
                // far, and TotalAll stays at its default.
                seatNumber.TotalAll = seatNumber.TotalWaiting + seatNumber.TotalWaitted + seatNumber.TotalEating + seatNumber.TotalEatted;
                return seatNumber;
            }
            catch { return seatNumber; }
        }

        #region 清台根据座位Id获取orderId
        /// <summary>
        /// 清台根据座位Id获取orderId
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public static string GetOrderIdBySeatId(string seatId)
        {
            try
            {
                // A seat can have several seat_order rows, and the one with the highest client_id
                // is used. An empty string is returned when no row exists or the query fails.
                const string sql = @"SELECT order_id from seat_order WHERE seat_id=@seat_id ORDER BY client_id DESC LIMIT 1;";
                var paras = new MySqlParameter("@seat_id",MySqlDbType.Int32){Value = seatId};
                var obj = MySqlHelper.ExecuteScalar(sql, paras);
                return obj == null ? "" : obj.ToString();
            }
            catch { return string.Empty;}
        }
        #endregion
        #region 获取预订/排队菜品
        /// <summary>
        /// 获取预订/排队菜品列表
        /// </summary>
        /// <returns></returns>
        public List<ReservationGoodsModel> GetReservationOrQueueGoods(string reserverId, string queueId)
        {
            // Convert.ToInt32 runs outside any try, so a non-numeric reserverId throws to the
            // caller. A reserverId of "0" or an empty one falls through to the queue lookup.
            if (!string.IsNullOrEmpty(reserverId) && Convert.ToInt32(reserverId) > 0)
            {
                return GetReservationGoods(reserverId);
            }
            return GetQueueGoods(queueId);
        }
        /// <summary>
        /// 获取预订菜品列表
        /// </summary>
        /// <returns></returns>
        private List<ReservationGoodsModel> GetReservationGoods(string reserverId)
        {
            var list = new List<ReservationGoodsModel>();
            try
            {
                // Weight is converted by unit and rounded to decimal(10,2), for example unit 克
                // with a stored 500000 gives 500.00. A kinds_id of 0 gives the plain goods name,
                // and any other value appends the kind's attr_name in brackets. Rows with
                // is_delete set are left out.
                const string sql = @"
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
                var para = new MySqlParameter("@reservation_id", MySqlDbType.VarChar) { Value = reserverId };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, para);
                return DataConvert<ReservationGoodsModel>.ToList(ds.Tables[0]);
            }
            catch { return list; }
        }
        /// <summary>
        /// 获取排队菜品列表
        /// </summary>
        /// <returns></returns>
        private List<ReservationGoodsModel> GetQueueGoods(string queueId)
        {
            var list = new List<ReservationGoodsModel>();
            try
            {
                // Uses the same name and kind rules as the reservation query, but reads
                // c_queue_reserves by queue item. It selects no id, weight or has_component
                // columns, so those model properties stay unset on this path.
                const string sql = @"
SELECT
	crp.goods_id,
    crp.price,
    crp.number,
    crp.mark,
    crp.is_give,
	cg.goods_type,
	cg.good_sn,
	crp.is_huacai,	
	crp.kinds_id,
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
	c_queue_reserves crp
INNER JOIN c_goods cg ON crp.goods_id = cg.id
LEFT JOIN c_goods_kinds cgk ON crp.kinds_id = cgk.id
WHERE
	crp.c_queue_item_id = @c_queue_item_id
AND crp.is_delete = 0;";
                var para = new MySqlParameter("@c_queue_item_id", MySqlDbType.VarChar) {Value = queueId};
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, para);
                return DataConvert<ReservationGoodsModel>.ToList(ds.Tables[0]);
            }
            catch { return list; }
        }
        #endregion

        #region 清台 根据桌位Id更新桌位状态
        /// <summary>
        /// 清台 根据桌位Id更新桌位状态
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public static bool UpdataSeatActive(string seatId)
        {
            try
            {
                // Clearing a seat resets it to active 0 and drops its reservation link. Its orders
                // are not touched. False is returned when no seat has that id or when the update
                // fails.
                const string sql = @"UPDATE c_seat SET active=0,reservation_id=0 WHERE id=@seatId;";
                var paras = new MySqlParameter("@seatId", MySqlDbType.Int32) { Value = seatId };
                var result = MySqlHelper.ExecuteNonQuery(sql, paras);
                return result > 0;
            }
            catch { return false; }
        }
        #endregion

        /// <summary>
        /// 为了首页显示排序操作
        /// </summary>
        public static void UpdataOrderTotalPrice()
        {
            // Runs the bulk recomputation in SqlUpdateOrderPrice for all open orders at once,
            // without a try/catch, so database errors reach the caller.
            MySqlHelper.ExecuteNonQuery(SqlUpdateOrderPrice);
        }

        public List<RoomModel> GetRoomList()
        {
            var list = new List<RoomModel>();
            try
            {
                // Rooms are read in id order. If a row fails to convert, the catch returns the
                // rooms added so far.
                const string sql = @"SELECT id,name FROM c_room ORDER BY id;";
                var reader = MySqlHelper.ExecuteReader(sql);
                if (reader == null) return list;
                while (reader.Read())
                {
                    list.Add(new RoomModel()
                                 {
                                     Id = Convert.ToInt32(reader["id"]),
                                     Name = reader["name"].ToString()
                                 });
                }
                reader.Close();
                return list;
            }
            catch
            {
                return list;
            }
        }

    }
    /// <summary>
    /// Row model for GetReservationSeats, where each DataField name matches a column selected by
    /// that query. Every value is kept as a string, including ids, capacity and state.
    /// </summary>
    public class ReservationSeatModel
    {
        /// <summary>
        /// 预订ID
        /// </summary>
        [DataField("id")]
        public string ReservationId { get; set; }
        /// <summary>
        /// 桌位ID
        /// </summary>
        [DataField("seat_id")]
        public string SeatId { get; set; }
        /// <summary>
        /// 预订备注
        /// </summary>
        [DataField("mark")]
        public string Mark { get; set; }
        /// <summary>
        /// 桌位号
        /// </summary>
        [DataField("no")]
        public string SeatNo { get; set; }
        /// <summary>
        /// 桌位容量
        /// </summary>
        [DataField("maximum")]
        public string Maximum { get; set; }
        /// <summary>
        /// 桌位使用状态
        /// </summary>
        [DataField("active")]
        public string SeatActive { get; set; }
    }
}
