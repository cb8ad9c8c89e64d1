/*
 * Provides paged listing, plus single-record update, insert and delete, for GoodsWeimodCode rows
 * through one repository fetched when the service is built. The constructor registers AutoMapper
 * maps in both directions, and every method below relies on them. No operation throws to its
 * caller. Each one reports its outcome through a BaseDto, and on an exception it logs a fixed
 * message that names the c_goods_weimod_code table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class GoodsWeimodCodeService
    {
        /// <summary>
        /// Every method shares this repository. Each write stages one change and calls SaveChanges
        /// straight away, so each call commits on its own.
        /// </summary>
        private IRepository<GoodsWeimodCodeEntity> _repository;
        public GoodsWeimodCodeService()
        {
            // The query uses the entity-to-DTO map, and update and insert use the DTO-to-entity
            // map. AutoMapper's static Map throws for a type pair that has no registered map.
            Mapper.CreateMap<GoodsWeimodCodeEntity, GoodsWeimodCodeDto>();
			Mapper.CreateMap<GoodsWeimodCodeDto, GoodsWeimodCodeEntity>();
            _repository = RepositoryFactory<GoodsWeimodCodeEntity>.GetRepository(null);
        }
        
        public BaseDto<PageDto<GoodsWeimodCodeDto>> QueryGoodsWeimodCode(Core.Condto.GoodsWeimodCodeCondDto goodsweimodcodeCondDto)
        {
            BaseDto<PageDto<GoodsWeimodCodeDto>> result = new BaseDto<PageDto<GoodsWeimodCodeDto>>();
            try
            {
				// A null condition skips the query, so the caller gets the result as constructed,
				// with no page attached.
				if (goodsweimodcodeCondDto != null)
				{
                    IQueryable<GoodsWeimodCodeEntity> query = _repository.Query();
                    // PagedList page indexes are 1-based, and an index or size below 1 throws into
                    // the catch. Ordering by Id keeps page boundaries stable: with 45 rows and
                    // PageSize 20, PageCount is 3 and page 2 holds rows 21 to 40.
                    IPagedList<GoodsWeimodCodeEntity> pagelist = query.OrderBy(o => o.Id).ToPagedList(goodsweimodcodeCondDto.CurrentPageIndex, goodsweimodcodeCondDto.PageSize);
                    // This is set before the items are mapped. If mapping throws, the catch sets
                    // it back to false and Result stays unset.
                    result.IsSuccess = true;
                    PageDto<GoodsWeimodCodeDto> page = new PageDto<GoodsWeimodCodeDto>
                    {
                        ToalPage = pagelist.PageCount, 
						CurrentPageIndex = pagelist.PageNumber, 
						PageSize = pagelist.PageSize, 
						TotalItem = pagelist.TotalItemCount,
                        Items = new List<GoodsWeimodCodeDto>()
                    };
                    pagelist.ToList().ForEach(c =>
                    {
                        page.Items.Add(Mapper.Map<GoodsWeimodCodeDto>(c));
                    });
                    result.Result = page;
				}
            }
            catch (Exception e)
            {
                var msg = "查询c_goods_weimod_code列表出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
		
        public BaseDto<int> UpdateGoodsWeimodCode(GoodsWeimodCodeDto goodsweimodcodeDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Update(Mapper.Map<GoodsWeimodCodeEntity>(goodsweimodcodeDto), false);
                // This is true only when the save reports at least one affected row. A save that
                // affects nothing returns false with no Message, and Result is never filled.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "更新c_goods_weimod_code出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        
        public BaseDto<int> InsertGoodsWeimodCode(GoodsWeimodCodeDto goodsweimodcodeDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Insert(Mapper.Map<GoodsWeimodCodeEntity>(goodsweimodcodeDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_goods_weimod_code出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        public BaseDto<int> DeleteGoodsWeimodCode(int id)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                // Only the key is set on this stub, so the delete is identified by Id alone and no
                // row is loaded first.
                _repository.Delete(new GoodsWeimodCodeEntity() {Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_goods_weimod_code出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
