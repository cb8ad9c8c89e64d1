/*
 * Looks up goods IDs by member price type through a lazily created singleton that hands the string
 * straight to the GoodsKindsServiceLogic singleton.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.DataTransportObject.GoodsModel;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 菜样
    /// </summary>
    public class GoodsKindsLogic
    {
        public static readonly object objLock = new object();
        private static GoodsKindsLogic _instance;
        public static GoodsKindsLogic Instance
        {
            get
            {
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsKindsLogic();
                    }

                }
                return _instance;
            }
        }

        private GoodsKindsLogic() { }

        /// <summary>
        /// 获取菜品
        /// </summary>
        /// <param name="memberPriceType">会员价格类型</param>
        /// <returns></returns>
        public List<int> GetGoodsIds(string memberPriceType)
        {
            // The price-type string is passed on unchecked, so the service decides what null or
            // empty input returns. GoodsLogic.GetGoodsIds takes the same argument but calls
            // GoodsServiceLogic instead.
            return Service.Business.Logic.GoodsKindsServiceLogic.Instance.GetGoodsIds(memberPriceType);
        }
    }
}
