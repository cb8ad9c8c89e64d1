/*
 * Keeps goods sale stock records in a shared DbContext. It offers paged listing, update, insert
 * and delete through the base Repository, plus methods that raise or lower Remain_number and
 * Back_num. The four CRUD methods catch any exception, log it and return a BaseDto with a failure
 * message. The stock-count methods and SellOff let exceptions reach the caller instead. Stock
 * decrements add a Remain_number condition to the database update filter, so a shortfall shows up
 * as zero affected rows rather than a negative count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using System.Data.Entity;
using System.Linq.Expressions;
using PagedList;

using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Tool.Common;
using LorveZo.Service.Core;
using LorveZo.DataTransportObject.Print;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 表：f_c_goods_sale Service接口的实现
    /// Service是供Api调用的，所以返回的结果不能使用IQuery等数据访问有关的类型，只能是字符串或者实体类
    /// </summary>
    public class GoodsSaleService : BaseService<GoodsSaleEntity>
    {
        /// <summary>
        /// dbContext defaults to null and is passed to BaseService as given. The two CreateMap
        /// calls register entity-to-DTO and DTO-to-entity maps on AutoMapper's static Mapper, which
        /// the Map calls in the query, update and insert methods rely on.
        /// </summary>
        public GoodsSaleService(DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<GoodsSaleEntity, GoodsSaleDto>();
            Mapper.CreateMap<GoodsSaleDto, GoodsSaleEntity>();

        }

        /// <summary>
        /// 获取实体对象列表
        /// </summary>
        /// <param name="goodssaleCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<GoodsSaleDto>> QueryGoodsSale(GoodsSaleCondDto goodssaleCondDto)
        {
            var result = new BaseDto<PageDto<GoodsSaleDto>>();
            try
            {
                // A null condition skips the query, so the result is returned with neither
                // IsSuccess nor Result assigned.
                if (goodssaleCondDto != null)
                {
                    // Ordering by Id gives Entity Framework the fixed order its Skip/Take paging
                    // needs. For example, 25 rows with PageSize 10 give PageCount 3, and
                    // CurrentPageIndex 3 returns rows 21 to 25.
                    var q = this.Repository.Query();
                    //分页
                    var pagedList = q
                        .OrderBy(p => p.Id)
                        .ToPagedList(goodssaleCondDto.CurrentPageIndex, goodssaleCondDto.PageSize);
                    
                    result.IsSuccess = true;
                    // The page metadata is copied from the paged list, then each loaded entity is
                    // mapped to a GoodsSaleDto in Id order.
                    var pageResult = new PageDto<GoodsSaleDto>
                    {
                        ToalPage = pagedList.PageCount,
                        CurrentPageIndex = pagedList.PageNumber,
                        PageSize = pagedList.PageSize,
                        TotalItem = pagedList.TotalItemCount,
                        Items = new List<GoodsSaleDto>()
                    };
                    //查询并填充属性
                    pagedList.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<GoodsSaleDto>(c)));

                    result.Result = pageResult;
                }

            }
            catch (Exception ex)
            {

                // A failure in querying or mapping is logged with the exception and becomes a
                // failed result with a fixed message instead of propagating.
                string errorMessage = "查询f_c_goods_sale列表出错";
                LogHelper.Instance.LogError(errorMessage, ex);
                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;

        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="goodssaleDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateGoodsSale(GoodsSaleDto goodssaleDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO is mapped into a new entity rather than loaded first, so the entity
                // given to Repository.Update carries exactly the DTO's values, including fields
                // the caller left at their defaults.
                var dbGoodsSale = Mapper.Map<GoodsSaleEntity>(goodssaleDto);

                this.Repository.Update(dbGoodsSale);
                // Success means SaveChanges reported at least one written row; zero rows gives
                // IsSuccess false with no message set.
                result.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMessage = "更新f_c_goods_sale出错";
                LogHelper.Instance.LogError(errorMessage, ex);
                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="goodssaleDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoodsSale(GoodsSaleDto goodssaleDto)
        {
            var result = new BaseDto<int>();
            try
            {
                var dbGoodsSale = Mapper.Map<GoodsSaleEntity>(goodssaleDto);
                this.Repository.Insert(dbGoodsSale);
                // As with update, a save that writes no rows is a failure without a message, while
                // an exception adds the fixed error text.
                result.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMessage = "添加f_c_goods_sale出错";
                LogHelper.Instance.LogError(errorMessage, ex);
                result.IsSuccess = false;
                result.Message = errorMessage;
            }
            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteGoodsSale(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity passed to Repository.Delete, so no read of the
                // record happens here before the delete.
                var goodssaleEntity = new GoodsSaleEntity() { Id = id };

                Repository.Delete(goodssaleEntity);
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMessage = "删除f_c_goods_sale出错";
                LogHelper.Instance.LogError(errorMessage, ex);
                result.IsSuccess = false;
                result.Message = errorMessage;
            }
            return result;
        }
        /// <summary>
        /// 更新单规格活售数量
        /// </summary>
        /// <param name="goods_id"></param>
        /// <param name="sign"></param>
        /// <param name="number"></param>
        /// <param name="goodsName"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateSingleSaleNum(int goods_id, string sign, int number, string goodsName = "")
        {
            // Unlike the CRUD methods, this one throws rather than returning a failed BaseDto,
            // both for a non-positive goods_id and for a failed update.
            if (goods_id <= 0)
                throw new Exception("goods_id 不合法");

            // Any sign other than "+" subtracts. For number 3 and sign "-", updateStr becomes
            // "Remain_number =Remain_number-3,Back_num=Back_num-3".
            var sqlSign = sign == "+" ? "+" : "-";
            var updateStr = string.Format("Remain_number =Remain_number{1}{0},Back_num=Back_num{1}{0}", number, sqlSign);
            Expression<Func<GoodsSaleEntity, bool>> where = p => p.Goods_id == goods_id;
            // For a decrement the filter also requires Remain_number >= number, so with 2 left and
            // number 3 no row matches. The stock test and the change therefore happen in one
            // database update, not a separate read.
            if (sign != "+")
            {
                where = p => p.Goods_id == goods_id && p.Remain_number >= number;
            }

            // A count of zero or less is reported as a shortage naming goodsName. For an increment
            // this can only mean that no row exists for goods_id.
            int line = CurrentDbContext.Update<GoodsSaleEntity>(updateStr, where);
            if (line <= 0)
                throw new Exception(string.Format("更新商品沽清数量失败，[{0}]数量不足", goodsName));
            return new BaseDto<int> { IsSuccess = true, Message = "", Result = goods_id };
        }
        /// <summary>
        /// 更新当前套餐选择商品和套餐子商品数量
        /// </summary>
        /// <param name="c_order_goods_id"></param>
        /// <param name="num"></param>
        /// <param name="isSave"></param>
        /// <returns></returns>
        public BaseDto<List<int>> UpdateChooseAndComponentSaleNum(int c_order_goods_id, int num, bool isSave = false)
        {
            // Deducts stock for each component logged against one order line. Each logged
            // Goods_num is multiplied by num and subtracted from both Remain_number and Back_num
            // of the matching sale record.
            var result = new BaseDto<List<int>> { IsSuccess = true };
            try
            {
                if (c_order_goods_id < 1)
                    throw new Exception("更新套餐商品沽清数量c_order_goods_id不合法");
                var goodsComponentLogList = CurrentDbContext.Set<GoodsComponentTransactionLogEntity>().Where(p => p.C_order_goods_id == c_order_goods_id);
                var goodsSaleentity = CurrentDbContext.Set<GoodsSaleEntity>();
                // The log rows are joined to the sale records and to GoodsEntity by goods id. This
                // gives each component's per-unit quantity, its Name for error messages and the
                // Remain_number read at query time. A component lacking a sale or goods row drops
                // out of the join.
                var goodsRemainList = from fc in goodsSaleentity
                                      join c in goodsComponentLogList on fc.Goods_id equals c.Goods_id
                                      join g in CurrentDbContext.Set<GoodsEntity>() on c.Goods_id equals g.Id
                                      select new
                                      {
                                          c.Goods_id,
                                          c.Goods_num,
                                          g.Name,
                                          fc.Remain_number
                                      };
                // Any and ToList each send the joined query to the database. Finding no rows is
                // reported through the result rather than thrown.
                if (goodsRemainList != null && goodsRemainList.Any())
                {
                    var goodssaleList = goodsRemainList.ToList();

                    List<int> updateGoodsIds = new List<int>();
                    foreach (var item in goodssaleList)
                    {
                        updateGoodsIds.Add(item.Goods_id);
                        // Example: Goods_num 2 and num 3 need 6, so a Remain_number of 5 stops the
                        // loop with a shortage naming the goods.
                        var goodsNum = item.Goods_num * num;

                        // The check uses the remaining count read by the query above; the update
                        // below checks the count again at update time.
                        if (item.Remain_number < goodsNum)
                        {
                            string name = item.Name;
                            throw new Exception(string.Format("更新套餐商品沽清数量错误，[{0}]数量不足", name));
                        }

                        // Components before a thrown shortage have already had their update
                        // issued, and components after it are not reached.
                        int updated = CurrentDbContext.Update<GoodsSaleEntity>(p => new GoodsSaleEntity
                        {
                            Remain_number = p.Remain_number - goodsNum,
                            Back_num = p.Back_num - goodsNum
                        }, p => p.Goods_id == item.Goods_id && p.Remain_number >= goodsNum);
                        if (updated <= 0)
                        {
                            throw new Exception(string.Format("更新套餐商品沽清数量错误，[{0}]数量不足", item.Name));
                        }


                    }
                    // SaveChanges runs here only when isSave is true; otherwise this method issues
                    // no save.
                    if (isSave)
                    {
                        int line = CurrentDbContext.SaveChanges();
                        if (line < 0)
                        {
                            throw new Exception("更新套餐商品沽清数量错误");
                        }
                    }
                }
                else
                {
                    result.IsSuccess = false;
                    result.Message = "没有找到数据";
                }
            }
            catch (Exception ex)
            {
                // Shortage errors and other exceptions leave the method; only the no-rows case is
                // reported in the result.
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// 更新当前套餐选择商品和套餐子商品数量
        /// </summary>
        /// <param name="detailGoods"></param>
        /// <param name="num"></param>
        /// <param name="sign"></param>
        /// <param name="isSave"></param>
        /// <returns></returns>
        public BaseDto<List<int>> UpdateChooseAndComponentSaleNum(List<GoodsComponentChoose> detailGoods, int num, string sign, bool isSave = false)
        {
            var result = new BaseDto<List<int>> { IsSuccess = true };
            try
            {
                // A null list throws. An empty list matches no sale rows and yields an empty
                // Result with IsSuccess true.
                if (detailGoods == null)
                    throw new Exception("更新套餐商品沽清数量c_order_goods_id不合法");
                // GoodsId strings are parsed to int when the query first runs, so a non-numeric id
                // throws FormatException there.
                var ids = detailGoods.Select(p=>int.Parse(p.GoodsId));
                var goodsSaleentity = GetDbSet().Where(p => ids.Contains(p.Goods_id));
                var goodsRemainList = goodsSaleentity.Select(p=> new
                                {
                                    p.Remain_number,
                                    p.Goods_id
                                }); 
                List<int> updateGoodsIds = new List<int>();
                if (goodsRemainList.Any())
                {
                    var goodssaleList = goodsRemainList.ToList();

                    // The loop walks the sale rows found, not detailGoods, so a chosen goods id
                    // with no sale record is skipped without error and never added to
                    // updateGoodsIds.
                    foreach (var item in goodssaleList)
                    {
                        var goods_id = item.Goods_id;
                        // Entries are matched by comparing GoodsId with the row's Goods_id as
                        // text, and all entries for the same goods are summed. Two entries for
                        // goods 7 with Number 1 and 2, and num 2, give a change of 6.
                        var goodlist = detailGoods.Where(p => p.GoodsId == goods_id.ToString());
                        if (goodlist.Any())
                        {
                            updateGoodsIds.Add(item.Goods_id);
                            var number = goodlist.Sum(p => p.Number);
                            // The new count is checked in memory and then applied as a change in
                            // the database. For example, remain 10, number 2, num 3 and "-" gives 4.
                            var remain_number = sign == "+" ? (item.Remain_number + number * num) : (item.Remain_number - number * num);
                            var isAdd = sign == "+";
                            // change carries the sign: 6 for "+" and -6 otherwise. The database
                            // update adds it to the current column values rather than writing the
                            // in-memory remain_number.
                            var change = isAdd ? number * num : -(number * num);
                            if (remain_number < 0)
                            {
                                string name = goodlist.FirstOrDefault().GoodsName;
                                throw new Exception(string.Format("更新套餐商品沽清数量错误，[{0}]数量不足", name));
                            }

                            // Back_num is overwritten with the new remaining count, not adjusted
                            // by the same amount as in the other overloads. It is assigned first, since
                            // MySQL evaluates the SET assignments left to right.
                            var up = CurrentDbContext.Update<GoodsSaleEntity>(p => new GoodsSaleEntity
                            {
                                Back_num = p.Remain_number + change,
                                Remain_number = p.Remain_number + change
                            }, p => p.Goods_id == goods_id && (isAdd || p.Remain_number >= -change));
                            // For a decrement the filter needs Remain_number >= -change at update
                            // time, so zero rows is a shortage. For an increment the filter has no
                            // stock test, and zero rows is accepted without error.
                            if (up < 0)
                            {
                                throw new Exception("更新套餐商品沽清数量错误");
                            }
                            if (up == 0 && !isAdd)
                            {
                                string name = goodlist.FirstOrDefault().GoodsName;
                                throw new Exception(string.Format("更新套餐商品沽清数量错误，[{0}]数量不足", name));
                            }
                        }


                    }

                }
                // Result lists the goods ids that had matching entries, in the order the sale rows
                // were read.
                result.Result = updateGoodsIds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// 商品沽清
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public BaseDto<Boolean> SellOff(GoodsSaleDto info)
        {
            // The result starts as failed and becomes successful only when SaveChanges writes a
            // row.
            BaseDto<Boolean> result = new BaseDto<bool> { IsSuccess = false };
            // A positive Id edits the existing record. Otherwise a new record is inserted for
            // info.Goods_id.
            if (info != null && info.Id > 0) {
                // FirstOrDefault returns null for an unknown Id, which is reported as a failure.
                GoodsSaleEntity entity = Repository.GetDbSet().FirstOrDefault(p=>p.Id ==info.Id);
                if (entity == null)
                    return result;
                // These assignments are persisted only by the SaveChanges call below. Back_num is
                // reset to the new Remain_number here, whereas an insert takes info.Back_num.
                entity.Number = info.Number;
                entity.Remain_number = info.Remain_number;
                entity.Back_num = info.Remain_number;
                entity.Updated = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            }
            else
            {
                // A new record starts with Sale_type "count", Is_serve 0 and the counts from info
                // as given.
                Repository.Insert(new GoodsSaleEntity()
                {
                    Goods_id = info.Goods_id,
                    Sale_type = "count",
                    Number = info.Number,
                    Remain_number = info.Remain_number,
                    Back_num = info.Back_num,
                    Updated = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                    Is_serve = 0
                });
            }
            // One SaveChanges covers both branches; a positive count marks success.
            int line = CurrentDbContext.SaveChanges();
            if (line > 0)
            {
                result.IsSuccess = true;
            }
            return result;
        }
    }
}
