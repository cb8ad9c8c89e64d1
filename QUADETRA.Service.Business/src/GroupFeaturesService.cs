/*
 * Offers paged reads and single-record writes of GroupFeatures data over one repository obtained
 * in the constructor. DTOs and entities are converted by AutoMapper maps that the constructor
 * registers in both directions. Every method catches its own exceptions, logs them under a fixed
 * message that names the c_group_features table, and returns a BaseDto whose IsSuccess and Message
 * carry the outcome.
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
    public class GroupFeaturesService
    {
        /// <summary>
        /// Every operation shares this repository. A write is committed by the SaveChanges call
        /// that follows it within the same method.
        /// </summary>
        private IRepository<GroupFeaturesEntity> _repository;
        public GroupFeaturesService()
        {
            Mapper.CreateMap<GroupFeaturesEntity, GroupFeaturesDto>();
			// The reverse map turns incoming DTOs into entities for update and insert.
			Mapper.CreateMap<GroupFeaturesDto, GroupFeaturesEntity>();
            _repository = RepositoryFactory<GroupFeaturesEntity>.GetRepository(null);
        }
        
        public BaseDto<PageDto<GroupFeaturesDto>> QueryGroupFeatures(Core.Condto.GroupFeaturesCondDto groupfeaturesCondDto)
        {
            BaseDto<PageDto<GroupFeaturesDto>> result = new BaseDto<PageDto<GroupFeaturesDto>>();
            try
            {
				// A null condition falls through, and the returned result carries no page.
				if (groupfeaturesCondDto != null)
				{
                    IQueryable<GroupFeaturesEntity> query = _repository.Query();
                    // Ordering by Id fixes which rows land on each page. For example, 7 rows with
                    // PageSize 3 give PageCount 3, and page 3 holds a single row.
                    IPagedList<GroupFeaturesEntity> pagelist = query.OrderBy(o => o.Id).ToPagedList(groupfeaturesCondDto.CurrentPageIndex, groupfeaturesCondDto.PageSize);
                    // This is marked successful before mapping. A mapping exception resets it in
                    // the catch, and Result is never assigned in that case.
                    result.IsSuccess = true;
                    PageDto<GroupFeaturesDto> page = new PageDto<GroupFeaturesDto>
                    {
                        ToalPage = pagelist.PageCount, 
						CurrentPageIndex = pagelist.PageNumber, 
						PageSize = pagelist.PageSize, 
						TotalItem = pagelist.TotalItemCount,
                        Items = new List<GroupFeaturesDto>()
                    };
                    // Items are mapped one by one and keep the Id order of the page.
                    pagelist.ToList().ForEach(c =>
                    {
                        page.Items.Add(Mapper.Map<GroupFeaturesDto>(c));
                    });
                    result.Result = page;
				}
            }
            catch (Exception e)
            {
                var msg = "查询c_group_features列表出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
		
        public BaseDto<int> UpdateGroupFeatures(GroupFeaturesDto groupfeaturesDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Update(Mapper.Map<GroupFeaturesEntity>(groupfeaturesDto), false);
                // Success means the save affected at least one row. A result of zero gives false
                // without a Message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "更新c_group_features出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        
        public BaseDto<int> InsertGroupFeatures(GroupFeaturesDto groupfeaturesDto)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                _repository.Insert(Mapper.Map<GroupFeaturesEntity>(groupfeaturesDto));
                // After insert, the same greater-than-zero check decides success, and the int
                // Result is left unset.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_group_features出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        public BaseDto<int> DeleteGroupFeatures(int id)
        {
            var result = new BaseDto<int> { IsSuccess = false };
            try
            {
                // A stub that carries only the Id is enough for the delete, so the caller supplies
                // just the key.
                _repository.Delete(new GroupFeaturesEntity() {Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_group_features出错";
                Core.LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
