/*
 * Provides paged listing and single-record insert, update and delete for district data, each
 * returning a BaseDto with a success flag, an optional result and an error message. The
 * constructor prepares AutoMapper maps between DistrictEntity and DistrictDto and fetches the
 * repository that every method shares. Queries order rows by Id, cut out one page and map it to
 * DTOs. Writes map the incoming DTO to an entity and commit through SaveChanges. Exceptions are
 * caught, logged through LogHelper and turned into IsSuccess false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class DistrictService
    {
        /// <summary>
        /// Set in the constructor and used by all four methods for both reading and writing.
        /// </summary>
        private IRepository<DistrictEntity> _repository;
        public DistrictService()
        {
            // These registrations must exist before any Map call below, one direction for reading
            // and the other for writing.
            Mapper.CreateMap<DistrictEntity, DistrictDto>();
            Mapper.CreateMap<DistrictDto, DistrictEntity>();
            this._repository = RepositoryFactory<DistrictEntity>.GetRepository();
        }

        public BaseDto<PageDto<DistrictDto>> QueryDistrict(DistrictCondDto districtCondDto)
        {
            BaseDto<PageDto<DistrictDto>> baseDto = new BaseDto<PageDto<DistrictDto>>();
            try
            {
                // When the condition is null, nothing is queried and the BaseDto comes back
                // without IsSuccess or Result assigned here.
                if (null != districtCondDto)
                {
                    var result = _repository.Query();
                    // Sorting by Id gives paging a stable order. CurrentPageIndex is one-based, so
                    // index 2 with PageSize 20 covers rows 21 to 40. A page number or size below
                    // one makes PagedList throw, which is caught below.
                    var pageResult = result.OrderBy(o => o.Id).ToPagedList(districtCondDto.CurrentPageIndex, districtCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<DistrictDto> pageDto = new PageDto<DistrictDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<DistrictDto>()
                    };
                    // Converts only the rows of this page, so a request past the last page yields
                    // an empty Items list while the totals stay filled.
                    pageResult.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<DistrictDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // This fixed message is all the caller sees, and the exception itself is only
                // logged.
                string message = "查询district列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> UpdateDistrict(DistrictDto districtDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<DistrictEntity>(districtDto));
                // Any positive count from SaveChanges counts as success, and zero changed rows
                // reports failure with no Message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新district出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertDistrict(DistrictDto districtDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<DistrictEntity>(districtDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加district出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteDistrict(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only the key is filled on this entity, so the delete is identified by id alone,
                // without reading the row first.
                _repository.Delete(new DistrictEntity
                {
                    Id = id
                });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除district出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
