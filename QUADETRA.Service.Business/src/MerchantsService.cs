/*
 * Reads and maintains the merchant settings record and works out per-order takeaway and delivery
 * charges from it. Reads take the first row of the merchant set, untracked for the DTO and
 * checkout projections, so every method acts on whichever row comes first. The write methods share
 * one shape: map the DTO to an entity, stage the change on Repository, call SaveChanges and report
 * through BaseDto, logging any exception. TakeawayPrice and DeliverPrice combine that row with the
 * order's TakeawayOrderEntity from CurrentDbContext. TakeawayPrice also pulls order goods and
 * component counts from other services through ServiceFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using PagedList;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Business
{
    public class MerchantsService : BaseService<MerchantsEntity>
    {
        /// <summary>
        /// The optional DbContext is handed to BaseService, which supplies the Repository and
        /// CurrentDbContext used throughout this class.
        /// </summary>
        public MerchantsService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<MerchantsEntity, MerchantsDto>();
            Mapper.CreateMap<MerchantsDto, MerchantsEntity>();
        }

        public MerchantsDto QueryMerchant()
        {
            MerchantsDto result = null;
            try
            {
                // AsNoTracking returns a detached snapshot. Both an empty table and a logged
                // exception make the method return null.
                var temp = Repository.GetDbSet().AsNoTracking().FirstOrDefault();
                if (temp != null)
                {
                    result = Mapper.Map<MerchantsDto>(temp);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("QueryMerchant", ex);
            }

            return result;
        }

        /// <summary>
        /// 获得购买时候判断需要的数据
        /// </summary>
        /// <returns></returns>
        public MerchantForCheckout GetMerchantForCheckout()
        {
            try
            {
                // The projection runs inside the query, so only these ten checkout columns are
                // read. Null means either there is no merchant row or an exception was logged.
                var result =
                    Repository.GetDbSet()
                        .AsNoTracking()
                        .Select(
                            o =>
                                new MerchantForCheckout()
                                {
                                    Open_member_password = o.Open_member_password,
                                    Point_cost = o.Point_cost,
                                    Order_min_amount = o.Order_min_amount,
                                    Order_max_pre = o.Order_max_pre,
                                    Lunchbox_Fee_Type = o.Lunchbox_Fee_Type,
                                    Takeaway_price = o.Takeaway_price,
                                    Lunchbox_Pre_Fee = o.Lunchbox_Pre_Fee,
                                    Distribution_Price = o.Distribution_Price,
                                    Allow_takeaway_price = o.Allow_takeaway_price,
                                    Free_takeaway_price = o.Free_takeaway_price
                                })
                        .FirstOrDefault();
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("GetMerchantForCheckout", ex);
            }

            return null;
        }

        /// <summary>
        /// 外卖费用，配送费用
        /// </summary>
        /// <returns></returns>
        public Tuple<Decimal, Decimal> GetMerchantTakeawayFees()
        {
            // There is no exception handling here, so failures propagate to the caller. Item1 is
            // Takeaway_price, Item2 is Distribution_Price, and null means there is no merchant
            // row.
            var result = Repository.GetDbSet()
                .AsNoTracking()
                .Select(o => new { o.Takeaway_price, o.Distribution_Price });
            // ToList materializes every projected row before FirstOrDefault picks the first one in
            // memory.
            var item = result.ToList().FirstOrDefault();
            if (item != null)
            {
                return new Tuple<decimal, decimal>(item.Takeaway_price, item.Distribution_Price);
            }
            return null;
        }

        public BaseDto<PageDto<MerchantsDto>> QueryMerchants(MerchantsCondDto merchantsCondDto)
        {
            var result = new BaseDto<PageDto<MerchantsDto>>();

            try
            {
                // With a null condition nothing is queried, and IsSuccess stays at its default.
                if (merchantsCondDto != null)
                {
                    var merchantssQuery = Repository.Query();

                    // Ordering by Id is needed before ToPagedList skips rows. The page index is
                    // one-based, and values below one throw into the catch.
                    var temp =
                        merchantssQuery.OrderBy(o => o.Id)
                            .ToPagedList(merchantsCondDto.CurrentPageIndex, merchantsCondDto.PageSize);

                    result.IsSuccess = true;

                    var page = new PageDto<MerchantsDto>
                    {
                        ToalPage = temp.PageCount,
                        CurrentPageIndex = temp.PageNumber,
                        PageSize = temp.PageSize,
                        TotalItem = temp.TotalItemCount,
                        Items = new List<MerchantsDto>()
                    };

                    temp.ToList().ForEach(c => page.Items.Add(Mapper.Map<MerchantsDto>(c)));

                    result.Result = page;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "查询c_merchants列表出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> UpdateMerchants(MerchantsDto merchantsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // Success means SaveChanges affected at least one row; Result stays unset.
                Repository.Update(Mapper.Map<MerchantsEntity>(merchantsDto));

                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "更新c_merchants出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> UpdateMerchants(MerchantsDto merchantsDto, Func<MerchantsEntity, int> getKey)
        {
            var result = new BaseDto<int>();

            try
            {
                // Works like the plain overload, except that getKey is passed to the repository
                // along with the mapped entity.
                Repository.Update(Mapper.Map<MerchantsEntity>(merchantsDto), getKey);

                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "更新c_merchants出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> InsertMerchants(MerchantsDto merchantsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                Repository.Insert(Mapper.Map<MerchantsEntity>(merchantsDto));

                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "添加c_merchants出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> DeleteMerchants(int id)
        {
            var result = new BaseDto<int>();

            try
            {
                // The stub entity carries only Id, so Delete works from the key alone.
                Repository.Delete(new MerchantsEntity {Id = id});

                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "删除c_merchants出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> DeleteMerchantsAll()
        {
            var result = new BaseDto<int>();

            try
            {
                // The cast picks the expression-based Delete overload, because a bare null would
                // match both this overload and the entity overload.
                Repository.Delete((Expression<Func<MerchantsEntity, bool>>)null);
                // Unlike the other writes, Result holds the SaveChanges count, and IsSuccess is
                // true even when zero rows were affected.
                result.Result = Repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                var errorMessage = "删除Merchants出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        /// <summary>
        /// 计算出外卖费
        /// </summary>
        /// <returns></returns>
        public decimal TakeawayPrice(decimal total_price, int order_id = 0)
        {
            decimal fee = 0;

            // With no merchant row the fee is 0, and the order is never looked up.
            var info = Repository.GetDbSet().FirstOrDefault(); //先查询一次商户表
            if (info == null)
                return 0;
            //商户有信息的情况下，查询外卖订单表
            var query = CurrentDbContext.Set<TakeawayOrderEntity>();
            // With the default order_id of 0, the lookup matches an order whose Order_id is 0; no
            // match returns 0.
            var takeaway_info = query.FirstOrDefault(p => p.Order_id == order_id);

            if (takeaway_info == null)  //外卖单不存在
            {
                return 0;
            }
            else if (takeaway_info != null && !string.IsNullOrEmpty(takeaway_info.Come_from)) //下单来源为第三方
            {
                // Any non-empty Come_from counts as third-party here, and the fee stored on the
                // order is returned unchanged. DeliverPrice instead checks Come_from against a
                // fixed list.
                fee = takeaway_info.Takeaway_price;
                return fee;
            }
            //下单来源不是第三方，计算配送费
            if ((info.Free_takeaway_price > 0) && (total_price >= info.Free_takeaway_price)) //如果免配送费开启并且金额大于免配送费用
            {
                // The waiver applies only when the threshold is positive. With Free_takeaway_price
                // 50, a total_price of 60 returns 0, while a threshold of 0 turns the waiver off.
                return 0;
            }
            // When Lunchbox_Fee_Type is 0 or less, the flat Takeaway_price is charged instead.
            if (info.Lunchbox_Fee_Type > 0) //开启了餐盒商品费的情况下
            {
                // Counts lunchbox units across the order: plain goods add their Number, and goods
                // with components add the sum of their component units times Number.
                int goods_num = 0; //购买菜品数量
                var result = ServiceFactory.Intance.OrderServiceObj.GetOrderGoodsInfo(order_id, false);
                if (result != null && result.Goods != null)
                {
                    foreach (var i in result.Goods)
                    {
                        if (i.Has_Component == 1)
                        {
                            // int.Parse on Id, GoodId and Number throws on non-numeric text, and
                            // this method has no catch, so such errors reach the caller.
                            var queryResult = ServiceFactory.Intance.GoodsComponentServiceObj.GetOrderChooseGoods(
                                int.Parse(i.Id), "");
                            if (queryResult != null)
                            {
                                foreach (var j in queryResult)
                                {
                                    // choiceNum starts as the component's configured count for
                                    // this good. When that count is positive and the component is
                                    // chosen, it is multiplied by Goods_num if Goods_num is
                                    // positive; otherwise Goods_num replaces it.
                                    var choiceNum =
                                        ServiceFactory.Intance.GoodsComponentServiceObj.GetGoodComponentNum(
                                            int.Parse(i.GoodId),
                                            j.Id, j.Kinds_id);
                                    if (choiceNum > 0 && j.Is_choose == 1) //有选择次数并且是有效选择
                                    {
                                        if (j.Goods_num > 0)
                                        {
                                            choiceNum = choiceNum*j.Goods_num; //得到每个组件选择的数目
                                        }
                                    }
                                    else
                                    {
                                        choiceNum = j.Goods_num;
                                    }
                                    // Example: a good with Number 2 and one chosen component with
                                    // count 3 and Goods_num 2 adds 3*2*2 = 12, while an unchosen
                                    // component with Goods_num 1 adds 1*2 = 2.
                                    goods_num = goods_num + choiceNum*int.Parse(i.Number);
                                }
                            }
                        }
                        else
                        {
                            goods_num = goods_num + int.Parse(i.Number);
                        }
                    }
                    // Example: a plain good with Number 2 plus the 12 component units above gives
                    // goods_num 14, and a Lunchbox_Pre_Fee of 1.5 makes the fee 21.
                    fee = info.Lunchbox_Pre_Fee*goods_num;
                }
                else
                {
                    // When there is no goods information, the flat Takeaway_price is charged.
                    fee = info.Takeaway_price;
                }
            }
            else
            {
                fee = info.Takeaway_price;
            }

            return fee;
        }

        /// <summary>
        /// 计算出配送费
        /// </summary>
        /// <returns></returns>
        public decimal DeliverPrice(int order_id)
        {
            decimal fee = 0;
            // As in TakeawayPrice, a missing merchant row or takeaway order yields 0.
            var info = Repository.GetDbSet().FirstOrDefault(); //先查询一次商户表
            if (info == null)
                return 0;
            //商户有信息的情况下，查询外卖订单表
            var query = CurrentDbContext.Set<TakeawayOrderEntity>();
            var takeaway_info = query.FirstOrDefault(p => p.Order_id == order_id);

            if (takeaway_info == null)  //外卖单不存在
            {
                return 0;
            }

            // Contains compares exact strings, so only these three source codes, in this casing,
            // use the order's Deliver_Price. Any other Come_from, empty or not, falls through to
            // the merchant's Distribution_Price.
            var thirdcome = new List<string> {"ele", "meituan", "baidu"};
            if ((takeaway_info != null && !string.IsNullOrEmpty(takeaway_info.Come_from)) &&
                thirdcome.Contains(takeaway_info.Come_from)) //下单来源为第三方
            {
                fee = takeaway_info.Deliver_Price;
                return fee;
            }
            if (info != null)
                fee = info.Distribution_Price;
            return fee;
        }
    }
}
