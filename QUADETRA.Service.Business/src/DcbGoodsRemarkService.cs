/*
 * Reads goods-remark records in pages and changes them one at a time, mapping between the stored
 * entity and the transfer DTO with AutoMapper. The constructor registers the maps in both
 * directions and takes a repository from RepositoryFactory. Update, insert and delete each commit
 * right away through SaveChanges and judge success by the affected row count. Any exception is
 * logged and becomes IsSuccess false with a fixed message, not a rethrow.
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
	public class DcbGoodsRemarkService 
	{
		/// <summary>
		/// The single repository used by every operation on this instance.
		/// </summary>
		private IRepository<DcbGoodsRemarkEntity> _repository;

		public DcbGoodsRemarkService()
		{
			Mapper.CreateMap<DcbGoodsRemarkEntity, DcbGoodsRemarkDto>();
			Mapper.CreateMap<DcbGoodsRemarkDto, DcbGoodsRemarkEntity>();
			this._repository = RepositoryFactory<DcbGoodsRemarkEntity>.GetRepository();
		}

		public BaseDto<PageDto<DcbGoodsRemarkDto>> QueryDcbGoodsRemark(DcbGoodsRemarkCondDto dcbgoodsremarkCondDto)
		{
			BaseDto<PageDto<DcbGoodsRemarkDto>> dcbgoodsremarkDto = new BaseDto<PageDto<DcbGoodsRemarkDto>>();
			try
			{
				// A null condition yields a BaseDto with no Result and no message.
				if (dcbgoodsremarkCondDto != null)
				{
					IQueryable<DcbGoodsRemarkEntity> iquery = this._repository.Query(null);

					// Without the Id order, paging could return rows in an unstable order. A page
					// size of 0 makes PagedList throw, which lands in the catch.
					var records = iquery.OrderBy(o => o.Id).ToPagedList(dcbgoodsremarkCondDto.CurrentPageIndex, dcbgoodsremarkCondDto.PageSize);
					dcbgoodsremarkDto.IsSuccess = true;

					// PageNumber and PageSize are copied from PagedList's view of the request, and
					// TotalItem counts all rows, not just this page.
					var pageDto = new PageDto<DcbGoodsRemarkDto>
					{
                        ToalPage = records.PageCount,
                        CurrentPageIndex = records.PageNumber,
                        PageSize = records.PageSize,
                        TotalItem = records.TotalItemCount,
                        Items = new List<DcbGoodsRemarkDto>()
					};

					// Entities are mapped one by one into the DTO list built just above.
					records.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<DcbGoodsRemarkDto>(c)));

					dcbgoodsremarkDto.Result = pageDto;
				}
			}
			catch (Exception e)
			{
				var message = "查询dcb_goods_remark列表出错";
                LogHelper.Instance.LogError(message, e);
				dcbgoodsremarkDto.IsSuccess = false;
				dcbgoodsremarkDto.Message = message;
			}

			return dcbgoodsremarkDto;
		}

		public BaseDto<int> UpdateDcbGoodsRemark(DcbGoodsRemarkDto dcbgoodsremarkDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
            {
                var entity = Mapper.Map<DcbGoodsRemarkEntity>(dcbgoodsremarkDto);
				this._repository.Update(entity, false);
				// Zero affected rows yields IsSuccess false without setting Message. Only an
				// exception fills in Message.
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "更新dcb_goods_remark出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> InsertDcbGoodsRemark(DcbGoodsRemarkDto dcbgoodsremarkDto)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                var entity = Mapper.Map<DcbGoodsRemarkEntity>(dcbgoodsremarkDto);
				// Success again depends on SaveChanges returning more than zero.
				this._repository.Insert(entity);
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "添加dcb_goods_remark出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

		public BaseDto<int> DeleteDcbGoodsRemark(int id)
		{
			BaseDto<int> result = new BaseDto<int>();
			try
			{
                // Delete receives a fresh entity holding only the given Id, and no record is
                // loaded first.
                this._repository.Delete(new DcbGoodsRemarkEntity { Id = id });
				result.IsSuccess = this._repository.SaveChanges() > 0;
			}
			catch (Exception e)
			{
				var message = "删除dcb_goods_remark出错";
                LogHelper.Instance.LogError(message, e);
				result.IsSuccess = false;
				result.Message = message;
			}
			return result;
		}

    }
}
