/*
 * Provides paged listing, lookup by id, insert, update and delete of privilege records, converting
 * between PrivilegeEntity and PrivilegeDto with AutoMapper. Each instance takes its repository
 * from RepositoryFactory. Every write calls SaveChanges on that repository right after the change,
 * so success means at least one row was affected. Except for the id lookup, each method catches
 * any exception, logs it through LogHelper and returns a BaseDto with IsSuccess false and a fixed
 * message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class PrivilegeService
    {
        IRepository<PrivilegeEntity> _repository;
        public PrivilegeService()
        {
            // The maps are registered on the static AutoMapper.Mapper, so each construction of
            // this service registers them again. Both directions are needed: reads map entity to
            // DTO, and writes map DTO to entity.
            AutoMapper.Mapper.CreateMap<PrivilegeEntity, PrivilegeDto>();
            AutoMapper.Mapper.CreateMap <PrivilegeDto, PrivilegeEntity>();
            _repository = RepositoryFactory<PrivilegeEntity>.GetRepository();
        }
        /// <summary>  
        /// 根据id查询PrivilegeEntity    
        /// </summary>  
        /// <param name="privilegeId">privilegeId</param>  
        public PrivilegeDto QueryPrivilegeById(string privilegeId)
        {
            // Reads without change tracking and projects into a new PrivilegeDto that holds only
            // Category_id, Discount and Name, so any other DTO members, Id included, keep their
            // defaults. Returns null when no row matches. Unlike the other methods it has no
            // try/catch, so database errors reach the caller.
            var privilege = _repository.GetDbSet().AsNoTracking().Where(it => it.Id == privilegeId).Select(o => new PrivilegeDto
            {
                   Category_id=o.Category_id,
                   Discount=o.Discount,
                   Name=o.Name      
            }).FirstOrDefault();
            return privilege;
        }
        /// <summary>  
        /// 查询PrivilegeEntity列表    
        /// </summary>  
        /// <param name="privilegeCondDto">privilegeCondDto</param>  
        public BaseDto<PageDto<PrivilegeDto>> QueryPrivilege(PrivilegeCondDto privilegeCondDto)
        {
            var result = new BaseDto<PageDto<PrivilegeDto>>();
            try
            {
                if (privilegeCondDto != null)
                {
                    var query = _repository.Query(null);
                    // Rows are ordered by Id before paging so each page holds a fixed slice.
                    // PagedList treats CurrentPageIndex as 1-based: 45 rows with PageSize 20 give
                    // PageCount 3, and page 3 holds 5 items. A page index or size below 1 throws,
                    // and the catch turns that into a failed result.
                    var privilegeEntity = query.OrderBy(o => o.Id).ToPagedList(privilegeCondDto.CurrentPageIndex, privilegeCondDto.PageSize);
                    result.IsSuccess = true;
                    var privilegeDto = new PageDto<PrivilegeDto> 
                    {   
                        ToalPage = privilegeEntity.PageCount, 
                        CurrentPageIndex = privilegeEntity.PageNumber, 
                        PageSize = privilegeEntity.PageSize, 
                        TotalItem = privilegeEntity.TotalItemCount, 
                        Items = new List<PrivilegeDto>() 
                    };
                    privilegeEntity.ToList().ForEach(c => privilegeDto.Items.Add(AutoMapper.Mapper.Map<PrivilegeDto>(c)));
                    result.Result = privilegeDto;
                }
            }
            catch (Exception ex)
            {
                var errormsg = "查询privilege列表出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
        /// <summary>  
        /// 修改PrivilegeEntity
        /// </summary>  
        /// <param name="privilegeDto">privilegeDto</param>  
        public BaseDto<int> UpdatePrivilege(PrivilegeDto privilegeDto)
        {
            var result = new BaseDto<int> ();
            try
            {
                // The DTO is mapped to a new entity instance before it goes to the repository. The
                // int Result of the BaseDto is never filled in; only IsSuccess and Message are
                // set.
                _repository.Update(AutoMapper.Mapper.Map<PrivilegeEntity>(privilegeDto), false);

                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "更新privilege出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 新增PrivilegeEntity
        /// </summary>  
        /// <param name="privilegeDto">privilegeDto</param>  
        public BaseDto<int> InsertPrivilege(PrivilegeDto privilegeDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(AutoMapper.Mapper.Map<PrivilegeEntity>(privilegeDto));

                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "添加privilege出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 删除PrivilegeEntity
        /// </summary>  
        /// <param name="id">id</param>  
        public BaseDto<int> DeletePrivilege(string id)
        {
            var result = new BaseDto<int>();
            try
            {
                // The entity passed to Delete carries only the string Id, which is the key that
                // identifies the row to remove.
                _repository.Delete(new PrivilegeEntity { Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "删除privilege出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
    }
}
