/*
 * Provides paged listing, update, insert and delete for merchant unit records, mapping entities to
 * DTOs and back with AutoMapper and wrapping every outcome in a BaseDto instead of throwing. The
 * constructor registers both mapping directions and takes one repository from RepositoryFactory,
 * which all public methods then share. Each write method stages its change and calls SaveChanges
 * itself. Any exception is logged through LogHelper and reported as IsSuccess false with a fixed
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class MerchantUnitService
    {
        /// <summary>
        /// Set once in the constructor and used by every method. Staged changes reach the store
        /// only through the SaveChanges call that follows each write.
        /// </summary>
        IRepository<MerchantUnitEntity> _repository;

        public MerchantUnitService()
        {
            // Both directions are needed because reads map entity to DTO and writes map DTO to
            // entity.
            Mapper.CreateMap<MerchantUnitEntity, MerchantUnitDto>();
            Mapper.CreateMap<MerchantUnitDto, MerchantUnitEntity>();

            _repository = RepositoryFactory<MerchantUnitEntity>.GetRepository();

        }

        public BaseDto<PageDto<MerchantUnitDto>> QueryMerchantUnit(MerchantUnitCondDto merchantunitCondDto)
        {
            var result = new BaseDto<PageDto<MerchantUnitDto>>();

            try
            {
                // A null condition skips the query entirely, so the returned BaseDto keeps
                // IsSuccess at its default and Result unset.
                if (merchantunitCondDto != null)
                {
                    var merchantunitsQuery = this._repository.Query();

                    // Ordering by Id gives paging a stable order. PagedList takes a one-based page
                    // index, so CurrentPageIndex 2 with PageSize 10 yields rows 11 to 20; an index
                    // or size below one throws and lands in the catch.
                    var temp = merchantunitsQuery.OrderBy(o => o.Id).ToPagedList(merchantunitCondDto.CurrentPageIndex, merchantunitCondDto.PageSize);

                    result.IsSuccess = true;

                    var page = new PageDto<MerchantUnitDto>
                    {
                        ToalPage = temp.PageCount,
                        CurrentPageIndex = temp.PageNumber,
                        PageSize = temp.PageSize,
                        TotalItem = temp.TotalItemCount,
                        Items = new List<MerchantUnitDto>()
                    };

                    temp.ToList().ForEach(c => page.Items.Add(Mapper.Map<MerchantUnitDto>(c)));

                    result.Result = page;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "查询c_merchant_unit列表出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> UpdateMerchantUnit(MerchantUnitDto merchantunitDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // IsSuccess is true only when SaveChanges reports at least one affected row, and
                // Result is never filled in.
                this._repository.Update(Mapper.Map<MerchantUnitEntity>(merchantunitDto));

                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "更新c_merchant_unit出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> InsertMerchantUnit(MerchantUnitDto merchantunitDto)
        {
            var result = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<MerchantUnitEntity>(merchantunitDto));

                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "添加c_merchant_unit出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }

        public BaseDto<int> DeleteMerchantUnit(int id)
        {
            var result = new BaseDto<int>();

            try
            {
                // Only Id is set on the entity passed to Delete, so the row is identified by its
                // key alone.
                _repository.Delete(new MerchantUnitEntity { Id = id });

                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMessage = "删除c_merchant_unit出错";

                LogHelper.Instance.LogError(errorMessage, ex);

                result.IsSuccess = false;
                result.Message = errorMessage;
            }

            return result;
        }
    }
}
