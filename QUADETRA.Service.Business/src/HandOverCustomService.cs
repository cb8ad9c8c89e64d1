/*
 * Lists HandOverCustom rows one page at a time and updates, inserts or deletes a single row, all
 * through one repository created with the service. AutoMapper maps registered in the constructor
 * convert between DTOs and entities, so mapping depends on an instance existing first. Each method
 * keeps exceptions inside: it logs them with a fixed message that names c_hand_over_custom and
 * returns a BaseDto with IsSuccess false and that message.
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
    public class HandOverCustomService
    {
        private IRepository<HandOverCustomEntity> _repository;
        public HandOverCustomService()
        {
            // Listing needs the entity-to-DTO direction, and update and insert need the opposite
            // one. Both are registered here.
            Mapper.CreateMap<HandOverCustomEntity, HandOverCustomDto>();
			Mapper.CreateMap<HandOverCustomDto, HandOverCustomEntity>();
            _repository = RepositoryFactory<HandOverCustomEntity>.GetRepository(null);
        }
        
        public BaseDto<PageDto<HandOverCustomDto>> QueryHandOverCustom(Core.Condto.HandOverCustomCondDto handovercustomCondDto)
        {
            BaseDto<PageDto<HandOverCustomDto>> result = new BaseDto<PageDto<HandOverCustomDto>>();
            try
            {
				// If the condition is null, nothing is queried and the returned result holds no
				// page.
				if (handovercustomCondDto != null)
				{
                    IQueryable<HandOverCustomEntity> query = _repository.Query();
                    // With no rows at all, PagedList yields PageCount 0 and TotalItem 0, and Items
                    // stays empty. That empty page still counts as a success.
                    IPagedList<HandOverCustomEntity> pagelist = query.OrderBy(o => o.Id).ToPagedList(handovercustomCondDto.CurrentPageIndex, handovercustomCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<HandOverCustomDto> page = new PageDto<HandOverCustomDto>
                    {
                        ToalPage = pagelist.PageCount, 
						CurrentPageIndex = pagelist.PageNumber, 
						PageSize = pagelist.PageSize, 
						TotalItem = pagelist.TotalItemCount,
                        Items = new List<HandOverCustomDto>()
                    };
                    // Mapping runs on the materialized page, so only PageSize entities at most are
                    // converted.
                    pagelist.ToList().ForEach(c =>
                    {
                        page.Items.Add(Mapper.Map<HandOverCustomDto>(c));
                    });
                    result.Result = page;
				}
            }
            catch (Exception e)
            {
                var msg = "查询c_hand_over_custom列表出错";
                Core.LogHelper.Instance.LogError(msg, e);
                // This overrides any success set earlier in the try, so a partly built page is
                // never reported as successful.
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
		
        public BaseDto<int> UpdateHandOverCustom(HandOverCustomDto handovercustomDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Update(Mapper.Map<HandOverCustomEntity>(handovercustomDto), false);
                // Success requires the save to report affected rows. A zero count returns false
                // with no Message explaining why.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "更新c_hand_over_custom出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        
        public BaseDto<int> InsertHandOverCustom(HandOverCustomDto handovercustomDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Insert(Mapper.Map<HandOverCustomEntity>(handovercustomDto));
                // The mapped entity is saved immediately, and a failed save is reported as false,
                // not thrown.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_hand_over_custom出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        public BaseDto<int> DeleteHandOverCustom(int id)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                // Only the Id on this stub identifies the row, so no other field of the DTO
                // matters for deletion.
                _repository.Delete(new HandOverCustomEntity() {Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_hand_over_custom出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
