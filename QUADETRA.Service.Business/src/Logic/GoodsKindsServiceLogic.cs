/*
 * Provides one shared instance that looks up goods-kind ids by member price type. For each call it
 * opens a fresh "defaultConnectDB" context and hands it to a GoodsKindsService obtained through
 * ServiceHelper.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Repository;
using PagedList;
using System.Data.Entity;
using System.Collections.Generic;
using LorveZo.Service.Business;
using LorveZo.Service.Core.CloudServiceDto;

namespace LorveZo.Service.Business.Logic
{
    public class GoodsKindsServiceLogic
    {
        private static readonly object _lockObj = new object();
        private static GoodsKindsServiceLogic _instance = null;

        private GoodsKindsServiceLogic()
        {
        }

        public static GoodsKindsServiceLogic Instance
        {
            get
            {
                // Locking both the null check and the construction means concurrent first callers
                // share one object.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsKindsServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 取商品种类ID
        /// </summary>
        /// <param name="memberPriceType">价格类型</param>
        /// <returns></returns>
        public List<int> GetGoodsIds(string memberPriceType)
        {
            // The context exists only for this call. It is disposed when the block exits, after
            // GetKindsIds has produced the list, and nothing is kept between calls.
            using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
            {
                // The price-type string is passed unchanged; how it matches kinds is decided by
                // GoodsKindsService.
                return ServiceHelper<GoodsKindsService>.GetService(dbContext).GetKindsIds(memberPriceType);
            }
        }
    }
}
