/*
 * Gives paged listing, insert, update and delete of province records, converting between
 * ProvincesEntity and ProvincesDto with AutoMapper maps registered in the constructor. The
 * repository comes from RepositoryFactory, and each write is followed at once by SaveChanges,
 * whose affected-row count decides IsSuccess. Every method catches any exception, logs it via
 * LogHelper and reports failure through BaseDto with a fixed message rather than throwing.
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
    public class ProvincesService
    {
        IRepository<ProvincesEntity> _repository;
        public ProvincesService()
        {
            // Both map directions are registered on the static AutoMapper.Mapper on each
            // construction. Listing needs the entity-to-DTO map, and the writes need the
            // DTO-to-entity map.
            AutoMapper.Mapper.CreateMap<ProvincesEntity, ProvincesDto>();
            AutoMapper.Mapper.CreateMap <ProvincesDto, ProvincesEntity>();
            _repository = RepositoryFactory<ProvincesEntity>.GetRepository();
        }
        /// <summary>  
        /// 查询ProvincesEntity列表    
        /// </summary>  
        /// <param name="provincesCondDto">provincesCondDto</param>  
        public BaseDto<PageDto<ProvincesDto>> QueryProvinces(ProvincesCondDto provincesCondDto)
        {
            var result = new BaseDto<PageDto<ProvincesDto>>();
            try
            {
                // With a null condition nothing is queried, and the result goes back with neither
                // Result nor Message assigned.
                if (provincesCondDto != null)
                {
                    var query = _repository.Query(null);
                    // Ordering by Id gives paging a fixed sequence. CurrentPageIndex is 1-based,
                    // so with 34 rows and PageSize 10 the PageCount is 4 and page 4 holds 4 rows.
                    var provincesEntity = query.OrderBy(o => o.Id).ToPagedList(provincesCondDto.CurrentPageIndex, provincesCondDto.PageSize);
                    // IsSuccess is set before the items are mapped. If mapping throws afterwards,
                    // the catch sets it back to false.
                    result.IsSuccess = true;
                    var provincesDto = new PageDto<ProvincesDto> 
                    {   
                        ToalPage = provincesEntity.PageCount, 
                        CurrentPageIndex = provincesEntity.PageNumber, 
                        PageSize = provincesEntity.PageSize, 
                        TotalItem = provincesEntity.TotalItemCount, 
                        Items = new List<ProvincesDto>() 
                    };
                    provincesEntity.ToList().ForEach(c => provincesDto.Items.Add(AutoMapper.Mapper.Map<ProvincesDto>(c)));
                    result.Result = provincesDto;
                }
            }
            catch (Exception ex)
            {
                var errormsg = "查询provinces列表出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
        /// <summary>  
        /// 修改ProvincesEntity
        /// </summary>  
        /// <param name="provincesDto">provincesDto</param>  
        public BaseDto<int> UpdateProvinces(ProvincesDto provincesDto)
        {
            var result = new BaseDto<int> ();
            try
            {
                _repository.Update(AutoMapper.Mapper.Map<ProvincesEntity>(provincesDto), false);

                // Success requires SaveChanges to report at least one affected row. A count of 0
                // gives false with no Message, which sets it apart from the exception path.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "更新provinces出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 新增ProvincesEntity
        /// </summary>  
        /// <param name="provincesDto">provincesDto</param>  
        public BaseDto<int> InsertProvinces(ProvincesDto provincesDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(AutoMapper.Mapper.Map<ProvincesEntity>(provincesDto));

                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "添加provinces出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }

        /// <summary>  
        /// 删除ProvincesEntity
        /// </summary>  
        /// <param name="id">id</param>  
        public BaseDto<int> DeleteProvinces(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // The entity passed to Delete carries only the int Id.
                _repository.Delete(new ProvincesEntity { Id = id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errormsg = "删除provinces出错";
                LogHelper.Instance.LogError(errormsg, ex);
                result.IsSuccess = false;
                result.Message = errormsg;
            }
            return result;
        }
    }
}
