/*
 * Offers paged listing, update, insert and delete for snack records plus a lookup by order id,
 * converting between entities and DTOs with AutoMapper. Repository access comes from the
 * BaseService base class, which receives the optional DbContext, so a caller may supply its own
 * context or leave it null. Every CRUD method returns a BaseDto whose IsSuccess and Message carry
 * the outcome, with exceptions logged and swallowed. The lookup by order id has no such wrapper
 * and lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using AutoMapper;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 零食
    /// </summary>
    public class SnacksService : BaseService<SnacksEntity>
    {
        public SnacksService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Registers both mapping directions needed below: entity to DTO for queries and the
            // lookup, DTO to entity for update and insert.
            Mapper.CreateMap<SnacksEntity, SnacksDto>();
            Mapper.CreateMap<SnacksDto, SnacksEntity>();
        }

        /// <summary>
        /// 分页查询c_snacks
        /// </summary>
        public BaseDto<PageDto<SnacksDto>> QuerySnacks(SnacksCondDto snacksCondDto)
        {
            BaseDto<PageDto<SnacksDto>> result = new BaseDto<PageDto<SnacksDto>>();
            try
            {
                if (snacksCondDto != null)
                {
                    var query = Repository.Query()
                        .OrderBy(o => o.Id);                   
                    // With 41 rows and PageSize 20, PageCount is 3 and page 2 holds rows 21 to 40
                    // in Id order; a page index or size below 1 makes PagedList throw, ending in a
                    // failed result.
                    var pageResult = query.ToPagedList(snacksCondDto.CurrentPageIndex, snacksCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<SnacksDto> pageDto = new PageDto<SnacksDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<SnacksDto>()
                    };
                    pageResult.ToList().ForEach(c =>pageDto.Items.Add(Mapper.Map<SnacksDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询c_snacks列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 更新c_snacks
        /// </summary>
        public BaseDto<int> UpdateSnacks(SnacksDto snacksDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<SnacksEntity>(snacksDto), false);
                // SaveChanges returning 0, such as when nothing was changed, yields IsSuccess
                // false without any Message.
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新c_snacks出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 添加c_snacks
        /// </summary>
        public BaseDto<int> InsertSnacks(SnacksDto snacksDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<SnacksEntity>(snacksDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_snacks出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 删除c_snacks
        /// </summary>
        public BaseDto<int> DeleteSnacks(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A stub carrying only Id is passed to Delete, so no load happens before removal
                // in this method.
                Repository.Delete(new SnacksEntity() { Id = id });
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_snacks出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        #region 自定义方法

        /// <summary>
        /// Despite its name it matches on Order_id, not Id, returning the first snack for that
        /// order without an ordering, so with several matches which one is returned is not fixed.
        /// </summary>
        public SnacksDto GetSnackById(int orderId)
        {
            // Queries the DbSet directly rather than through Query(), and runs outside any try
            // block.
            var d = Repository.GetDbSet().FirstOrDefault(p => p.Order_id == orderId);
            return Mapper.Map<SnacksDto>(d);
        }

        #endregion

    }
}
