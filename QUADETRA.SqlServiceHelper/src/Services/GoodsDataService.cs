/*
 * Reads and writes goods data for a point-of-sale client, mostly through MySqlHelper queries on
 * c_goods and its related tables, with one lookup made over HTTP. The queries that list goods
 * share one column layout, in which stock comes from an optional f_c_goods_sale row. SellOff,
 * DeleteSellOff and ClearAllSellOff write that table, and the list queries turn it into the total,
 * join_store and has_disabled columns. CacheAllGoods and GetAllGoods keep a caller-owned list and
 * SystemValue.AllGoodsModels in step with the database, refetching when the row count changes. The
 * other methods look up categories, kinds, remarks, members, set components and reasons, compute
 * totals from text-valued order lines, and record kitchen print status.
 */
using DtoMapDtoModel;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// Holds no instance state; every member except GetRemarkByGoodsId is static, so only that
    /// method needs an instance.
    /// </summary>
    public class GoodsDataService
    {
        #region 变量声明
        /// <summary>
        /// Uses the same join and is_del filter as HallGoodsSql, so this count equals the number of
        /// rows HallGoodsSql returns; CacheAllGoods relies on that equality to decide whether a
        /// cached hall list is stale. Goods whose category_id has no c_goods_category row are left
        /// out of both, because of the INNER JOIN.
        /// </summary>
        private const string HallGoodsCountSql = @"SELECT COUNT(1) AS Count FROM c_goods cg
                                        INNER JOIN c_goods_category cgc ON cg.category_id=cgc.id
                                        WHERE cg.is_del = 0 ;";
        /// <summary>
        /// Takeout counterpart of HallGoodsCountSql: it adds allow_take_out=1 exactly as
        /// TakeoutGoodsSql does, so the two stay comparable in CacheAllGoods.
        /// </summary>
        private const string TakeoutGoodsCountSql = @"
    SELECT COUNT(1) AS Count
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    WHERE CG.allow_take_out=1 AND CG.is_del = 0;";

        /// <summary>
        /// 大厅的所有商品
        /// </summary>
        private const string HallGoodsSql = @"
    SELECT CG.id,
       CG.name,
       CG.category_id,
       CASE WHEN ISNULL(FS.remain_number) THEN 0
           ELSE FS.remain_number
       END as total,
       CG.cost,
       CG.sell_price,
       CG.unit,
       CG.good_sn,
      /* CG.join_store,*/
       CG.pynumber,
       CG.good_sort,
       CG.detail,
       CG.has_component,
       CG.goods_type,
       CG.is_temp_goods,
       cgc.name as category_name,
       cgc.kitchen_sort,
Case when ISNULL(FS.id) then false else true END AS join_store,
       CASE
           WHEN ISNULL(FS.remain_number)
                OR FS.remain_number>0 THEN 0
           ELSE 1
       END AS has_disabled
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    LEFT JOIN f_c_goods_sale FS ON FS.goods_id=CG.id
    WHERE CG.is_del = 0
    ORDER BY CG.good_sort ASC, CG.id ASC";

        /// <summary>
        /// Shares its column layout with HallGoodsSql, HallCategoryGoodsSql, TakeoutGoodsSql and
        /// GoodsSql. total is remain_number, or 0 when no f_c_goods_sale row exists; join_store is
        /// true only when such a row exists; has_disabled is 1 only when a row exists and
        /// remain_number is 0 or less. For example, no sale row gives total 0, join_store false,
        /// has_disabled 0, while a row with remain_number 0 gives has_disabled 1. This variant
        /// filters is_del = 1 and takes the id through {0}, which GetGoodSetModel fills with a
        /// parameter name.
        /// </summary>
        private const string HallGoodsSetSql = @"
    SELECT CG.id,
       CG.name,
       CG.category_id,
       CASE WHEN ISNULL(FS.remain_number) THEN 0
           ELSE FS.remain_number
       END as total,
       CG.cost,
       CG.sell_price,
       CG.unit,
       CG.good_sn,
      /* CG.join_store,*/
       CG.pynumber,
       CG.good_sort,
       CG.detail,
       CG.has_component,
       CG.goods_type,
       CG.is_temp_goods,
       cgc.name as category_name,
Case when ISNULL(FS.id) then false else true END AS join_store,
       CASE
           WHEN ISNULL(FS.remain_number)
                OR FS.remain_number>0 THEN 0
           ELSE 1
       END AS has_disabled
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    LEFT JOIN f_c_goods_sale FS ON FS.goods_id=CG.id
    WHERE CG.is_del = 1 and CG.id={0}
    ORDER BY CG.good_sort ASC, CG.id ASC";

        /// <summary>
        /// 大厅某类别下的商品
        /// </summary>
        private const string HallCategoryGoodsSql = @"
    SELECT CG.id,
       CG.name,
       CG.category_id,
       CASE WHEN ISNULL(FS.remain_number) THEN 0
           ELSE FS.remain_number
       END as total,
       CG.cost,
       CG.sell_price,
       CG.unit,
       CG.good_sn,
       /*CG.join_store,*/
       CG.pynumber,
       CG.good_sort,
       CG.detail,
       CG.has_component,
       CG.goods_type,
       CG.is_temp_goods,
Case when ISNULL(FS.id) then false else true END AS join_store,
       CASE
           WHEN ISNULL(FS.remain_number)
                OR FS.remain_number>0 THEN 0
           ELSE 1
       END AS has_disabled
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    LEFT JOIN f_c_goods_sale FS ON FS.goods_id=CG.id
    WHERE cgc.id=@CategoryId AND CG.is_del = 0
    ORDER BY CG.good_sort ASC, CG.id ASC";
        /// <summary>
        /// 参与外卖的商品
        /// </summary>
        private const string TakeoutGoodsSql = @"
    SELECT CG.id,
       CG.name,
       CG.category_id,
       CASE WHEN ISNULL(FS.remain_number) THEN 0
           ELSE FS.remain_number
       END as total,
       CG.cost,
       CG.sell_price,
       CG.unit,
       CG.good_sn,
       /*CG.join_store,*/
       CG.pynumber,
       CG.good_sort,
       CG.detail,
       CG.has_component,
       CG.goods_type,
       CG.is_temp_goods,
       cgc.name as category_name,
       cgc.kitchen_sort,
Case when ISNULL(FS.id) then false else true END AS join_store,
       CASE
           WHEN ISNULL(FS.remain_number)
                OR FS.remain_number>0 THEN 0
           ELSE 1
       END AS has_disabled
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    LEFT JOIN f_c_goods_sale FS ON FS.goods_id=CG.id
    WHERE CG.allow_take_out=1 AND CG.is_del = 0
    ORDER BY CG.good_sort ASC, CG.id ASC";

        /// <summary>
        /// Returns three single-value rows in fixed order: the kind count, the remark count, then
        /// the component-choice count for one goods id. GetKindsAndRemarkCount reads them by
        /// position, so reordering the UNION ALL branches would swap the tuple items.
        /// </summary>
        const string CmdText = @"SELECT COUNT(1) FROM c_goods_kinds WHERE goods_id = @goods_id
UNION ALL 
SELECT COUNT(1) FROM c_goods_remark WHERE goods_id=@goods_id
UNION ALL
SELECT COUNT(1) FROM C_Goods_Component_Choose WHERE good_id=@goods_id";

        /// <summary>
        /// 商品,库存,可销售
        /// </summary>
        private const string GoodsSql = @"
    SELECT CG.id,
       CG.name,
       CG.category_id,
       CASE WHEN ISNULL(FS.remain_number) THEN 0
           ELSE FS.remain_number
       END as total,
       CG.cost,
       CG.sell_price,
       CG.unit,
       CG.good_sn,
      /* CG.join_store,*/
       CG.pynumber,
       CG.good_sort,
       CG.detail,
       CG.has_component,
       CG.goods_type,
       CG.is_temp_goods,
Case when ISNULL(FS.id) then false else true END AS join_store,
       CASE
           WHEN ISNULL(FS.remain_number)
                OR FS.remain_number>0 THEN 0
           ELSE 1
       END AS has_disabled
    FROM c_goods AS CG
    INNER JOIN c_goods_category cgc ON CG.category_id=cgc.id
    LEFT JOIN f_c_goods_sale FS ON FS.goods_id=CG.id
    WHERE CG.is_del = 0 and CG.id={0}{1}
    ORDER BY CG.good_sort ASC, CG.id ASC";
        #endregion

        /// <summary>
        /// 查询有效的商品 //APIMALL
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static List<string> GetGoodsEnabledByIds(IEnumerable<string> ids)
        {
            // Sends the ids as one bracketed list, e.g. ids 5, 6 and 7 become the argument text
            // ids=[5,6,7]; an empty sequence sends ids=[].
            var requestResult = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.UrlBasePath + "FCGoodsSale/searchDisabled ",
                "ids=[" + string.Join(",", ids) + "]");
            // A missing response, missing data or a false result all yield an empty list, so
            // callers cannot tell a failed request from a request that matched nothing.
            if (requestResult == null || requestResult["data"] == null || !(bool)requestResult["result"])
                return new List<string>();
            // Expects data to be a JSON object mapping each goods id to a flag string, e.g.
            // {"5":"1","6":"0"}.
            var resultData = JsonConvert.DeserializeObject<Dictionary<string, string>>(requestResult["data"].ToString());
            // Keeps only the keys whose flag is exactly "1"; with the example above the result is
            // ["5"].
            return resultData.Where(item => item.Value.Equals("1")).Select(s => s.Key).ToList();
        }

        /// <summary>
        /// 获取单个商品的口味对象
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static List<GoodsKindModel> GetKindsByGoodsId(int goodsId)
        {
            // Reads every kind row for one goods id; an empty result gives an empty list, not
            // null.
            string hcmdText = "SELECT id,sub_code,price,number,attr_name,goods_id FROM c_goods_kinds where goods_id=@goods_id;";
            MySqlParameter hparm = new MySqlParameter("@goods_id", MySqlDbType.Int32) { Value = goodsId };
            // Unlike most methods here, this call has no try block, so a database error propagates
            // to the caller.
            DataSet hds = MySqlHelper.ExecuteDataSet(hcmdText, hparm);
            if (hds.Tables.Count > 0)
            {
                // DataConvert maps the table's rows onto GoodsKindModel instances, so the selected
                // column names have to match what that mapper expects.
                return DataConvert<GoodsKindModel>.ToList(hds.Tables[0]);
            }
            return new List<GoodsKindModel>();
        }

        /// <summary>
        /// 查询仓库菜品信息
        /// </summary>
        /// <returns></returns>
        public static List<SearchStoreFood> GetSearchStoreFoods(string pattern)
        {
            try
            {
                // Builds a search over goods usable for stock entry: one row per goods-kind pair,
                // with the unit name joined in.
                string sql = "SELECT g.`name` as goodName, k.attr_name kindName, ";
                // concat_ws skips NULL arguments, so a goods item without a kind gets a full name
                // equal to its plain name instead of NULL.
                sql += " concat_ws('',g.`name`,k.attr_name) as fullName, ";
                sql += " u.`name` unitName, g.id goodId, k.id kindId, u.id unitId ";
                sql += " FROM c_goods AS g ";
                // LEFT JOINs keep goods that have no kinds or no unit; such goods produce one row
                // with empty kind or unit fields.
                sql += " LEFT JOIN c_goods_kinds AS k ON g.id = k.goods_id ";
                sql += " LEFT JOIN c_merchant_unit AS u ON g.unit_id = u.id ";
                // Excludes weighed goods, goods with components and temporary goods, and matches
                // the pattern against either the name or pynumber.
                sql += " WHERE g.is_del=0 and g.goods_type<>'is_weight' and g.has_component=0 and g.is_temp_goods=0 and (g.`name` LIKE @Pattern or g.pynumber LIKE @Pattern); ";

                // Appending % makes this a prefix search: pattern "ab" matches values starting
                // with "ab". The same parameter feeds both LIKE clauses.
                MySqlParameter pattrenParm = new MySqlParameter("@Pattern", MySqlDbType.String) { Value = pattern + "%" };

                List<SearchStoreFood> list = new List<SearchStoreFood>();
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), pattrenParm);
                // Any result other than exactly one table leaves the list empty; an exception
                // returns null instead, so callers see null only on failure.
                if (ds != null && ds.Tables != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var ssf = new SearchStoreFood();
                        ssf.GoodName = row["goodName"].ToString();
                        ssf.KindName = row["kindName"].ToString();
                        ssf.FullName = row["fullName"].ToString();
                        ssf.UnitName = row["unitName"].ToString();
                        ssf.GoodId = row["goodId"].ToString();
                        ssf.KindId = row["kindId"].ToString();
                        // A NULL unit id from the LEFT JOIN turns into an empty string, which is
                        // mapped to 0 rather than parsed.
                        ssf.UnitId = string.IsNullOrEmpty(row["unitId"].ToString()) ? 0 : int.Parse(row["unitId"].ToString());

                        list.Add(ssf);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <returns></returns>
        public static List<SearchMemInfo> GetSearchMemInfos(string pattern)
        {
            try
            {
                // Prefix-matches the pattern against member sid or mobile and returns only rows
                // with active=0.
                string sql = "select id, sid, `name`, mobile from c_member where active=0 and (sid like @Pattern or mobile like @Pattern);";
                // Trailing % gives prefix matching, as in GetSearchStoreFoods.
                MySqlParameter pattrenParm = new MySqlParameter("@Pattern", MySqlDbType.String) { Value = pattern + "%" };
                List<SearchMemInfo> list = new List<SearchMemInfo>();
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), pattrenParm);
                // Returns an empty list when the query gives anything but one table, and null when
                // an exception is thrown, including an int.Parse failure on id.
                if (ds != null && ds.Tables != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var ssf = new SearchMemInfo();
                        ssf.Id = int.Parse(row["id"].ToString());
                        ssf.Sid = row["sid"].ToString();
                        ssf.Name = row["name"].ToString();
                        ssf.Mobile = row["mobile"].ToString();
                        list.Add(ssf);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <returns></returns>
        public static SearchMemInfo GetSearchMemInfo(string memSidOrMobile)
        {
            try
            {
                // Exact match on sid or mobile; LIMIT 1 means that if one member's sid equals
                // another's mobile, only the first row the server returns is used.
                string sql = "select id, sid, `name`, mobile from c_member where sid = @Pattern or mobile = @Pattern limit 1;";
                MySqlParameter pattrenParm = new MySqlParameter("@Pattern", MySqlDbType.String) { Value = memSidOrMobile };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), pattrenParm);
                if (ds != null && ds.Tables != null && ds.Tables.Count == 1)
                {
                    // The loop returns on its first row, so it behaves as a read of the single row
                    // or falls through when there are none.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var ssf = new SearchMemInfo();
                        ssf.Id = int.Parse(row["id"].ToString());
                        ssf.Sid = row["sid"].ToString();
                        ssf.Name = row["name"].ToString();
                        ssf.Mobile = row["mobile"].ToString();
                        return ssf;
                    }
                }

                // Null covers both no matching member and an unexpected table count; the catch
                // also returns null on errors.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取商品口味名称
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="kindId"></param>
        /// <returns></returns>
        public static string GetKindName(int goodsId, int kindId)
        {
            // Both ids must match, so a kind id that belongs to a different goods item yields no
            // name.
            string cmdText = "SELECT attr_name FROM c_goods_kinds where id=@KindId and goods_id=@GoodsId ;";
            MySqlParameter[] parameters = { new MySqlParameter("@GoodsId", MySqlDbType.Int32) { Value = goodsId }, new MySqlParameter("@KindId", MySqlDbType.Int32) { Value = kindId } };
            object obj = MySqlHelper.ExecuteScalar(cmdText, parameters);
            // A null scalar or empty attr_name yields an empty string; otherwise the name is
            // wrapped in parentheses, e.g. X becomes (X), ready to append to a goods name.
            if (obj != null && obj.ToString().Length > 0)
            {
                return string.Format("({0})", obj.ToString());
            }
            return "";
        }

        /// <summary>
        /// 获取单个商品的备注对象
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public List<GoodsRemarkModel> GetRemarkByGoodsId(int goodsId)
        {
            // Instance counterpart of GetKindsByGoodsId for c_goods_remark rows; it behaves the
            // same on empty results and does not catch errors.
            string hcmdText = "SELECT id,goods_id,name,group_name,remark_id FROM c_goods_remark where goods_id=@goods_id;";
            MySqlParameter hparm = new MySqlParameter("@goods_id", MySqlDbType.Int32) { Value = goodsId };
            DataSet hds = MySqlHelper.ExecuteDataSet(hcmdText, hparm);
            if (hds.Tables.Count > 0)
            {
                return DataConvert<GoodsRemarkModel>.ToList(hds.Tables[0]);
            }
            return new List<GoodsRemarkModel>();
        }

        //获取商品有无口味，备注，组合商品数量
        public static Tuple<int, int, int> GetKindsAndRemarkCount(int goodsId)
        {
            // Default result (0, 0, 0), returned when the reader is null or any exception occurs.
            Tuple<int, int, int> tuple = new Tuple<int, int, int>(0, 0, 0);
            try
            {
                MySqlParameter hparm = new MySqlParameter("@goods_id", MySqlDbType.Int32) { Value = goodsId };
                MySqlDataReader hr = MySqlHelper.ExecuteReader(CmdText, hparm);
                if (hr == null) return tuple;
                // One slot per UNION ALL branch of CmdText, filled in row order: kinds, remarks,
                // component choices.
                int[] hindex = new int[3];
                int hi = 0;
                while (hr.Read())
                {
                    // Each row carries its count in column 0; Convert handles the numeric type the
                    // driver returns for COUNT.
                    hindex[hi] = System.Convert.ToInt32(hr[0]);
                    hi++;
                }
                // Closes the reader only on the success path; the catch returns without closing
                // it.
                hr.Close();
                // A caller can test Item1 > 0 for kinds, Item2 > 0 for remarks and Item3 > 0 for
                // component choices.
                return new Tuple<int, int, int>(hindex[0], hindex[1], hindex[2]);
            }
            catch
            {
                return tuple;
            }
        }

        /// <summary>
        /// 获取商品分类
        /// </summary>
        /// <returns></returns>
        public static List<GoodsCategoryModel> GetGoodsCategory()
        {
            List<GoodsCategoryModel> list = new List<GoodsCategoryModel>();
            try
            {
                // ShowedCategories from the config restricts which categories are listed; an empty
                // value means no restriction.
                string hshowedCategories = ConfigManager.Instance.Config.ShowedCategories;
                string htemp = "";
                if (!string.IsNullOrEmpty(hshowedCategories))
                {
                    // The value is formatted straight into SQL, so only digits, commas and
                    // whitespace are accepted; "none" or any other text is replaced by 0, giving
                    // IN (0).
                    if (hshowedCategories == "none" || !Regex.IsMatch(hshowedCategories, @"^[\d,\s]+$"))
                    {
                        hshowedCategories = "0";
                    }

                    // For example, a config value of "3, 7" produces AND c.id IN (3, 7).
                    htemp = string.Format("AND c.id IN ({0})", hshowedCategories);
                }

                var htext = string.Format("SELECT c.id,c.name,c.kitchen_sort FROM c_goods_category c WHERE c.is_del=0 {0} ORDER BY c.sort;", htemp);
                DataSet hdataSet = MySqlHelper.ExecuteDataSet(htext);
                // Indexes Tables[0] without checking the count; an exception there is caught below
                // and returns the list as it stands.
                list = DataConvert<GoodsCategoryModel>.ToList(hdataSet.Tables[0]);
                // The catch-all entry with Id 0 is added at the end and only when at least one
                // real category was found, so an empty result stays empty.
                if (list.Any())
                {
                    list.Add(new GoodsCategoryModel()
                    {
                        Id = 0,
                        Name = "全部",
                        Kitchen_Sort = 0
                    });
                }
                return list;
            }
            catch
            {
                return list;
            }
        }

        /// <summary>
        /// cache all goods
        /// </summary>
        /// <param name="cacheGoods"></param>
        /// <param name="forceCache"></param>
        public static void CacheAllGoods(ref List<GoodsModel> cacheGoods, bool forceCache, bool isTakeout)
        {
            try
            {
                // forceCache skips the count comparison and always reloads.
                if (forceCache)
                {
                    cacheGoods = GetAllGoods(isTakeout);
                    return;
                }
                // Counts rows with the count query matching the list query, so a count equal to
                // cacheGoods.Count means the cache is kept. A change that leaves the count
                // unchanged, such as a price edit, is not picked up without forceCache.
                int recordCount = Convert.ToInt32(MySqlHelper.ExecuteScalar(isTakeout ? TakeoutGoodsCountSql : HallGoodsCountSql));
                // cacheGoods must not be null here, because Count is read before any reload.
                if (recordCount == cacheGoods.Count) return;
                cacheGoods = GetAllGoods(isTakeout);
            }
            catch (MySqlException)
            {
                // Only MySqlException is caught, and it replaces the cache with an empty list;
                // other exceptions propagate to the caller.
                cacheGoods = new List<GoodsModel>();
            }
        }

        /// <summary>
        /// 计算大厅商品数量
        /// </summary>
        public static void CalcHallGoodsCount()
        {
            try
            {
                // Stores the hall goods count globally; on failure the error is logged and the
                // previous value stays in place.
                SystemValue.HallGoodsCount = Convert.ToInt32(MySqlHelper.ExecuteScalar(HallGoodsCountSql));
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("CalcHallGoodsCount(): " + ex.Message);
            }
        }

        public static GoodsModel GetGoodSetModel(string goodId)
        {
            MySqlParameter goodIdParm = new MySqlParameter("@GoodsId", MySqlDbType.String) { Value = goodId };
            // string.Format puts the parameter name into the {0} slot of HallGoodsSetSql, so the
            // id is still sent as a bound parameter.
            var ds = MySqlHelper.ExecuteDataSet(string.Format(HallGoodsSetSql, "@GoodsId"), goodIdParm);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                var goodsList = DataConvert<GoodsModel>.ToList(ds.Tables[0]);

                // Returns the first row or null when none matches; a missing table also yields
                // null.
                return (goodsList != null && goodsList.Any())
                    ? goodsList[0]
                    : null;
            }

            return null;
        }

        /// <summary>
        /// 获取所有商品信息
        /// </summary>
        /// <returns></returns>
        public static List<GoodsModel> GetAllGoods(bool isTakeout)
        {
            // Clears the shared hall list first, so it stays null if the query returns no table,
            // and takeout calls always leave it null.
            SystemValue.AllGoodsModels = null;
            // isTakeout selects TakeoutGoodsSql, which adds allow_take_out=1; both sort by
            // good_sort, then id.
            var ds = MySqlHelper.ExecuteDataSet(isTakeout ? TakeoutGoodsSql : HallGoodsSql);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                var goodsList = DataConvert<GoodsModel>.ToList(ds.Tables[0]);
                // Only the hall list is published to SystemValue.AllGoodsModels; the takeout list
                // is returned to the caller alone.
                if (!isTakeout)
                {
                    SystemValue.AllGoodsModels = goodsList;
                }
                return goodsList;
            }

            return new List<GoodsModel>();
        }

        /// <summary>
        /// 获取某分类下的商品信息
        /// </summary>
        /// <returns></returns>
        public static List<GoodsModel> GetGoodsByCategoryId(string categoryId)
        {
            // The string id is sent as an Int32 parameter, and the driver converts it when the
            // command runs; HallCategoryGoodsSql returns rows without category_name.
            MySqlParameter catIdParm = new MySqlParameter("@CategoryId", MySqlDbType.Int32) { Value = categoryId };
            var ds = MySqlHelper.ExecuteDataSet(HallCategoryGoodsSql, catIdParm);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                return DataConvert<GoodsModel>.ToList(ds.Tables[0]);
            }

            return new List<GoodsModel>();
        }

        /// <summary>
        /// 获取多个分类下的商品名字和分类名字
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static List<GoodsModel> GetGoodsNameByCategoryId(List<int> ids)
        {
            // ids is a list of ints, so the joined text holds only numbers and commas, e.g. [2, 5]
            // becomes IN(2,5).
            var strIds = string.Join(",", ids);
            // Selects only the goods name and category name, so other GoodsModel fields keep the
            // defaults DataConvert gives them. The filter on gc.id means the LEFT JOIN keeps only
            // goods that have a category.
            var sql = $@"select g.`name`,gc.`name` as category_name from c_goods g
LEFT JOIN c_goods_category gc on gc.id = g.category_id
WHERE gc.id in({strIds})";

            var ds = MySqlHelper.ExecuteDataSet(sql);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                return DataConvert<GoodsModel>.ToList(ds.Tables[0]);
            }

            return new List<GoodsModel>();
        }

        /// <summary>
        /// 根据商品id获取菜品详情
        /// </summary>
        /// <param name="goodId"></param>
        /// <returns></returns>
        public static GoodsModel GetGoodById(string goodId, bool isTakeout)
        {
            MySqlParameter goodIdParm = new MySqlParameter("@GoodsId", MySqlDbType.String) { Value = goodId };
            // Fills {0} with the parameter name and {1} with an allow_take_out filter for takeout,
            // or with nothing for the hall. A goods item not enabled for takeout therefore returns
            // null when isTakeout is true.
            var ds = MySqlHelper.ExecuteDataSet(string.Format(GoodsSql, "@GoodsId", isTakeout ? " and CG.allow_take_out = 1" : ""), goodIdParm);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                var tmpList = DataConvert<GoodsModel>.ToList(ds.Tables[0]);
                if (tmpList != null)
                {
                    // FirstOrDefault gives null when no row matched, the same as when no table is
                    // returned.
                    return tmpList.FirstOrDefault();
                }
            }

            return null;
        }

        /// <summary>
        /// 根据商品id获取分类id和分类名称
        /// </summary>
        /// <param name="good_id"></param>
        /// <returns></returns>
        public static Tuple<int, string> GetCategoryIdName(string good_id)
        {
            // The subquery resolves the goods item's category_id; if the goods id does not exist,
            // the outer query matches no row.
            const string categoryCmdText = @"select id, `name` from c_goods_category where id=(select category_id from c_goods where id=@GoodsId limit 1);";
            // int.Parse runs outside any try block, so a non-numeric good_id throws to the caller.
            MySqlParameter[] parameters = { new MySqlParameter("@GoodsId", MySqlDbType.Int32) { Value = int.Parse(good_id) } };
            var ds = MySqlHelper.ExecuteDataSet(categoryCmdText.ToString(), parameters);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    return new Tuple<int, string>(int.Parse(row[0].ToString()), row[1].ToString());
                }
            }

            // (0, "") signals that no category was found.
            return new Tuple<int, string>(0, "");
        }

        public static FoodCGoodDTO GetCGodsDetails(string good_id)
        {
            try
            {
                // Reads only the type, serial number and pynumber of one goods item into a
                // FoodCGoodDTO.
                const string categoryCmdText = "select goods_type, good_sn, pynumber from c_goods where id =@GoodsId limit 1";
                MySqlParameter[] parameters = { new MySqlParameter("@GoodsId", MySqlDbType.Int32) { Value = int.Parse(good_id) } };
                var ds = MySqlHelper.ExecuteDataSet(categoryCmdText.ToString(), parameters);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        return new FoodCGoodDTO()
                        {
                            Goods_type = row["goods_type"].ToString(),
                            GoodSn = row["good_sn"].ToString(),
                            Pynumber = row["pynumber"].ToString()
                        };
                    }
                }
                // Null means no row; exceptions, including a non-numeric id, are logged and also
                // return null.
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message ?? "");
                return null;
            }
        }

        /// <summary>
        /// 根据分类id,获取分类名称
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public static string GetCategoryName(string categoryId)
        {
            const string categoryCmdText = @"select `name` from c_goods_category where id=@CategoryId;";
            // int.Parse throws on a non-numeric id, and nothing here catches it.
            MySqlParameter[] parameters = { new MySqlParameter("@CategoryId", MySqlDbType.Int32) { Value = int.Parse(categoryId) } };
            var obj = MySqlHelper.ExecuteScalar(categoryCmdText, parameters);
            // Returns the name when the scalar is non-null, otherwise null.
            if (obj != null)
            {
                return obj.ToString();
            }

            return null;
        }

        /// <summary>
        /// 计算消费金额
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static decimal CalculateTotalPrice(List<HistoryGoodDTO> goods, bool checkDiff = false)
        {
            // Sums normal and weighed lines separately, then adds the two subtotals.
            decimal totalPrice = 0,
                weighingGoodTotalPrice = 0;
            foreach (HistoryGoodDTO item in goods)
            {
                // Number, Price and Weight are strings parsed with the current culture; a
                // non-numeric value throws, since nothing here catches.
                int count = int.Parse(item.Number);
                decimal price = decimal.Parse(item.Price);
                if (checkDiff)
                {
                    // With checkDiff the result is the difference between list price and
                    // CustomPrice rather than the charge. For example, Number "2", Price "10" and
                    // CustomPrice 8 give 2 * (10 - 8) = 4.
                    price -= item.CustomPrice;
                }
                // Weighed goods multiply by weight as well. For example, Number "1", Price "30"
                // and Weight "0.5" give 15; a normal line with Number "3" and Price "12" gives 36.
                if (item.Goods_type == "is_weight")
                {
                    decimal weight = decimal.Parse(item.Weight);
                    weighingGoodTotalPrice += count * price * weight;
                }
                else
                {
                    totalPrice += count * price;
                }
            }

            return totalPrice + weighingGoodTotalPrice;
        }

        /// <summary>
        /// Same calculation as the HistoryGoodDTO overload, without the checkDiff option.
        /// </summary>
        public static decimal CalculateTotalPrice(List<HistoryGoodDTOViewModel> goods)
        {
            decimal totalPrice = 0,
                weighingGoodTotalPrice = 0;
            foreach (HistoryGoodDTOViewModel item in goods)
            {
                int count = int.Parse(item.Number);
                decimal price = decimal.Parse(item.Price);
                if (item.Goods_type == "is_weight")
                {
                    decimal weight = decimal.Parse(item.Weight);
                    weighingGoodTotalPrice += count * price * weight;
                }
                else
                {
                    totalPrice += count * price;
                }
            }

            return totalPrice + weighingGoodTotalPrice;
        }

        /// <summary>
        /// 计算一件商品的总额
        /// </summary>
        /// <param name="it"></param>
        /// <returns></returns>
        public static decimal CalcSingleGoodPrice(HistoryGoodDTO it)
        {
            // Computes one line with the same formula as CalculateTotalPrice: count times price,
            // times weight for is_weight goods.
            int count = int.Parse(it.Number);
            decimal price = decimal.Parse(it.Price);
            if (it.Goods_type == "is_weight")
            {
                decimal weight = decimal.Parse(it.Weight);
                return count * price * weight;
            }

            return count * price;
        }

        /// <summary>
        /// 单品售罄
        /// </summary>
        /// <param name="fc_id"></param>
        /// <param name="goodsId"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool SellOff(string fc_id, int goodsId, int number)
        {
            try
            {
                // Chooses between updating an existing stock row and inserting a new one, based on
                // fc_id.
                MySqlParameter[] parameterstemp = null;
                string sqlText = "";

                // A non-empty fc_id other than "0" names an existing f_c_goods_sale row; both its
                // number and remain_number are reset to the given value.
                if (!string.IsNullOrEmpty(fc_id) && fc_id != "0")
                {
                    sqlText = @"update f_c_goods_sale fc set fc.number=@number,fc.remain_number=@number where fc.id=@fc_id;";
                    parameterstemp = new MySqlParameter[] {
                                                  new MySqlParameter("@number",MySqlDbType.Int32){Value=number},
                                                  new MySqlParameter("@fc_id",MySqlDbType.String){Value=fc_id},
                                               };
                }
                else
                {
                    // Without an existing row, a new one is created with sale_type "count" and
                    // number, remain_number and back_num all set to the given value. Passing
                    // number 0 makes the list queries report has_disabled 1, marking the goods
                    // item as sold out.
                    sqlText = @"insert into f_c_goods_sale(goods_id,sale_type,number,remain_number,updated,back_num,is_serve)
                    values(@goods_id,@sale_type,@number,@remain_number,@updated,@back_num,@is_serve)";
                    MySqlParameter[] parameters = {
                                                  new MySqlParameter("@goods_id",MySqlDbType.Int32){Value=goodsId},
                                                  new MySqlParameter("@sale_type",MySqlDbType.String){Value="count"},//库存方式
                                                  new MySqlParameter("@number",MySqlDbType.Int32){Value=number}, //库存/次
                                                  new MySqlParameter("@remain_number",MySqlDbType.Int32){Value=number},//今天剩余
                                                  new MySqlParameter("@updated",MySqlDbType.Int32){Value=DatetimeHelper.ConvertDateTimeInt(DateTime.Now)},
                                                  new MySqlParameter("@back_num",MySqlDbType.Int32){Value=number},
                                                  new MySqlParameter("@is_serve",MySqlDbType.Int32){Value=0},
                                               };
                    parameterstemp = parameters;
                }
                // Whichever branch ran, its SQL and parameters are sent in a single call.
                int result = MySqlHelper.ExecuteNonQuery(sqlText, parameterstemp);

                // Any non-negative affected count counts as success, including 0 when no row with
                // that fc_id exists.
                return result >= 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "SellOff", "");
                return false;
            }
        }

        /// <summary>
        /// 删除商品售罄记录
        /// </summary>
        /// <param name="fc_id"></param>
        /// <returns></returns>
        public static bool DeleteSellOff(string fc_id)
        {
            try
            {
                // Removing the stock row makes the list queries report join_store false, total 0
                // and has_disabled 0 for that goods item.
                string sqlText = @"delete from f_c_goods_sale where id=@fc_id;";
                MySqlParameter fcIdParm = new MySqlParameter("@fc_id", MySqlDbType.String) { Value = fc_id };

                int result = MySqlHelper.ExecuteNonQuery(sqlText, fcIdParm);

                // Success means the call completed; deleting a missing id still returns true.
                return result >= 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "SellOff", "");
                return false;
            }
        }

        public static bool ClearAllSellOff()
        {
            try
            {
                // Removes every stock row at once, so all goods lose their stock limit and
                // sold-out state in the list queries.
                string sqlText = "truncate table  f_c_goods_sale;";
                int result = MySqlHelper.ExecuteNonQuery(sqlText);

                return result >= 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "SellOff", "");
                return false;
            }
        }

        /// <summary>
        /// 获取未审核菜品相关数据
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static decimal GetUnCheckGoodsTotalPrice(string orderId)
        {
            try
            {
                // Multiplies each audit row's price by weight for weighed goods and by goods_num
                // otherwise, then sums over the order.
                string sqlText = @"select SUM(
	                price*(case when goods_type='is_weight' then weight ELSE goods_num END))
                    from c_order_goods_audit
                    where order_id=@order_id;";
                MySqlParameter orderIdParm = new MySqlParameter("@order_id", MySqlDbType.String) { Value = orderId };
                var obj = MySqlHelper.ExecuteScalar(sqlText, orderIdParm);
                // A non-null scalar is parsed through its text; a value that does not parse
                // throws, and the catch logs it and returns zero.
                if (obj != null)
                {
                    return decimal.Parse(obj.ToString());
                }
                return decimal.Zero;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetUnCheckGoodsTotalPrice", "");
                return decimal.Zero;
            }
        }

        /// <summary>
        /// 根据退菜类型或取退菜原因
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static List<GoodsReasonModel> GetReasonByTypeId(int typeId, int code = 0)
        {
            List<GoodsReasonModel> list = new List<GoodsReasonModel>();

            try
            {
                string temp = "";
                // Code 0 or below means all codes of the type; a positive code narrows to that
                // one.
                if (code > 0)
                {
                    temp = string.Format(" and code={0}", code);
                }
                // Both values are ints, so formatting them into the SQL inserts only numbers.
                string cmdText = string.Format(@"select id,reason_type_id,code,reason
                    from c_reason
                    where reason_type_id={0}{1};", typeId, temp);
                DataSet ds = MySqlHelper.ExecuteDataSet(cmdText);
                if (ds != null && ds.Tables != null)
                {
                    // Only Code and Reason are copied into each model, even though more columns
                    // are selected.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        list.Add(new GoodsReasonModel()
                        {
                            Code = int.Parse(row["code"].ToString()),
                            Reason = row["reason"].ToString()
                        });
                    }
                }


            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetReturnReasonByTypeId", "");

                // On error the partial list is dropped and an empty one is returned.
                list = new List<GoodsReasonModel>();
            }

            return list;
        }

        /// <summary>
        /// 更新菜品相关打印状态
        /// </summary>
        /// <param name="orderGoodsIds"></param>
        /// <returns></returns>
        public static int UpdateOrderGoodsPrintStatus(string orderGoodsIds)
        {
            try
            {
                // The list is formatted directly into SQL, so only digits, commas, whitespace,
                // parentheses and single quotes are allowed; anything else returns 0 without
                // running a query.
                if (!Regex.IsMatch(orderGoodsIds, @"^[\d,\s()']*$"))
                {
                    return 0;
                }
                // orderGoodsIds replaces everything after IN, so it must carry its own
                // parentheses, e.g. "(5,6)" marks rows 5 and 6 as printed for the kitchen.
                string sqlText = string.Format(@"update c_order_goods set is_print_kitchen=1 where id in {0}", orderGoodsIds);
                // Returns the helper's affected-row count; errors are logged and return 0, the
                // same value as a rejected list.
                return MySqlHelper.ExecuteNonQuery(sqlText);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex, "UpdateOrderGoodsPrintStatus");
                return 0;
            }
        }


        public static List<string> GetUnPrintOrderGoodsId(string orderId)
        {
            // Lists order lines of one order not yet marked as printed for the kitchen.
            string sqlText = @"select id from c_order_goods where order_id=@order_id and is_print_kitchen=0;";
            MySqlParameter orderIdParm = new MySqlParameter("@order_id", MySqlDbType.String) { Value = orderId };

            DataSet ds = MySqlHelper.ExecuteDataSet(sqlText, orderIdParm);

            var result = new List<string>();
            // The helper's exceptions are not caught here; no table gives an empty list.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    result.Add(item[0].ToString());
                }
            }

            return result;
        }

        public static ObservableCollection<OrderGoodDetailInfoDTOViewModel> GetComponentGoods(int good_id, ObservableCollection<FoodSetPart> chooseGoods = null)
        {
            string goodsStr = "";
            string fixStr = "";
            List<FoodBriefInfo> selectGoods = new List<FoodBriefInfo>();
            List<FoodBriefInfo> fixedGoods = new List<FoodBriefInfo>();
            // Without chooseGoods, both id lists stay empty and every component row keeps its base
            // count.
            if (chooseGoods != null)
            {
                foreach (FoodSetPart item in chooseGoods)
                {
                    // Fixed parts contribute all their children; optional parts contribute only
                    // children whose HaveValue is set.
                    if (item.IsFixed)
                    {
                        item.Children.ToList().ForEach(p => fixedGoods.Add(p));
                    }
                    else
                    {
                        item.Children.Where(p => p.HaveValue).ToList().ForEach(p => selectGoods.Add(p));
                    }
                }
                if (selectGoods != null && selectGoods.Any())
                {
                    // Ids are joined with commas, e.g. children 4 and 9 give "4,9"; no selection
                    // leaves an empty string.
                    goodsStr = string.Join(",", selectGoods.Select(p => p.Id).ToArray());
                }
                if (fixedGoods != null && fixedGoods.Any())
                {
                    fixStr = string.Join(",", fixedGoods.Select(p => p.Id).ToArray());
                }
            }
            // The goods id and both comma lists are passed to DataServiceHelper.GetComponentGoods,
            // whose rows must carry num, id, name, unit, category_id, cate_name and kinds_id.
            DataSet ds = DataServiceHelper.GetComponentGoods(good_id, goodsStr, fixStr);

            ObservableCollection<OrderGoodDetailInfoDTOViewModel> cgoods = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();

            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // num is the component's base quantity in the set; it stays as InitCount.
                    int num = int.Parse(row["num"].ToString());
                    string goodId = row["id"].ToString();
                    int selectCount = num;
                    bool isSelect = false;
                    if (selectGoods != null)
                    {
                        // Ids are compared as strings, and only the first matching selected child
                        // is used.
                        var sgood = selectGoods.FirstOrDefault(p => p.Id == goodId);
                        if (sgood != null)
                        {
                            // A selected child multiplies the base quantity; for example, num 2
                            // with a chosen Count of 3 gives Count 6 and IsSelect true. Fixed
                            // children are not looked up, so they keep num.
                            selectCount = selectCount * sgood.Count;
                            isSelect = true;
                        }
                    }
                    cgoods.Add(new OrderGoodDetailInfoDTOViewModel()
                    {
                        Name = row["name"].ToString(),
                        Unit = row["unit"].ToString(),
                        Count = selectCount,
                        InitCount = num,
                        Id = goodId,
                        CategoryID = row["category_id"].ToString(),
                        CategoryName = row["cate_name"].ToString(),
                        KindsId = row["kinds_id"].ToString(),
                        IsSelect = isSelect,
                    });
                }
            }

            return cgoods;
        }

        /// <summary>
        /// 增加菜品口味
        /// </summary>
        /// <param name="kindModel"></param>
        /// <returns></returns>
        public static bool AddGoodKind(GoodsKindModel kindModel)
        {
            try
            {
                MySqlParameter[] parameterstemp = null;
                // The table is named with its schema, members, and the id comes from the model
                // instead of being generated by the database.
                string sqlText = @"INSERT INTO `members`.`c_goods_kinds` (`id`, `goods_id`, `sub_code`, `price`, `number`, `attr_name`, `modified`, `member_price_type`) VALUES 
(@Id, @GoodsId, @SubCode, @Price, @Number, @AttrName, @Modified, @MemberPriceType);";
                // Id, GoodsId and Number are parsed with int.Parse, so a non-numeric value throws,
                // is logged in the catch, and returns false.
                MySqlParameter[] parameters = {
                                                  new MySqlParameter("@Id",MySqlDbType.Int32){Value=int.Parse(kindModel.Id)},
                                                  new MySqlParameter("@GoodsId",MySqlDbType.Int32){Value=int.Parse(kindModel.GoodsId)},
                                                  new MySqlParameter("@SubCode",MySqlDbType.String){Value= kindModel.SubCode},
                                                  new MySqlParameter("@Price",MySqlDbType.String){Value= kindModel.Price},
                                                  new MySqlParameter("@Number",MySqlDbType.Int32){Value=int.Parse(kindModel.Number)},
                                                  new MySqlParameter("@AttrName",MySqlDbType.String){Value=kindModel.AttrName},
                                                  new MySqlParameter("@Modified",MySqlDbType.Int32){Value=DatetimeHelper.ConvertDateTimeInt(DateTime.Now)},
                                                  new MySqlParameter("@MemberPriceType",MySqlDbType.String){Value=kindModel.MemberPriceType},
                                               };
                parameterstemp = parameters;
                int result = MySqlHelper.ExecuteNonQuery(sqlText, parameterstemp);

                // Any non-negative count counts as success.
                return result >= 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "AddGoodKind", "");
                return false;
            }
        }

        /// <summary>
        /// 增加套餐菜品
        /// </summary>
        /// <param name="setModel"></param>
        /// <returns></returns>
        public static bool AddGoodSet(FCGoodsInfo setModel)
        {
            try
            {
                MySqlParameter[] parameterstemp = null;
                // Inserts a set-meal goods row into the members schema; most columns are fixed in
                // the SQL rather than taken from the model.
                string sqlText = "INSERT INTO `members`.`c_goods` ";
                sqlText += "(`id`, `category_id`, `is_on_sell`, `name`, `total`, ";
                sqlText += "`cost`, `sell_price`, `created`, `unit`, `good_sn`, ";
                sqlText += "`allow_take_out`, `pynumber`, `modified`, `good_sort`, ";
                sqlText += "`detail`, `is_del`, `is_retail`, `retail_total`, `retail_number`, ";
                sqlText += "`retail_unit`, `retail_price`, `has_component`, `unit_id`, `goods_type`, ";
                sqlText += "`member_price_type`, `is_recommend`, `pic_url`, `modified_time`, `is_temp_goods`)";
                sqlText += " VALUES ";
                // Fixed values include total 0, cost 0.00 and unit 份.
                sqlText += "(@Id, @CategoryId, @IsOnSell, @GoodSetName, '0', ";
                sqlText += "'0.00', @SellPrice, @Created, '份', @GoodSn, ";
                sqlText += "'0', @PyNumber, unix_timestamp(), @GoodSort, ";
                sqlText += "'', @IsDel, NULL, NULL, NULL, ";
                // Marks the row as a set, with has_component 1 and goods_type 'components', which
                // GetSearchStoreFoods excludes through has_component=0.
                sqlText += "NULL, '0.00', '1', 0, 'components', ";
                // Further fixed values are member_price_type 'rebate' and is_temp_goods 1;
                // modified and modified_time come from the server's unix_timestamp().
                sqlText += " 'rebate', '0', '', unix_timestamp(), '1');";

                MySqlParameter[] parameters = {
                                                  new MySqlParameter("@Id",MySqlDbType.String){Value=setModel.goods_id},
                                                  new MySqlParameter("@CategoryId",MySqlDbType.Int32){Value=setModel.category_id},
                                                  new MySqlParameter("@IsOnSell",MySqlDbType.Int32){Value=setModel.is_on_sell},
                                                  new MySqlParameter("@GoodSetName",MySqlDbType.String){Value=setModel.Name},
                                                  new MySqlParameter("@SellPrice",MySqlDbType.Decimal){Value=setModel.sell_price},
                                                  new MySqlParameter("@Created",MySqlDbType.Date){Value=DatetimeHelper.TimestampToDateTime(setModel.created)},//创建时间
                                                  new MySqlParameter("@GoodSn",MySqlDbType.String){Value=setModel.good_sn},
                                                  new MySqlParameter("@PyNumber",MySqlDbType.String){Value=setModel.pynumber},
                                                  new MySqlParameter("@GoodSort",MySqlDbType.Int32){Value=0},
                                                  new MySqlParameter("@IsDel",MySqlDbType.Int32){Value=setModel.is_delete},
                                               };
                parameterstemp = parameters;
                int result = MySqlHelper.ExecuteNonQuery(sqlText, parameterstemp);

                // Success requires exactly one inserted row, unlike the >= 0 checks elsewhere in
                // this class.
                return result == 1;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "AddGoodSet", "");
                return false;
            }
        }

        /// <summary>
        /// 增加套餐菜品组成
        /// </summary>
        /// <param name="components"></param>
        /// <returns></returns>
        public static bool AddGoodSetComponent(FCGoodsComponent[] components)
        {
            try
            {
                // Each component is inserted by its own statement, with no transaction; if one
                // fails, the rows already inserted stay and the method returns false.
                for (int i = 0; i < components.Length; i++)
                {
                    MySqlParameter[] parameterstemp = null;
                    string sqlText = "INSERT INTO `members`.`c_goods_component` ";
                    sqlText += "(`goods_id`, `component_goods_id`, `num`, `group_id`, `kinds_id`) ";
                    sqlText += " VALUES ";
                    sqlText += "(@GoodsId, @ComponentGoodsId, @Num, @GroupId, @KindsId) ";
                    MySqlParameter[] parameters = {
                    new MySqlParameter("@GoodsId",MySqlDbType.Int32){Value=int.Parse(components[i].goods_id)},
                    new MySqlParameter("@ComponentGoodsId",MySqlDbType.Int32){Value=int.Parse(components[i].component_goods_id)},
                    new MySqlParameter("@Num",MySqlDbType.String){Value=int.Parse(components[i].num)},
                    new MySqlParameter("@GroupId",MySqlDbType.Decimal){Value=0},
                    new MySqlParameter("@KindsId",MySqlDbType.String){Value=string.IsNullOrEmpty(components[i].component_kinds_id)?0:int.Parse(components[i].component_kinds_id)},
                };
                    parameterstemp = parameters;
                    // The affected count is ignored, so reaching the end returns true whatever
                    // each insert reported.
                    MySqlHelper.ExecuteNonQuery(sqlText, parameterstemp);
                }

                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "AddGoodSet", "");
                return false;
            }
        }

        public static List<OrderGoodDetailInfoDTO> GetCGoodsComponentsInfo(string goodsId)
        {
            var cgoods = new List<OrderGoodDetailInfoDTO>();

            try
            {
                // Joins each component of the set to its goods row and category; components whose
                // goods or category row is missing are dropped by the INNER JOINs.
                var cmd = "select cgc.num, cgc.kinds_id, cgc.component_goods_id, cg.category_id, cg.unit, cg.unit_id, cg.`name`, cgcate.`name` as category_name from c_goods_component cgc\r\n inner join c_goods cg on cg.id = cgc.component_goods_id\r\n inner join c_goods_category cgcate on cgcate.id = cg.category_id\r\n where cgc.goods_id=@GoodsId;";
                MySqlParameter goodsIdParm = new MySqlParameter("@GoodsId", MySqlDbType.String) { Value = goodsId };
                var ds = MySqlHelper.ExecuteDataSet(cmd, goodsIdParm);

                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Count takes the stored num and InitCount is always 1, unlike
                        // GetComponentGoods, where InitCount holds num.
                        cgoods.Add(new OrderGoodDetailInfoDTO()
                        {
                            CategoryID = row["category_id"].ToString(),
                            CategoryName = row["category_name"].ToString(),
                            Count = int.Parse(row["num"].ToString()),
                            InitCount = 1,
                            KindsId = row["kinds_id"].ToString(),
                            Name = row["name"].ToString(),
                            Unit = row["unit"].ToString(),
                            UnitID = row["unit_id"].ToString(),
                            Id = row["component_goods_id"].ToString()
                        });
                    }
                }

                return cgoods;
            }
            catch (Exception ex)
            {
                // Errors are logged and return whatever rows were collected before the failure.
                SysLogsManager.Instance.AddLogs("GetCGoodsComponentsInfo: " + ex.Message);
                return cgoods;
            }
        }

    }
}
