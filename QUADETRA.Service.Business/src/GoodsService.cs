/*
 * Provides the goods operations of a service built on BaseService<GoodsEntity>: paged listing,
 * lookups by member price type, insert, update and delete, stock counting, stock checks, weight
 * conversion and price lookup. Entities and GoodsDto are converted through AutoMapper maps that
 * the constructor registers. Stock changes go through the inherited CurrentDbContext and a
 * GoodsSaleService obtained for that same context, so both services' changes share one unit of
 * work. When isSave is false, the caller must call SaveChanges on that context itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using PagedList;
using LorveZo.DataTransportObject.Print;

namespace LorveZo.Service.Business
{
    public partial class GoodsService : BaseService<GoodsEntity>
    {
        /// <summary>
        /// Registers the entity-to-DTO maps in both directions on the static Mapper each time an
        /// instance is built, so that every Mapper.Map call below has a map available.
        /// </summary>
        public GoodsService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<GoodsEntity, GoodsDto>();
            Mapper.CreateMap<GoodsDto, GoodsEntity>();
        }

        /// <summary>
        /// 条件查询分页列表
        /// </summary>
        /// <param name="goodsCondDto">条件参数</param>
        /// <returns>分页列表</returns>
        public BaseDto<PageDto<GoodsDto>> QueryGoods(GoodsCondDto goodsCondDto)
        {
            // A null condition skips the whole try block, so the result comes back without its
            // success flag being set here and with no page.
            var result = new BaseDto<PageDto<GoodsDto>>();
            try
            {
                if (goodsCondDto != null)
                {
                    var goodsIQueryable = Repository.Query();
                    // Sorting by Id comes before paging because Entity Framework needs an ordered
                    // query before it can skip rows. Only the requested page's rows are read,
                    // along with the total count.
                    var goodsPageList = goodsIQueryable.OrderBy(o => o.Id).ToPagedList(goodsCondDto.CurrentPageIndex, goodsCondDto.PageSize);
                    result.IsSuccess = true;
                    var goodsDto = new PageDto<GoodsDto>
                    {
                        ToalPage = goodsPageList.PageCount,
                        CurrentPageIndex = goodsPageList.PageNumber,
                        PageSize = goodsPageList.PageSize,
                        TotalItem = goodsPageList.TotalItemCount,
                        Items = new List<GoodsDto>()
                    };
                    // ToList runs the page query, and each entity is then mapped to its DTO one at
                    // a time.
                    goodsPageList.ToList().ForEach(c => goodsDto.Items.Add(Mapper.Map<GoodsDto>(c)));
                    result.Result = goodsDto;
                }
            }
            catch (Exception ex)
            {
                // On any failure the exception is logged and the caller receives IsSuccess false
                // with this message instead of an exception.
                var message = "查询c_goods列表出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 通过菜品分类查询菜品
        /// </summary>
        /// <param name="memberPriceType"></param>
        /// <returns></returns>
        public List<GoodsDto> GetGoodsBymemberPriceType(string memberPriceType)
        {
            // Stays null if the query throws, so callers must tell null (failure) apart from an
            // empty list (no matches).
            List<GoodsDto> result = null;
            try
            {
                // AsNoTracking keeps the loaded entities out of the context, so mapping them back
                // and saving will not touch these instances.
                var query = Repository.GetDbSet().AsNoTracking().Where(it => it.Member_price_type == memberPriceType);
                result = Mapper.Map<List<GoodsDto>>(query.ToList());
            }
            catch (Exception ex)
            {
                 LogHelper.Instance.LogError("GetGoodsBymemberPriceType",ex);
            }
            return result;
        }

        /// <summary>
        /// 通过菜品分类查询菜品 只查询ID
        /// </summary>
        /// <param name="memberPriceType"></param>
        /// <returns></returns>
        public List<int> GetGoodsIds(string memberPriceType)
        {
            var goodsIds = new List<int>();
            // No try/catch here, so database errors reach the caller directly.
            var query = Repository.GetDbSet().Where(it => it.Member_price_type == memberPriceType);
            // Projecting to only the Id means just that column is read.
            var idRows = query.Select(o => new { Id = o.Id}).ToList();
            if (idRows == null)
                return goodsIds;
            idRows.ForEach(it => goodsIds.Add(it.Id));
            return goodsIds;
        }

        /// <summary>
        /// 更新菜品
        /// </summary>
        /// <param name="goodsDto">菜品实体</param>
        /// <returns>是否成功</returns>
        public BaseDto<int> UpdateGoods(GoodsDto goodsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity before being handed to the repository, so
                // every mapped field, not only the changed ones, is taken from the DTO.
                Repository.Update(Mapper.Map<GoodsEntity>(goodsDto), false);
                // Success means SaveChanges reported at least one affected row. If no rows change,
                // the result is false without an exception.
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "更新c_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 菜品 新增
        /// </summary>
        /// <param name="goodsDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoods(GoodsDto goodsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // As in UpdateGoods, success requires SaveChanges to report at least one row
                // written.
                Repository.Insert(Mapper.Map<GoodsEntity>(goodsDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "添加c_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 菜品 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteGoods(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only a stub entity carrying the key is passed, so no row is read before the
                // delete is requested.
                Repository.Delete(new GoodsEntity()
                {
                    Id = id
                });
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "删除c_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 更新菜品总数量
        /// </summary>
        /// <param name="goods_id">菜品Id</param>
        /// <param name="number">变化量，增减需要分别传递</param>
        /// <returns>是否成功</returns>
        public BaseDto<int> UpdateNumber(int goods_id, int kinds_id, int number, bool isSave = false)
        {
            try
            {
                // The sign is taken from the value before it is made absolute. Zero counts as "-",
                // so for example number = -3 gives sign "-" and number 3, and number = 0 gives "-"
                // with 0.
                string sign = number > 0 ? "+" : "-";
                number = Math.Abs(number);
                var dbSet = Repository.GetDbSet();

                var goodsInfo = dbSet.AsNoTracking().Where(p => p.Id == goods_id);
                var saleGoodsInfo = CurrentDbContext.Set<GoodsSaleEntity>().AsNoTracking();

                // A left join of the single goods row with its sale records. Join_store becomes 1
                // when at least one sale record exists, and FirstOrDefault keeps only the first
                // joined row.
                var goodsJoinstore = (from g in goodsInfo
                                      join tempSaleGoods in saleGoodsInfo on g.Id equals tempSaleGoods.Goods_id
                                          into forstoreInfo
                                      from fcInfo in forstoreInfo.DefaultIfEmpty()
                                      select new
                                      {
                                          Join_store = (fcInfo != null) ? 1 : 0,
                                          Has_component = g.Has_component,
                                          Name = g.Name
                                      }).FirstOrDefault();
                // Stock is changed only for goods that have a sale record. Goods without one, or
                // an unknown goods_id, still return success.
                if (goodsJoinstore != null && goodsJoinstore.Join_store > 0)//菜品绑定库存
                {
                    // The sale service is obtained for CurrentDbContext so that its change is
                    // saved together with anything else pending on the same context.
                    ServiceHelper<GoodsSaleService>
                        .GetService(CurrentDbContext)
                        .UpdateSingleSaleNum(goods_id, sign, number, goodsJoinstore.Name);
                }

                // With isSave false nothing is written here, and the change stays pending until
                // the caller saves.
                if (isSave)
                {
                    int countResult = CurrentDbContext.SaveChanges();
                    if (countResult < 0)
                    {
                        throw new Exception("更新菜品总数量操作失败");
                    }
                }
              
                return new BaseDto<int>()
                {
                    IsSuccess = true
                };

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 更新菜品总数量,包括选配和加料的数量
        /// </summary>
        /// <param name="orderGoodsList">点菜列表</param>
        /// <param name="sign"></param>
        /// <returns>无信息的菜品信息</returns>
        public BaseDto<List<int>> UpdateNumber(List<OrderGoods> orderGoodsList, string sign, bool isSave = false)
        {
           
            try
            {
                // A null list counts as success with a null Result, while an empty list goes on
                // and returns an empty id list.
                if (orderGoodsList == null)
                    return new BaseDto<List<int>>
                        {
                            IsSuccess = true,
                            Result = null
                        };
                var dbSet = Repository.GetDbSet();
                // Every GoodsId must be an integer string, otherwise int.Parse throws and the
                // exception reaches the caller. The sequence is deferred and is translated into an
                // IN filter by the Contains below.
                var ids = orderGoodsList.Select(p => int.Parse(p.GoodsId));

                var goodsInfo = dbSet.AsNoTracking().Where(p => ids.Contains(p.Id));

                var saleGoodsInfo = CurrentDbContext.Set<GoodsSaleEntity>().AsNoTracking();

                // This query is never materialised into a list, so Any and every FirstOrDefault
                // inside the loop below each run a separate database query. Only goods with
                // components or with a sale record are kept.
                var goodsJoinstore = (from g in goodsInfo
                                      join tempSaleGoods in saleGoodsInfo on g.Id equals tempSaleGoods.Goods_id
                                          into forstoreInfo
                                      from fcInfo in forstoreInfo.DefaultIfEmpty()
                                      select new
                                      {
                                          Join_store = (fcInfo != null) ? 1 : 0,
                                          Has_component = g.Has_component,
                                          Name = g.Name,
                                          Remain_number = (fcInfo != null)?fcInfo.Remain_number : 0,
                                          GoodsId = g.Id 
                                      }
                                     ).Where(p => p.Has_component == 1 || p.Join_store == 1);
                
                // Collects the positive ids returned by the sale service for every stock or
                // component update. These ids form the result.
                List<int> lowings_saleGoods_id_list = new List<int>();
                if (goodsJoinstore.Any())
                {
                    GoodsSaleService goodsSaleService = ServiceHelper<GoodsSaleService>.GetService(CurrentDbContext);
                    foreach (OrderGoods item in orderGoodsList)
                    {
                        int number = int.Parse(item.Number.ToString());
                        int goodsId = int.Parse(item.GoodsId);
                        // If several order lines share a goods id, each line is processed
                        // separately, so its stock is changed once per line.
                        var goodsJoinstoreSingle = goodsJoinstore.FirstOrDefault(p => p.GoodsId == goodsId);
                        if (goodsJoinstoreSingle != null)
                        {
                            if (goodsJoinstoreSingle.Join_store > 0)//菜品绑定库存
                            {
                                // The sign passed in by the caller is used as is, and each line's
                                // own Number is the amount.
                                var resultUpdateGoods = goodsSaleService.UpdateSingleSaleNum(goodsId, sign, number, goodsJoinstoreSingle.Name);
                                if (resultUpdateGoods != null && resultUpdateGoods.IsSuccess && resultUpdateGoods.Result > 0)
                                {
                                    lowings_saleGoods_id_list.Add(resultUpdateGoods.Result);
                                }
                            }
                            // Component and choice counts are updated only when the goods is
                            // marked with Has_component == 1 and the line carries a ChooseDetail.
                            if (goodsJoinstoreSingle.Has_component == 1 && item.ChooseDetail != null)//菜品包涵组件
                            {
                                var componentID = goodsSaleService.UpdateChooseAndComponentSaleNum(
                                    item.ChooseDetail, item.Number, sign);
                                if (componentID != null && componentID.IsSuccess && componentID.Result!=null)
                                {
                                    lowings_saleGoods_id_list.AddRange(componentID.Result);
                                }
                            }

                        }
                    }
                }
                // The save works as in the single-item overload: nothing is written unless isSave
                // is true.
                if (isSave)
                {
                    int countResult = CurrentDbContext.SaveChanges();
                    if (countResult < 0)
                    {
                        throw new Exception("更新菜品总数量操作失败");
                    }
                }
                return new BaseDto<List<int>>()
                {
                    IsSuccess = true,
                    Result = lowings_saleGoods_id_list
                };
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 检查单品数量是否足够
        /// </summary>
        /// <param name="orderGoodsList"></param>
        /// <returns>是否足够</returns>
        public bool CheckNumber(List<OrderGoods> orderGoodsList)
        {
            try
            {
                // Null or empty input passes at once. The method either returns true or throws,
                // and never returns false.
                if (orderGoodsList == null || !orderGoodsList.Any())
                {
                    return true;
                }
                var saleGoodsInfo = CurrentDbContext.Set<GoodsSaleEntity>();
                // Lines are grouped by goods id so that quantities of repeated goods are checked
                // together. For example, lines of 2 and 3 for the same goods give 5, and a sale
                // record with Remain_number 4 causes a throw.
                foreach (IGrouping<string, OrderGoods> g in orderGoodsList.GroupBy(p => p.GoodsId))
                {
                    int goodId = int.Parse(g.Key);
                    int goodsNumber = g.Sum(p => p.Number);
                    // Goods that have no sale record never fail this check. The query runs once
                    // per distinct goods id.
                    bool checkResult = saleGoodsInfo.Any(p => p.Goods_id == goodId && p.Remain_number < goodsNumber);
                    if (checkResult == true)
                    {
                        // The name shown in the message comes from the first order line of the
                        // group.
                        throw new Exception(string.Format("[{0}]商品数量不足！", g.FirstOrDefault().GoodsName));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据商品获取称重规则,并把重量换算成数量
        /// </summary>
        /// <param name="goodsId">商品ID</param>
        /// <param name="weight">重量（单位： 克）</param>
        /// <returns>称重后数量（单位： 斤）</returns>
        public decimal ConvertWeightToCalcValueWithGoodsId(int goods_id, decimal weight)
        {
            decimal returnValue = 0;
            var goodsInfo = CurrentDbContext.Set<GoodsEntity>().Where(p => p.Id == goods_id);
            // Only Unit_id is read. A missing goods row gives null, and the method then returns 0.
            var unit_idTemp = goodsInfo.Select(g => new { g.Unit_id }).FirstOrDefault();
            List<int> weightRuleList = new List<int>() { 1, 50, 500, 1000 };
            if (unit_idTemp != null && unit_idTemp.Unit_id < 5 && unit_idTemp.Unit_id > 0)
            {
                // Unit ids 1 to 4 pick entries 0 to 3 of the factor table, and any other id
                // returns 0. For example, Unit_id 3 picks 500, so weight 2500 gives 2500 / 1000 /
                // 500 = 0.005.
                int unitChangeValue = weightRuleList[unit_idTemp.Unit_id - 1];
                returnValue = weight / 1000 / unitChangeValue;
            }
            return returnValue;
        }
        /// <summary>
        /// 根据单位获取称重规则,并把重量换算成数量
        /// </summary>
        /// <param name="unit_id">单位ID</param>
        /// <param name="weight">重量（单位： 克）</param>
        /// <returns>称重后数量（单位： 斤）</returns>
        public decimal ConvertWeightToCalcValueWithUnitId(int unit_id, decimal weight)
        {
            decimal returnValue = 0;
            List<int> weightRuleList = new List<int>() { 1, 50, 500, 1000 };
            // Same arithmetic as the goods-based overload, but the unit id is given directly. For
            // example, unit_id 2 with weight 1000 gives 1000 / 1000 / 50 = 0.02.
            if (unit_id < 5 && unit_id > 0)
            {
                int unitChangeValue = weightRuleList[unit_id - 1];
                returnValue = weight / 1000 / unitChangeValue;
            }
            return returnValue;
        }
        /// <summary>
        /// 根据商品获取称重规则,并把重量换算成数量,并将值扩大1000倍,以适配数据库存储
        /// </summary>
        /// <param name="goodsId">商品ID</param>
        /// <param name="weight">重量（单位： 克）</param>
        /// <returns>称重后数量（单位： 斤）</returns>
        public int ConvertWeightToDBValue(int goods_id, decimal weight)
        {
            try
            {
                int returnValue = 0;
                var goodsInfo = CurrentDbContext.Set<GoodsEntity>().Where(p => p.Id == goods_id);
                var unit_idTemp = goodsInfo.Select(g => new { g.Unit_id }).FirstOrDefault();
                List<int> weightRuleList = new List<int>() { 1, 50, 500, 1000 };
                if (unit_idTemp != null && unit_idTemp.Unit_id < 5 && unit_idTemp.Unit_id > 0)
                {
                    int unitChangeValue = weightRuleList[unit_idTemp.Unit_id - 1];
                    // Here the factor multiplies instead of divides. Format "0" rounds the decimal
                    // to a whole number, and int.Parse throws when the result exceeds the int
                    // range. For example, factor 50 and weight 1.2345 give 61725.
                    returnValue = int.Parse((unitChangeValue * weight * 1000).ToString("0"));
                }
                return returnValue;
            }
            catch (Exception e)
            {
                // The failure is logged with its stack trace, then replaced by a generic
                // exception, so callers do not see the original exception type.
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message);
                throw new Exception("转换称重值错误！");
            }
        }

        /// <summary>
        /// 获取商品价格
        /// </summary>
        /// <param name="goods_id">商品Id</param>
        /// <returns>商品价格</returns>
        public decimal GetPrice(int goods_id, int kinds_id)
        {
            decimal price = 0.0M;
            try
            {
                // A positive kinds_id takes the price from the kind record, parsed from a string.
                // Otherwise the goods' Sell_price is used. A missing record yields 0; an
                // unparsable price or any other error is thrown to the caller.
                if (kinds_id > 0)
                {
                    var goodsKindsInfo = CurrentDbContext.Set<GoodsKindsEntity>().AsNoTracking();
                    var first = goodsKindsInfo.FirstOrDefault(p => p.Id == kinds_id);
                    if (first != null)
                    {
                        // decimal.Parse uses the current culture, so the stored text must match
                        // its number format.
                        price = decimal.Parse(first.Price);
                    }
                }
                else
                {
                    var goodsInfo = CurrentDbContext.Set<GoodsEntity>().AsNoTracking();
                    var first = goodsInfo.FirstOrDefault(p => p.Id == goods_id);
                    if (first != null)
                        price = first.Sell_price;
                }
            }
            catch (Exception)
            {
                // A bare throw passes the original exception on with its stack trace unchanged.
                throw;
            }
            return price;
        }




    }
}
