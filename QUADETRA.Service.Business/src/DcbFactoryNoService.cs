/*
 * Serves paged reads and single-record update, insert and delete for factory-number records.
 * Entities stay behind a generic repository and travel to callers as DTOs through AutoMapper maps
 * made in the constructor. Writes are committed within the same call by SaveChanges. Any exception
 * is logged, and the returned BaseDto then carries IsSuccess false and a fixed message.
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
	public class DcbFactoryNoService 
	{
		/// <summary>
		/// One repository instance per service, shared by the query and the three write methods.
		/// </summary>
		private IRepository<DcbFactoryNoEntity> _repository;

		public DcbFactoryNoService()
		{
			Mapper.CreateMap<DcbFactoryNoEntity, DcbFactoryNoDto>();
			// The reverse map lets Update and Insert build an entity straight from the incoming
			// DTO.
			Mapper.CreateMap<DcbFactoryNoDto, DcbFactoryNoEntity>();
			this._repository = RepositoryFactory<DcbFactoryNoEntity>.GetRepository();
		}

		public BaseDto<PageDto<DcbFactoryNoDto>> QueryDcbFactoryNo(DcbFactoryNoCondDto dcbfactorynoCondDto)
		{
			BaseDto<PageDto<DcbFactoryNoDto>> dcbfactorynoDto = new BaseDto<PageDto<DcbFactoryNoDto>>();
			try
			{
				// A null condition skips the query entirely, so Result stays null.
				if (dcbfactorynoCondDto != null)
				{
					IQueryable<DcbFactoryNoEntity> iquery = this._repository.Query(null);

					// A stable Id order is needed for consistent pages. PagedList counts pages
					// from 1 and throws when the index or size is below 1, and that exception is
					// handled by the catch below.
					var records = iquery.OrderBy(o => o.Id).ToPagedList(dcbfactorynoCondDto.CurrentPageIndex, dcbfactorynoCondDto.PageSize);
					dcbfactorynoDto.IsSuccess = true;

					var pageDto = new PageDto<DcbFactoryNoDto>
					{
                        ToalPage = records.PageCount,
                        CurrentPageIndex = records.PageNumber,
                        PageSize = records.PageSize,
                        TotalItem = records.TotalItemCount,
                        Items = new List<DcbFactoryNoDto>()
					};

					// The page is materialised, and each entity is mapped into the DTO list built
					// just above.
					records.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<DcbFactoryNoDto>(c)));

					dcbfactorynoDto.Result = pageDto;
				}
			}
			catch (Exception e)
			{
				var message = "查询dcb_factory_no列表出错";
                LogHelper.Instance.LogError(message, e);
				dcbfactorynoDto.IsSuccess = false;
				dcbfactorynoDto.Message = message;
			}

			return dcbfactorynoDto;
		}

		public BaseDto<int> UpdateDcbFactoryNo(DcbFactoryNoDto dcbfactorynoDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
            {
                var entity = Mapper.Map<DcbFactoryNoEntity>(dcbfactorynoDto);
				this._repository.Update(entity, false);
				// The int payload is left at its default, and only IsSuccess tells the caller
				// whether a row changed.
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "更新dcb_factory_no出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> InsertDcbFactoryNo(DcbFactoryNoDto dcbfactorynoDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                var entity = Mapper.Map<DcbFactoryNoEntity>(dcbfactorynoDto);
				this._repository.Insert(entity);
				// A save that reports zero rows counts as failure but leaves Message empty.
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "添加dcb_factory_no出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> DeleteDcbFactoryNo(int id)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                // Only the key is filled in on the entity handed to Delete.
                this._repository.Delete(new DcbFactoryNoEntity { Id = id });
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "删除dcb_factory_no出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

    }
}
