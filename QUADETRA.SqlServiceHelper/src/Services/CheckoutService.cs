/*
 * Runs the checkout operations of the client. Some methods send synchronous HTTP requests through
 * HttpBaseHelper and read the reply's "result" and "msg" fields. Others read or write the MySQL
 * order tables directly. GetInitOrderInfo turns the server's checkout JSON into a
 * CheckoutInitModel that holds one display model per order. Weighed goods are found by their
 * stored weight of 0. UpdateGoodsWeight converts weights given in each dish's unit to milligrams
 * with CastMilligramUnit, stores them and recomputes the order total, and CastNormalUnit turns
 * stored milligrams back into the dish unit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.CommonModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class CheckoutService
    {
        /// <summary>
        /// 纠正当前订单为订单部分消费
        /// </summary>
        /// <param name="seatId"></param>
        /// <param name="orderid"></param>
        /// <returns></returns>
        public static bool CorrectCheckoutSubmit(string seatId, string orderid, out string error)
        {
            // The two values are placed in the query string as given, with no encoding.
            string parameterStr = string.Format("seat_id={0}&order_id={1}", seatId, orderid);
            string url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "Correct/correct");
            var json = HttpBaseHelper.Instance.GetRequestJObjectSync(url, parameterStr);
            // The server's "msg" is returned through error whatever the outcome, so callers can
            // show it on success or failure.
            error = json["msg"].ToString();
            return (bool)json["result"];
        }

        /// <summary>
        /// 会员卡还款
        /// </summary>
        /// <param name="payCode">预还款编码</param>
        /// <returns></returns>
        public static bool MemberPayBack(string payCode, out string error)
        {
            // The device GUID from the local config goes with the pay code, so the server knows
            // which terminal asked for the repayment.
            string parameterStr = string.Format("pay_code={0}&device_sid={1}", payCode, ConfigManager.Instance.Config.GUID);
            string url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMember/onMemberPayBack");
            var json = HttpBaseHelper.Instance.GetRequestJObjectSync(url, parameterStr);
            error = json["msg"].ToString();
            return (bool)json["result"];
        }

        /// <summary>
        /// 获取券的详细信息
        /// </summary>
        /// <returns></returns>
        public static VoucherModel GetVoucherList()
        {
            string urlStr = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CMerchantEventCashCoupons/items");

            JObject returnJson = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlStr, "");
            VoucherModel model = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<VoucherModel>(returnJson.ToString());
            // A reply that fails to convert, or has no Data, becomes an empty VoucherModel, so
            // callers always get an object back.
            if (model != null && model.Data != null)
            {
                return model;
            }
            else
            {
                return new VoucherModel();
            }
        }

        /// <summary>
        ///摇奖券
        /// </summary>
        public static bool SaveVoucherInfo(string paramss)
        {
            string urlStr = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CMerchantEventCashCoupons/save");

            // The caller supplies the whole query string. The result field is read as text and
            // parsed with Convert.ToBoolean.
            JObject returnJson = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(urlStr, paramss);
            // The returned bool is the server's "result" flag.
            return Convert.ToBoolean(returnJson["result"].ToString());
        }
        /// <summary>
        /// 通过接口获取结账信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramStr"></param>
        /// <returns></returns>
        public static CheckoutInitModel GetInitOrderInfo(string paramStr, string url)
        {
            // Any failure in the request, the JSON conversion or the mapping is logged and turned
            // into an empty CheckoutInitModel, so callers never see an exception from here.
            try
            {
                // The query string comes first and the URL second, the reverse of the order used
                // by HttpBaseHelper.
                var json = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(url, paramStr);

                CheckoutInitOrder infoModel = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<CheckoutInitOrder>(json.ToString());
                // Mapping runs only when Data.Out is present, because the other overload
                // dereferences Data.Out and its Total and Info without checks.
                if (infoModel != null && infoModel.Data != null && infoModel.Data.Out != null)
                {
                    return GetInitOrderInfo(infoModel);
                }
                else
                {
                    return new CheckoutInitModel();
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "结账数据", "");
                return new CheckoutInitModel();
            }
        }

        /// <summary>
        /// Maps each entry of Data.Out.Info to a CheckoutOrderModel. Its display rows go into
        /// GoodsInfo and its priced lines into ConsumeList. The summary fields come from
        /// Data.Out.Total, and TakeawayPrice and PackingCharges are overwritten per order, so after
        /// the loop TakeawayPrice reflects the last order.
        /// </summary>
        public static CheckoutInitModel GetInitOrderInfo(CheckoutInitOrder modelDto)
        {
            CheckoutInitModel comod = new CheckoutInitModel();

            comod.TotalAmount = modelDto.Data.Out.Total.TotalPrice;
            // Empty totals become empty strings. Non-empty service and give amounts get a label,
            // e.g. ServicePrice "5" becomes "服务费:5".
            comod.YiShouMoney = string.IsNullOrEmpty(modelDto.Data.Out.Total.YiShou) ? string.Empty : modelDto.Data.Out.Total.YiShou;
            comod.ServicePrice = string.IsNullOrEmpty(modelDto.Data.Out.Total.ServicePrice) ? "" : "服务费:" + modelDto.Data.Out.Total.ServicePrice;
            comod.GiveMoney = string.IsNullOrEmpty(modelDto.Data.Out.Total.GiveDiscount) ? "" : "赠送:" + modelDto.Data.Out.Total.GiveDiscount;
            foreach (var item in modelDto.Data.Out.Info)
            {

                if (item.Takeaway == null || string.IsNullOrEmpty(item.Takeaway.TakeawayPrice))
                {
                    comod.TakeawayPrice = string.Empty;
                }
                else
                {
                    double boxToal;
                    // An unparsable takeaway price leaves boxToal at 0. For example, "12.5" yields
                    // PackingCharges 12.5 and the text "打包费：12.50".
                    double.TryParse(item.Takeaway.TakeawayPrice, out boxToal);
                    comod.PackingCharges = boxToal;
                    comod.TakeawayPrice = "打包费：" + boxToal.ToString("N2");
                }

                // BoxPrice and DeliverPrice are cleared for every order and then set from its
                // takeaway data, if any.
                // IsTakeawayOrder below reads these shared fields.
                comod.BoxPrice = "";
                comod.DeliverPrice = "";
                if (item.Takeaway != null)
                {

                    if (!string.IsNullOrEmpty(item.Takeaway.TakeawayPrice))
                    {
                        comod.BoxPrice = item.Takeaway.TakeawayPrice;
                    }
                    if (!string.IsNullOrEmpty(item.Takeaway.DeliverPrice))
                    {
                        comod.DeliverPrice = item.Takeaway.DeliverPrice;
                    }
                }



                string seatNo;
                // The seat label prefers room and seat, then the snack serial, then empty. For
                // example, Room.Name "Hall" with Seat.No "3" gives "桌位号：Hall - 3".
                if (item.Room != null && item.Seat != null)
                {
                    seatNo = string.Format("桌位号：{0} - {1}", item.Room.Name, item.Seat.No);
                }
                else if (item.Snack != null)
                {
                    seatNo = string.Format("流水号：{0}", item.Snack.Serial);
                }
                else
                {
                    seatNo = string.Empty;
                }
                CheckoutOrderModel orderModel = new CheckoutOrderModel()
                {
                    SeatCode = seatNo,
                    OrderCode = item.Order.Sn,
                    OrderTime = item.Order.Created,
                    OrderMoney = string.IsNullOrEmpty(item.Order.TotalPrice) ? "0" : double.Parse(item.Order.TotalPrice).ToString("N2"),

                    BoxPrice = (string.IsNullOrEmpty(comod.BoxPrice) ? "0" : comod.BoxPrice),
                    DeliverPrice = (string.IsNullOrEmpty(comod.DeliverPrice) ? "" : comod.DeliverPrice),
                    CheckoutGiveMoney = string.IsNullOrEmpty(item.Order.GiveDiscount) ? "0" : item.Order.GiveDiscount,
                    CheckoutServicePrice = string.IsNullOrEmpty(item.Order.ServicePrice) ? "0" : item.Order.ServicePrice,
                    IsTakeawayOrder = !string.IsNullOrEmpty(comod.BoxPrice) || !string.IsNullOrEmpty(comod.DeliverPrice)
                };

                // Each goods category first adds a header row with the category name, its count
                // and its subtotal. For example, Name "Rice", Number "2", Price "12" gives "---
                // Rice2份,小计12.00 ---". The goods rows and their component rows follow.
                foreach (var subitem in item.GoodsInfo)
                {
                    double gPrice;
                    double.TryParse(subitem.Category.Price, out gPrice);

                    CheckoutOrderGoods carryFoodName = new CheckoutOrderGoods()
                    {
                        GoodsName = string.Format("--- {0}{1}份,小计{2} ---", subitem.Category.Name, subitem.Category.Number, gPrice.ToString("N2")),
                        GoodsQty = string.Empty,
                        GoodsPrice = string.Empty,
                        GoodsUnit = string.Empty,
                    };
                    orderModel.GoodsInfo.Add(carryFoodName);

                    foreach (var goodsitem in subitem.Goods)
                    {
                        CheckoutOrderGoods goodsitemModel = new CheckoutOrderGoods()
                        {
                            GoodsName = goodsitem.Name,
                            GoodsQty = goodsitem.Number,
                            GoodsPrice = string.Format("{0} {1}", goodsitem.Price, goodsitem.IsGive ? "赠" : ""),
                            GoodsUnit = goodsitem.Unit,
                        };

                        orderModel.GoodsInfo.Add(goodsitemModel);
                        // Unparsable price or count text becomes 0 in the ConsumeList entry. Only
                        // goods lines are added there, not category headers or components.
                        decimal itemPrice, itemCount;
                        decimal.TryParse(goodsitem.Price, out itemPrice);
                        decimal.TryParse(goodsitem.Number, out itemCount);
                        orderModel.ConsumeList.Add(new CheckoutConsumeItem { IsGift = goodsitem.IsGive ? 1 : 0, ItemPrice = itemPrice, ItemCount = itemCount });
                        // Components are shown as indented rows with no price and are not added to
                        // ConsumeList.
                        var newgoodsComs = from com in goodsitem.Component
                                           select new CheckoutOrderGoods()
                                           {
                                               GoodsName = "  -- " + com.Name,
                                               GoodsQty = com.Number,
                                               GoodsPrice = string.Empty,
                                               GoodsUnit = com.Unit,
                                           };
                        foreach (var newgoodsCom in newgoodsComs)
                        {
                            orderModel.GoodsInfo.Add(newgoodsCom);
                        }

                    }
                }
                comod.CheckoutOrderModel.Add(orderModel);
            }

            return comod;
        }



        /// <summary>
        /// 判断当前订单是否包含称重商品
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static bool HasWeightGoods(string orderId)
        {
            try
            {
                // Counts the order's non-deleted weighed lines whose weight is still 0. Any count
                // above zero means at least one dish still needs weighing.
                string sql = @"
SELECT COUNT(1) FROM c_order co INNER JOIN c_order_goods og ON co.id=og.order_id
 WHERE  co.id=@orderId AND og.weight=0 AND goods_type='is_weight' AND og.is_delete=0";
                MySqlParameter para = new MySqlParameter("@orderId", MySqlDbType.VarChar) { Value = orderId };
                object obj = MySqlHelper.ExecuteScalar(sql, para);
                return Convert.ToInt32(obj) > 0 ? true : false;
            }
            catch
            {
                // Any database error is reported as "no weighed goods".
                return false;
            }
        }

        /// <summary>
        /// 获取当前单子的明细
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static CheckoutDetail GetOrderDiscountDetail(int orderId)
        {
            try
            {
                // Selects the order's total and each discount column, one row by id.
                string sql = @"select total_price, fuck_price, discount, member_discount, give_discount, recharge_discount, ";
                sql += "point_discount,voucher_discount, feature_discount, other_discount, action_discount, cash_coupon from c_order where id=@OrderId limit 1;";
                MySqlParameter[] parameters = { 
                                            new MySqlParameter("@OrderId",MySqlDbType.Int32,12){ Value =orderId }
                                        };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), parameters);
                // When the table has no row, Rows[0] throws, and the catch below logs the error
                // and returns null.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    // Despite its name, rowNum walks the columns of the first row. Each DBNull
                    // value is replaced with 0 so DataConvert can fill numeric properties.
                    for (int rowNum = 0; rowNum < ds.Tables[0].Columns.Count; rowNum++)
                    {
                        if (ds.Tables[0].Rows[0][rowNum] != null && ds.Tables[0].Rows[0][rowNum].GetType().Name == "DBNull")
                        {
                            ds.Tables[0].Rows[0][rowNum] = 0;
                        }
                    }
                    return DataConvert<CheckoutDetail>.ToEntity(ds.Tables[0].Rows[0]);
                }
                return null;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return null;
            }
        }


        /// <summary>
        /// 获取当前订单下未称重的称重菜品
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <returns></returns>
        public static List<LorveZo.SqlServiceHelper.Model.WeightModel> GetNotWeightedGoods(string orderId)
        {
            try
            {
                // Uses the same filter as HasWeightGoods, joined to c_goods for the dish name and
                // unit. The unit drives the conversion below.
                string sql = @"
SELECT cg.name,og.price,
       og.weight,
       og.id,cg.unit,og.goods_id,og.kinds_id 
FROM c_order co INNER JOIN c_order_goods og ON co.id=og.order_id
INNER JOIN c_goods cg ON og.goods_id=cg.id
WHERE co.id=@orderId AND og.goods_type='is_weight' AND og.weight=0 AND og.is_delete=0;";
                MySqlParameter[] parameters = { new MySqlParameter("@orderId", MySqlDbType.VarChar) { Value = orderId } };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, parameters);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    List<WeightModel> weightModel = DataConvert<WeightModel>.ToList(ds.Tables[0]);
                    foreach (var item in weightModel)
                    {
                        // The stored milligram weight is rewritten in the dish's own unit, so
                        // callers work in that unit. Because of the filter, this is normally "0".
                        item.GoodsWeight = CastNormalUnit(item.GoodsWeight, item.Unit);
                    }
                    return weightModel;
                }
                // Returns null when no table comes back or on error, unlike GetWeightGoodsByApi,
                // which returns an empty list.
                return null;
            }
            catch (Exception ex)
            {
                LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddError(ex.Message, "结账获取称重菜品");
                return null;
            }
        }

        /// <summary>
        /// 接口获取未称重菜品
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<LorveZo.SqlServiceHelper.Model.WeightModel> GetWeightGoodsByApi(string orderId)
        {
            try
            {
                // Reads the order's goods from the server instead of the database.
                var json = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.ScreenGetCombineHistoryGood, string.Format("order_id={0}", orderId));

                WeightGoodsModel model = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<WeightGoodsModel>(json.ToString());
                if (model != null && model.Data != null && model.Data.Goods != null)
                {
                    List<WeightModel> weightList = new List<WeightModel>();
                    // Keeps only weighed goods whose weight is unparsable or not above zero. The
                    // weight text is copied as received, without CastNormalUnit.
                    foreach (var item in model.Data.Goods.Where(p => p.GoodsType == "is_weight"))
                    {
                        double goodsWeight;
                        double.TryParse(item.GoodsWeight, out goodsWeight);
                        if (goodsWeight <= 0)
                        {
                            weightList.Add(new WeightModel()
                            {
                                Id = item.Id,
                                GoodsId = item.GoodsId,
                                GoodsWeight = item.GoodsWeight,
                                Name = item.Name,
                                KindsId = item.KindsId,
                                Price = item.Price,
                                Unit = item.Unit
                            });
                        }
                    }
                    return weightList;
                }
                else
                {
                    return new List<WeightModel>();
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "结账数据", "");
                return new List<WeightModel>();
            }
        }
        /// <summary>
        /// 更新称重菜品
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="weightGoods"></param>
        public static bool UpdateGoodsWeight(string orderId, List<WeightModel> weightGoods)
        {
            try
            {
                // Builds one multi-statement batch. Each item's id is bound as @id0, @id1 and so
                // on. The milligram weight from CastMilligramUnit is written into the SQL text as
                // a number, e.g. 0.5 斤 becomes 250000.
                StringBuilder sb = new StringBuilder();
                List<MySqlParameter> parameters = new List<MySqlParameter>();
                int index = 0;
                foreach (var item in weightGoods)
                {
                    // The post-increment keeps the parameter names unique within the batch.
                    string idName = "@id" + index++;
                    sb.AppendFormat("UPDATE c_order_goods SET weight={0} WHERE id={1};", CastMilligramUnit(item.GoodsWeight, item.Unit), idName);
                    parameters.Add(new MySqlParameter(idName, MySqlDbType.VarChar) { Value = item.Id });
                }
                // Recomputes the order total from every line of the order that is not deleted.
                // Weighed lines count as stored
                // milligrams converted back to the dish unit times price, and other lines as
                // goods_num times price. A weighed line with an unknown unit adds 0.
                sb.Append(@"
UPDATE c_order cc
INNER JOIN (
	SELECT
		t.order_id,
		SUM(
			CASE t.goods_type
			WHEN 'is_weight' THEN
				t.weight * t.price
			ELSE
				t.goods_num * t.price
			END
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
		WHERE og.order_id = @orderId AND og.is_delete = 0
		) t
) t1 ON cc.id = t1.order_id
SET cc.total_price = t1.sum_money
WHERE 	id = @orderId;");
                // @orderId is shared by both the inner filter and the outer WHERE of the total
                // update.
                parameters.Add(new MySqlParameter("@orderId", MySqlDbType.VarChar) { Value = orderId });
                // The affected-row count covers the whole batch, so true means some row changed.
                // An empty weightGoods list still runs the total recomputation.
                int num = MySqlHelper.ExecuteNonQuery(sb.ToString(), parameters.ToArray());
                return num > 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("更新称重商品报错：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 根据传入菜谱的单位进行转换
        /// </summary>
        /// <param name="weight">重量单位是毫克</param>
        /// <param name="unit">要转换的单位</param>
        /// <returns></returns>
        public static string CastNormalUnit(string weight, string unit)
        {
            // An unparsable weight leaves gWeight at 0.
            double gWeight;
            double.TryParse(weight, out gWeight);


            double nWeight = 0;
            switch (unit)
            {
                case "克":
                    nWeight = gWeight / 1000;
                    break;
                case "两":
                    nWeight = gWeight / 1000 / 50;
                    break;
                case "斤":
                    nWeight = gWeight / 1000 / 500;
                    break;
                case "公斤":
                    nWeight = gWeight / 1000 / 1000;
                    break;
                default:
                    break;
            }
            // The stored weight is in milligrams and the result is in the dish unit, with up to
            // two decimals and trailing zeros dropped. E.g. 250000 with 斤 gives 0.50, shown as
            // "0.5", and 2000000 with 克 gives "2000". An unknown unit or an
            // unparsable weight gives 0.
            return nWeight.ToString("0.##");
        }

        /// <summary>
        /// 传入当前菜品的单位进行转换为毫克
        /// </summary>
        /// <param name="weight">等待转换的重量</param>
        /// <param name="unit">等待转换的单位</param>
        /// <returns></returns>
        public static double CastMilligramUnit(string weight, string unit)
        {
            // This is the inverse of CastNormalUnit. For example, "2" with 两 gives 2 × 1000 × 50 =
            // 100000 milligrams, and "1.5" with 公斤 gives 1500000. An unknown unit or unparsable
            // text gives 0.
            double gWeight;
            double.TryParse(weight, out gWeight);
            double nWeight = 0;
            switch (unit)
            {
                case "克":
                    nWeight = gWeight * 1000;
                    break;
                case "两":
                    nWeight = gWeight * 1000 * 50;
                    break;
                case "斤":
                    nWeight = gWeight * 1000 * 500;
                    break;
                case "公斤":
                    nWeight = gWeight * 1000 * 1000;
                    break;
                default:
                    break;
            }
            // The result is a double with no rounding. UpdateGoodsWeight writes it into the SQL
            // text.
            return nWeight;
        }

    }
}
