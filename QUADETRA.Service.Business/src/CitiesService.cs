/*
 * Lists city records one page at a time and inserts, updates or deletes single records, mapping
 * between CitiesEntity and CitiesDto with AutoMapper. The constructor registers both mapping
 * directions and fetches one repository that every method then uses. Each method returns a BaseDto
 * instead of throwing: an exception is logged and becomes IsSuccess false with a fixed message.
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

namespace LorveZo.Service.Business {
    public class CitiesService {

        /// <summary>
        /// Fetched once in the constructor, so all calls on one instance share the same repository.
        /// </summary>
        private IRepository<CitiesEntity> _repository;

		/// <summary>
		/// CreateMap writes to AutoMapper's static configuration, so the maps are global and are
		/// registered again on every construction.
		/// </summary>
		public CitiesService()
        {
             //实体配置
            Mapper.CreateMap<CitiesEntity, CitiesDto>();
            Mapper.CreateMap<CitiesDto, CitiesEntity>();
            _repository = RepositoryFactory<CitiesEntity>.GetRepository();
        }

        public BaseDto<PageDto<CitiesDto>> QueryCities(CitiesCondDto citiesCondDto)
        {
            var baseDto = new BaseDto<PageDto<CitiesDto>>();
            try
            {
                // A null condition skips the query entirely, so no Result and no message are set.
                if (citiesCondDto != null)
                {
                    var query = _repository.Query();
                    // Skip-based paging in Entity Framework needs an ordered query, hence the
                    // OrderBy on Id. ToPagedList counts the rows and takes one 1-based page. For
                    // example, index 2 with size 10 over 25 rows gives items 11 to 20 and
                    // PageCount 3. An index or size below 1 makes it throw, which lands in the
                    // catch.
                    var result = query.OrderBy(o=>o.Id).ToPagedList(citiesCondDto.CurrentPageIndex, citiesCondDto.PageSize); ;
                    
                    baseDto.IsSuccess = true;
                    var page = new PageDto<CitiesDto>{ToalPage = result.PageCount, CurrentPageIndex = result.PageNumber, PageSize = result.PageSize,TotalItem = result.TotalItemCount,Items = new List<CitiesDto>()};
                    // ToList runs the page query once, and then each entity is mapped to a DTO.
                    result.ToList().ForEach(c=>page.Items.Add(Mapper.Map<CitiesDto>(c)));
                    baseDto.Result = page;
                }
            }
            catch (Exception ex)
            {
                var msg = "查询cities列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        public BaseDto<int> UpdateCities(CitiesDto citiesDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Update(Mapper.Map<CitiesEntity>(citiesDto));
                
                // Success means the save touched at least one row; Result is never filled.
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新cities出错";
                LogHelper.Instance.LogError(msg, ex);
                  baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertCities(CitiesDto citiesDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Insert(Mapper.Map<CitiesEntity>(citiesDto));
                
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加cities出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteCities(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Delete(new CitiesEntity{Id = id});
                
                // The entity passed to Delete carries only Id, so the row is identified by its key
                // without being read here first.
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除cities出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


    }
}
