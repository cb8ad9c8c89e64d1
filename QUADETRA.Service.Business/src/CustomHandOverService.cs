/*
 * Lists custom hand-over records page by page and updates, inserts and deletes them, converting
 * between the stored entity and the caller's DTO. The constructor sets up the AutoMapper maps and
 * the repository, and the methods rely on both. Each public method wraps its outcome in a BaseDto
 * and catches every exception. A caught exception is logged and reported as IsSuccess false with a
 * fixed message, not rethrown.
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
	public class CustomHandOverService 
	{
		/// <summary>
		/// Fetched once per instance from RepositoryFactory and used by all four operations of that
		/// instance.
		/// </summary>
		private IRepository<CustomHandOverEntity> _repository;

		public CustomHandOverService()
		{
			// Registers both directions on AutoMapper's static Mapper: entity to DTO for the query
			// result and DTO to entity for writes. Each new instance registers them again.
			Mapper.CreateMap<CustomHandOverEntity, CustomHandOverDto>();
			Mapper.CreateMap<CustomHandOverDto, CustomHandOverEntity>();
			this._repository = RepositoryFactory<CustomHandOverEntity>.GetRepository();
		}

		public BaseDto<PageDto<CustomHandOverDto>> QueryCustomHandOver(CustomHandOverCondDto customhandoverCondDto)
		{
			BaseDto<PageDto<CustomHandOverDto>> customhandoverDto = new BaseDto<PageDto<CustomHandOverDto>>();
			try
			{
				// With a null condition nothing is queried, and the returned BaseDto keeps its
				// default IsSuccess and a null Result.
				if (customhandoverCondDto != null)
				{
					IQueryable<CustomHandOverEntity> iquery = this._repository.Query(null);

					// Ordering by Id gives paging a fixed order, so pages do not overlap. For
					// example, page 2 with size 10 over 25 rows yields rows 11–20 and PageCount 3.
					// Only the paging fields of the condition are read.
					var records = iquery.OrderBy(o => o.Id).ToPagedList(customhandoverCondDto.CurrentPageIndex, customhandoverCondDto.PageSize);
					customhandoverDto.IsSuccess = true;

					var pageDto = new PageDto<CustomHandOverDto>
					{
                        ToalPage = records.PageCount,
                        CurrentPageIndex = records.PageNumber,
                        PageSize = records.PageSize,
                        TotalItem = records.TotalItemCount,
                        Items = new List<CustomHandOverDto>()
					};

					// IsSuccess is already true here, so if a mapping throws, the catch turns it
					// back to false.
					records.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<CustomHandOverDto>(c)));

					customhandoverDto.Result = pageDto;
				}
			}
			catch (Exception e)
			{
				var message = "查询custom_hand_over列表出错";
                LogHelper.Instance.LogError(message, e);
				customhandoverDto.IsSuccess = false;
				customhandoverDto.Message = message;
			}

			return customhandoverDto;
		}

		public BaseDto<int> UpdateCustomHandOver(CustomHandOverDto customhandoverDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
            {
                var entity = Mapper.Map<CustomHandOverEntity>(customhandoverDto);
				this._repository.Update(entity, false);
				// Success needs at least one affected row. Zero rows gives IsSuccess false with no
				// Message, and Result is never set.
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "更新custom_hand_over出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> InsertCustomHandOver(CustomHandOverDto customhandoverDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                var entity = Mapper.Map<CustomHandOverEntity>(customhandoverDto);
				this._repository.Insert(entity);
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "添加custom_hand_over出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> DeleteCustomHandOver(int id)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                // A stub entity carrying only Id is passed, and all its other fields keep their
                // defaults.
                this._repository.Delete(new CustomHandOverEntity { Id = id });
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "删除custom_hand_over出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

    }
}
