/*
 * Provides one shared instance whose single method returns every goods price-level record by
 * forwarding to ServiceFactory.Intance.GoodsLevelPriceServiceObj.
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

namespace LorveZo.Service.Business.Logic
{
    public class GoodsLevelPriceServiceLogic
    {
        private static readonly object _lockObj = new object();
        private static GoodsLevelPriceServiceLogic _instance = null;

        private GoodsLevelPriceServiceLogic()
        {
        }

        public static GoodsLevelPriceServiceLogic Instance
        {
            get
            {
                // The null check and the construction run under one lock, so concurrent first
                // callers receive the same instance.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsLevelPriceServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获得所有的商品价格级别
        /// </summary>
        /// <returns></returns>
        public List<GoodsLevelPriceDto> GetGoodsLevelPriceRecords()
        {
            // No filtering or paging happens here; the full list comes from the factory service.
            return ServiceFactory.Intance.GoodsLevelPriceServiceObj.GetGoodsLevelPriceRecords();
        }
    }
}
