/*
 * Wraps goods-category records in four operations: a paged listing plus update, insert and delete.
 * Each operation converts with AutoMapper between the entity the repository holds and the DTO
 * callers use. The maps must exist before any call, so the constructor registers them before
 * obtaining the repository. Each method returns a BaseDto, and any exception is caught, logged and
 * reported as IsSuccess false with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
	public class DcbGoodsCategoryService 
	{
		/// <summary>
		/// Set in the constructor from RepositoryFactory and reused by every method of this
		/// instance.
		/// </summary>
		private IRepository<DcbGoodsCategoryEntity> _repository;

		public DcbGoodsCategoryService()
		{
			// The registrations go to the global static Mapper and are repeated whenever another
			// instance is constructed.
			Mapper.CreateMap<DcbGoodsCategoryEntity, DcbGoodsCategoryDto>();
			Mapper.CreateMap<DcbGoodsCategoryDto, DcbGoodsCategoryEntity>();
			this._repository = RepositoryFactory<DcbGoodsCategoryEntity>.GetRepository();
		}

		public BaseDto<PageDto<DcbGoodsCategoryDto>> QueryDcbGoodsCategory(DcbGoodsCategoryCondDto dcbgoodscategoryCondDto)
		{
			BaseDto<PageDto<DcbGoodsCategoryDto>> dcbgoodscategoryDto = new BaseDto<PageDto<DcbGoodsCategoryDto>>();
			try
			{
				// Passing null returns an empty BaseDto whose IsSuccess keeps its default value.
				if (dcbgoodscategoryCondDto != null)
				{
					// The condition contributes only CurrentPageIndex and PageSize, so the query
					// itself carries no filter.
					IQueryable<DcbGoodsCategoryEntity> iquery = this._repository.Query(null);

					// Sorting by Id fixes which rows fall on each page. For instance, with 7 rows
					// and size 3, page 3 holds the 7th row alone and PageCount is 3.
					var records = iquery.OrderBy(o => o.Id).ToPagedList(dcbgoodscategoryCondDto.CurrentPageIndex, dcbgoodscategoryCondDto.PageSize);
					dcbgoodscategoryDto.IsSuccess = true;

					var pageDto = new PageDto<DcbGoodsCategoryDto>
					{
                        ToalPage = records.PageCount,
                        CurrentPageIndex = records.PageNumber,
                        PageSize = records.PageSize,
                        TotalItem = records.TotalItemCount,
                        Items = new List<DcbGoodsCategoryDto>()
					};

					// A failing map here comes after IsSuccess was set true, and the catch then
					// resets it.
					records.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<DcbGoodsCategoryDto>(c)));

					dcbgoodscategoryDto.Result = pageDto;
				}
			}
			catch (Exception e)
			{
				var message = "查询dcb_goods_category列表出错";
                LogHelper.Instance.LogError(message, e);
				dcbgoodscategoryDto.IsSuccess = false;
				dcbgoodscategoryDto.Message = message;
			}

			return dcbgoodscategoryDto;
		}

		public BaseDto<int> UpdateDcbGoodsCategory(DcbGoodsCategoryDto dcbgoodscategoryDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
            {
                var entity = Mapper.Map<DcbGoodsCategoryEntity>(dcbgoodscategoryDto);
				// The whole mapped entity is handed to Update, so DTO fields left empty become
				// empty entity values.
				this._repository.Update(entity, false);
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "更新dcb_goods_category出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> InsertDcbGoodsCategory(DcbGoodsCategoryDto dcbgoodscategoryDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                var entity = Mapper.Map<DcbGoodsCategoryEntity>(dcbgoodscategoryDto);
				this._repository.Insert(entity);
				// IsSuccess is true only when SaveChanges reports at least one row.
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "添加dcb_goods_category出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> DeleteDcbGoodsCategory(int id)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                // The delete targets the row through a new entity holding just the given Id.
                this._repository.Delete(new DcbGoodsCategoryEntity { Id = id });
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "删除dcb_goods_category出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

    }
}
