/*
 * Supplies the member-level price records to the client through a lazily created singleton whose
 * one method returns the service layer's list as is.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 会员价格逻辑
    /// </summary>
    public class GoodsLevelPriceLogic
    {
        private GoodsLevelPriceLogic() { }

        private static readonly object _lockObj = new object();
        private static GoodsLevelPriceLogic _instance;

        public static GoodsLevelPriceLogic Instance
        {
            get
            {
                // Creation happens inside the lock, so concurrent first access still builds a
                // single instance; the private constructor stops other code from making more.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsLevelPriceLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取会员价格
        /// </summary>
        /// <returns></returns>
        public List<GoodsLevelPriceDto> GetGoodsLevelPriceRecords()
        {
            return Service.Business.Logic.GoodsLevelPriceServiceLogic.Instance.GetGoodsLevelPriceRecords();
        }
    }
}
