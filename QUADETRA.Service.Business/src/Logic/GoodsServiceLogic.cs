/*
 * Provides one shared instance for goods queries and goods sales. All four methods follow the same
 * path: open a new "defaultConnectDB" context, get the matching service through ServiceHelper
 * bound to that context, and return its answer, disposing the context on exit. The set-menu detail
 * is unwrapped from its BaseDto; the other results are returned unchanged.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Helpers;
using PagedList;
using System.Collections.Generic;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Repository;
using System.Data.Entity;
using LorveZo.DataTransportObject.GoodsModel;

namespace LorveZo.Service.Business.Logic
{
    public class GoodsServiceLogic
    {
        private static readonly object _lockObj = new object();
        private static GoodsServiceLogic _instance = null;

        private GoodsServiceLogic()
        {
        }

        public static GoodsServiceLogic Instance
        {
            get
            {
                // Both the null check and the construction sit under the lock, so concurrent first
                // callers share one object.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取套菜明细
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public ChooseableFoodSetDto GetComponentDetail(int goodsId)
        {
            // Each call uses its own context, which is disposed after the result has been
            // unwrapped.
            using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                BaseDto<ChooseableFoodSetDto> result = ServiceHelper<GoodsComponentService>.GetService(dbContext).GetComponentDetail(goodsId);
                // A null wrapper gives null. A non-null wrapper returns its Result whether or not
                // its IsSuccess flag is set.
                if (result != null)
                {
                    return result.Result;
                }
                return null;
            }
        }

        /// <summary>
        /// 按会员类别取商品价格信息
        /// </summary>
        /// <param name="memberPriceType"></param>
        /// <returns></returns>
        public List<GoodsDto> GetCustomGoods(string memberPriceType)
        {
            using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                // Matching goods to the price type is done by GoodsService; the list it returns is
                // passed back unchanged.
                return ServiceHelper<GoodsService>.GetService(dbContext).GetGoodsBymemberPriceType(memberPriceType);
            }
        }

        /// <summary>
        /// 取商品ID
        /// </summary>
        /// <param name="memberPriceType">价格类型</param>
        /// <returns></returns>
        public List<int> GetGoodsIds(string memberPriceType)
        {
            using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                // Uses the same price-type argument as GetCustomGoods, but asks only for the
                // matching goods ids.
                return ServiceHelper<GoodsService>.GetService(dbContext).GetGoodsIds(memberPriceType);
            }
        }

        /// <summary>
        /// 卖掉商品
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public BaseDto<bool> SellOff(GoodsSaleDto info)
        {
            using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                // The sale is handled on a context of its own, separate from the other calls here.
                // Success or failure comes back in the BaseDto<bool> from GoodsSaleService.
                return ServiceHelper<GoodsSaleService>.GetService(dbContext).SellOff(info);
            }
        }
    }
}
