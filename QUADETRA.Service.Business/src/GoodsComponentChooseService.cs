/*
 * Handles goods component choose records keyed by Choose_id: a paged listing plus single-record
 * update, insert and delete, with AutoMapper converting between GoodsComponentChooseEntity and
 * GoodsComponentChooseDto. Data access goes through the Repository inherited from BaseService,
 * which receives the optional DbContext from the constructor. Each method catches any exception,
 * logs it with a fixed text and returns a BaseDto whose IsSuccess and Message carry the outcome;
 * only the query sets Result.
 */
using AutoMapper;
using PagedList;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class GoodsComponentChooseService : BaseService<GoodsComponentChooseEntity>
    {
        public GoodsComponentChooseService(DbContext dbContext = null)
            : base(dbContext)
        {
            // 设置需要进行AutoMapper的属性
            Mapper.CreateMap<GoodsComponentChooseEntity, GoodsComponentChooseDto>();
            // Registered in AutoMapper's global static configuration on every construction. The
            // Dto-to-Entity map feeds Update and Insert, and the reverse map feeds the listing.
            Mapper.CreateMap<GoodsComponentChooseDto, GoodsComponentChooseEntity>();
        }

        public BaseDto<PageDto<GoodsComponentChooseDto>> QueryGoodsComponentChoose(GoodsComponentChooseCondDto goodscomponentchooseCondDto)
        {
            BaseDto<PageDto<GoodsComponentChooseDto>> baseDto = new BaseDto<PageDto<GoodsComponentChooseDto>>();
            try
            {
                // Without a condition no query runs, and the returned BaseDto has neither a Result
                // nor a Message.
                if (goodscomponentchooseCondDto != null)
                {
                    var q = Repository.Query().OrderBy(c => c.Choose_id);
                    // This query is ordered by Choose_id so that it can be paged.
                    var result = q.ToPagedList(goodscomponentchooseCondDto.CurrentPageIndex, goodscomponentchooseCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<GoodsComponentChooseDto>
                    {
                        ToalPage = result.PageCount,
                        CurrentPageIndex = result.PageNumber,
                        PageSize = result.PageSize,
                        TotalItem = result.TotalItemCount,
                        Items = new System.Collections.Generic.List<GoodsComponentChooseDto>()
                    };
                    // ToList copies the page that was already fetched, and each entity is mapped
                    // into Items in Choose_id order.
                    result.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<GoodsComponentChooseDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (System.Exception ex)
            {
                string message = "查询c_goods_component_choose列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateGoodsComponentChoose(GoodsComponentChooseDto goodscomponentchooseDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The mapped entity carries only what the DTO holds, Choose_id included, so DTO
                // fields left unset reach Update as defaults.
                Repository.Update(Mapper.Map<GoodsComponentChooseEntity>(goodscomponentchooseDto), false);
                // More than zero affected rows counts as success; zero fails quietly with no
                // Message.
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "更新c_goods_component_choose出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertGoodsComponentChoose(GoodsComponentChooseDto goodscomponentchooseDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<GoodsComponentChooseEntity>(goodscomponentchooseDto));
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "添加c_goods_component_choose出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteGoodsComponentChoose(int chooseId)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The stub is keyed by Choose_id, matching the parameter, and that key is the only
                // property set on it.
                Repository.Delete(new GoodsComponentChooseEntity { Choose_id = chooseId });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "删除c_goods_component_choose出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
