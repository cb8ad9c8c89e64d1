/*
 * Handles paged listing and single-record changes for HandOver rows through one repository
 * acquired in the constructor. The constructor also registers the two-way AutoMapper maps that
 * every method relies on. Failures never leave a method: they are logged with a fixed message that
 * names c_hand_over and returned as a BaseDto with IsSuccess false and that message.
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
    public class HandOverService
    {
        /// <summary>
        /// This repository is shared by all operations. Each write commits through its own
        /// SaveChanges call.
        /// </summary>
        private IRepository<HandOverEntity> _repository;
        public HandOverService()
        {
            // The query maps entities to DTOs, and update and insert map DTOs back to entities.
            Mapper.CreateMap<HandOverEntity, HandOverDto>();
			Mapper.CreateMap<HandOverDto, HandOverEntity>();
            _repository = RepositoryFactory<HandOverEntity>.GetRepository(null);
        }
        
        public BaseDto<PageDto<HandOverDto>> QueryHandOver(Core.Condto.HandOverCondDto handoverCondDto)
        {
            BaseDto<PageDto<HandOverDto>> result = new BaseDto<PageDto<HandOverDto>>();
            try
            {
				// A null condition skips the whole query, and no page is returned.
				if (handoverCondDto != null)
				{
                    IQueryable<HandOverEntity> query = _repository.Query();
                    // A page past the end yields an empty page, not an error: 10 rows with
                    // PageSize 5 and index 4 give PageCount 2, PageNumber 4 and no items.
                    IPagedList<HandOverEntity> pagelist = query.OrderBy(o => o.Id).ToPagedList(handoverCondDto.CurrentPageIndex, handoverCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<HandOverDto> page = new PageDto<HandOverDto>
                    {
                        ToalPage = pagelist.PageCount, 
						CurrentPageIndex = pagelist.PageNumber, 
						PageSize = pagelist.PageSize, 
						TotalItem = pagelist.TotalItemCount,
                        Items = new List<HandOverDto>()
                    };
                    // The entities are converted in Id order into the page's fresh Items list.
                    pagelist.ToList().ForEach(c =>
                    {
                        page.Items.Add(Mapper.Map<HandOverDto>(c));
                    });
                    result.Result = page;
				}
            }
            catch (Exception e)
            {
                var msg = "查询c_hand_over列表出错";
                Core.LogHelper.Instance.LogError(msg, e);
                // The earlier success flag is reset here, and Result was never assigned because
                // assignment is the last step.
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
		
        public BaseDto<int> UpdateHandOver(HandOverDto handoverDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Update(Mapper.Map<HandOverEntity>(handoverDto), false);
                // This reports true only when at least one row was written. A zero-row save yields
                // false without a Message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "更新c_hand_over出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        
        public BaseDto<int> InsertHandOver(HandOverDto handoverDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Insert(Mapper.Map<HandOverEntity>(handoverDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_hand_over出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        public BaseDto<int> DeleteHandOver(int id)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                // The delete needs only the key, so a stub carrying just the Id is handed to the
                // repository.
                _repository.Delete(new HandOverEntity() {Id = id});
                // This uses the same affected-rows rule as the other writes, and the int Result is
                // never set.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_hand_over出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
