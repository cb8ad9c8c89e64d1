/*
 * Exposes paged listing, update, insert, single delete and bulk delete for virtual seat rows,
 * converting between VirtualSeatEntity and VirtualSeatDto with AutoMapper. Each public method
 * wraps its repository work in a try block and reports through a BaseDto: IsSuccess carries the
 * outcome, and on an exception the error is logged and a fixed Message is set instead of
 * rethrowing. The Repository used throughout comes from BaseService, which receives the optional
 * DbContext passed to the constructor.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 虚拟座位服务类。
    /// </summary>
    public class VirtualSeatService : BaseService<VirtualSeatEntity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualSeatService" /> class.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        public VirtualSeatService(DbContext dbContext = null) : base(dbContext)
        {
            // The maps are registered on AutoMapper's static Mapper, so every Mapper.Map call
            // below depends on this constructor having run. Reads map entity to DTO and writes map
            // DTO to entity, so both directions are needed.
            Mapper.CreateMap<VirtualSeatEntity, VirtualSeatDto>();
            Mapper.CreateMap<VirtualSeatDto, VirtualSeatEntity>();
        }

        /// <summary>
        /// 查询虚拟座位列表。
        /// </summary>
        public BaseDto<PageDto<VirtualSeatDto>> QueryVirtualSeat(VirtualSeatCondDto virtualseatCondDto)
        {
            var result = new BaseDto<PageDto<VirtualSeatDto>>();
            try
            {
                
                // With a null condition object nothing is queried, and the result comes back with
                // neither Result nor Message set. Only the paging fields of the condition are
                // read; no other filter from it is applied.
                if (virtualseatCondDto != null)
                {
                    var query = Repository.Query(null, null);
                    // Entity Framework requires the Id ordering before the Skip that paging
                    // issues, and it keeps page boundaries stable. PagedList numbers pages from 1:
                    // with 45 rows and PageSize 10, page 2 holds rows 11 to 20, PageCount is 5 and
                    // TotalItemCount is 45. A page index or size below 1 makes ToPagedList throw,
                    // which lands in the catch below.
                    var list = query.OrderBy(o => o.Id).ToPagedList(virtualseatCondDto.CurrentPageIndex, virtualseatCondDto.PageSize);
                    result.IsSuccess=true;
                    var data = new PageDto<VirtualSeatDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<VirtualSeatDto>()
                    };
                    list.ToList().ForEach(c => data.Items.Add(Mapper.Map<VirtualSeatDto>(c)));
                    result.Result = data;
                }
                
            }
            catch (Exception ex)
            {
                const string errMessage = "查询c_virtual_seat列表出错";
                LogHelper.Instance.LogError(errMessage, ex);
                result.IsSuccess = false;
                result.Message = errMessage;
            }
            return result;
        }

        /// <summary>
        /// 更新虚拟座位实体。
        /// </summary>
        /// <param name="virtualseatDto">The virtualseat dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> UpdateVirtualSeat(VirtualSeatDto virtualseatDto)
        {
            var result = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<VirtualSeatEntity>(virtualseatDto));
                // Success means the save touched at least one row. A save that reports zero rows
                // gives IsSuccess false with no Message, which lets callers tell it apart from the
                // exception path.
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "更新c_virtual_seat出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 插入虚拟座位实体。
        /// </summary>
        /// <param name="virtualseatDto">The virtualseat dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> InsertVirtualSeat(VirtualSeatDto virtualseatDto)
        {
            var result = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<VirtualSeatEntity>(virtualseatDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "添加c_virtual_seat出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 删除虚拟座位实体。
        /// </summary>
        /// <param name="id">ID.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> DeleteVirtualSeat(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only Id is set on this entity, so the row is addressed by key without being
                // loaded first.
                Repository.Delete(new VirtualSeatEntity{Id=id});
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "删除c_virtual_seat出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 删除虚拟座位列表。
        /// </summary>
        public BaseDto<int> DeleteVirtualSeatAll()
        {
            var result = new BaseDto<int>();
            try
            {
                Repository.Delete((Expression<Func<VirtualSeatEntity, bool>>)null);
                // The affected row count is ignored here, so IsSuccess is true whenever no
                // exception occurs, including when no rows were removed.
                Repository.SaveChanges();
                result.IsSuccess=true;

            }
            catch (Exception ex)
            {
                const string errMessage = "删除c_virtual_seat出错";
                LogHelper.Instance.LogError(errMessage, ex);
                result.IsSuccess = false;
                result.Message = errMessage;
            }
            return result;
        }

    }
}
