/*
 * Exposes create, read, update and delete operations for snacks-back records, shaping query
 * results into a page DTO. The constructor registers the two AutoMapper maps and acquires the
 * repository held in a field, and each public method depends on that setup. Every operation
 * catches any exception, logs it with a fixed operation message and returns IsSuccess false with
 * that message rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using AutoMapper;

namespace LorveZo.Service.Business
{
    public class SnacksBackService
    {
        /// <summary>
        /// Single repository per service instance; the insert, update and delete calls each stage a
        /// change on it and then call SaveChanges to commit.
        /// </summary>
        private IRepository<SnacksBackEntity> _repository;

        public SnacksBackService()
        {
            Mapper.CreateMap<SnacksBackEntity, SnacksBackDto>();
            Mapper.CreateMap<SnacksBackDto, SnacksBackEntity>();
            _repository = RepositoryFactory<SnacksBackEntity>.GetRepository(null);
        }

        /// <summary>
        /// 分页查询c_snacks_back
        /// </summary>
        public BaseDto<PageDto<SnacksBackDto>> QuerySnacksBack(SnacksBackCondDto snacksbackCondDto)
        {
            BaseDto<PageDto<SnacksBackDto>> result = new BaseDto<PageDto<SnacksBackDto>>();
            try
            {
                if (snacksbackCondDto != null)
                {
                    var query = _repository.Query()
                        .OrderBy(o => o.Id);                   
                    // CurrentPageIndex starts at 1 for PagedList; an index of 0 or a PageSize of 0
                    // throws and is reported as a query failure. A page index past the last page
                    // yields an empty Items list while TotalItem still gives the full count.
                    var pageResult = query.ToPagedList(snacksbackCondDto.CurrentPageIndex, snacksbackCondDto.PageSize);
                    // IsSuccess is set before the DTO is built; if mapping a row throws
                    // afterwards, the catch resets it to false.
                    result.IsSuccess = true;
                    PageDto<SnacksBackDto> pageDto = new PageDto<SnacksBackDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<SnacksBackDto>()
                    };
                    // ToList materialises the page so each entity is mapped to a DTO in memory,
                    // keeping the Id order from the query.
                    pageResult.ToList().ForEach(c =>pageDto.Items.Add(Mapper.Map<SnacksBackDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询c_snacks_back列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 更新c_snacks_back
        /// </summary>
        public BaseDto<int> UpdateSnacksBack(SnacksBackDto snacksbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity object rather than a loaded one, so the values
                // the repository receives are exactly those the caller supplied in the DTO.
                _repository.Update(Mapper.Map<SnacksBackEntity>(snacksbackDto), false);
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新c_snacks_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 添加c_snacks_back
        /// </summary>
        public BaseDto<int> InsertSnacksBack(SnacksBackDto snacksbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<SnacksBackEntity>(snacksbackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_snacks_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 删除c_snacks_back
        /// </summary>
        public BaseDto<int> DeleteSnacksBack(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only the key is filled in and the record is not read first; IsSuccess reports
                // whether SaveChanges affected any row.
                _repository.Delete(new SnacksBackEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_snacks_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
