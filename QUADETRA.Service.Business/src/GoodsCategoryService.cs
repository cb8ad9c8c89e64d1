/*
 * Serves goods category records: a paged listing plus single-record update, insert and delete,
 * with AutoMapper converting between GoodsCategoryEntity and GoodsCategoryDto. It inherits from
 * BaseService, whose Repository property supplies the data access, so this class keeps no
 * repository of its own. Every method catches any exception, logs it with a fixed text, stores
 * that text in Message and clears IsSuccess. The write methods judge success by the row count that
 * SaveChanges returns.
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
    public class GoodsCategoryService : BaseService<GoodsCategoryEntity>
    {
        /// <summary>
        /// The optional DbContext is handed straight to BaseService; callers that omit it pass null
        /// through.
        /// </summary>
        public GoodsCategoryService(DbContext dbContext = null)
            : base(dbContext)
        {
            // 设置需要进行AutoMapper的属性
            Mapper.CreateMap<GoodsCategoryEntity, GoodsCategoryDto>();
            // The maps go into AutoMapper's global static configuration, so they are registered
            // again on each construction and shared by every caller. The Dto-to-Entity map serves
            // the writes, and the other map serves the query.
            Mapper.CreateMap<GoodsCategoryDto, GoodsCategoryEntity>();
        }

        public BaseDto<PageDto<GoodsCategoryDto>> QueryGoodsCategory(GoodsCategoryCondDto goodscategoryCondDto)
        {
            BaseDto<PageDto<GoodsCategoryDto>> baseDto = new BaseDto<PageDto<GoodsCategoryDto>>();
            try
            {
                // A null condition skips the query, so the caller gets a BaseDto with no Result
                // and no Message.
                if (goodscategoryCondDto != null)
                {
                    var q = Repository.Query();
                    // Example: page 1 of size 20 over 7 rows gives a PageCount of 1 and a
                    // TotalItemCount of 7, with all seven items. The Id order decides which rows
                    // land on which page.
                    var result = q.OrderBy(o=>o.Id).ToPagedList(goodscategoryCondDto.CurrentPageIndex, goodscategoryCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<GoodsCategoryDto>
                    {
                        ToalPage = result.PageCount,
                        CurrentPageIndex = result.PageNumber,
                        PageSize = result.PageSize,
                        TotalItem = result.TotalItemCount,
                        Items = new System.Collections.Generic.List<GoodsCategoryDto>()
                    };
                    result.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<GoodsCategoryDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (System.Exception ex)
            {
                string message = "查询c_goods_category列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateGoodsCategory(GoodsCategoryDto goodscategoryDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The mapped entity comes only from the DTO, so fields the caller left unset reach
                // Update as their default values.
                Repository.Update(Mapper.Map<GoodsCategoryEntity>(goodscategoryDto), false);
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "更新c_goods_category出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertGoodsCategory(GoodsCategoryDto goodscategoryDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<GoodsCategoryEntity>(goodscategoryDto));
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "添加c_goods_category出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteGoodsCategory(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only the Id is filled in; that key alone identifies the row to remove.
                Repository.Delete(new GoodsCategoryEntity { Id = id });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "删除c_goods_category出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
