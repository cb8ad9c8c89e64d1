/*
 * Forwards three goods queries from a lazily created singleton to the GoodsServiceLogic singleton
 * and returns each result unchanged. The queries are combo detail by goods ID, and custom goods or
 * goods IDs by member price type.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.DataTransportObject.GoodsModel;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 菜品
    /// </summary>
    public class GoodsLogic
    {
        public static readonly object objLock = new object();
        private static GoodsLogic _instance;
        public static GoodsLogic Instance
        {
            get
            {
                // The null check and the assignment share one lock, so two threads that arrive
                // first cannot each create an instance.
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new GoodsLogic();
                    }

                }
                return _instance;
            }
        }

        private GoodsLogic() { }

        /// <summary>
        /// 获取菜品组合数据
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public ChooseableFoodSetDto GetComponentDetail(int goodsId)
        {
            // The goods ID goes straight to the service, so whatever it returns for an unknown ID
            // comes back unchanged.
            return Service.Business.Logic.GoodsServiceLogic.Instance.GetComponentDetail(goodsId);
        }

        /// <summary>
        /// 获取自定义菜品
        /// </summary>
        /// <param name="memberPriceType">会员价格类型</param>
        /// <returns></returns>
        public List<GoodsDto> GetCustomGoods(string memberPriceType)
        {
            return Service.Business.Logic.GoodsServiceLogic.Instance.GetCustomGoods(memberPriceType);
        }

        /// <summary>
        /// 获取菜品
        /// </summary>
        /// <param name="memberPriceType">会员价格类型</param>
        /// <returns></returns>
        public List<int> GetGoodsIds(string memberPriceType)
        {
            // Takes the same member-price-type input as GetCustomGoods but returns only IDs
            // instead of full goods DTOs.
            return Service.Business.Logic.GoodsServiceLogic.Instance.GetGoodsIds(memberPriceType);
        }
    }
}
