/*
 * Lists, inserts, updates and deletes ReserveProductEntity records, exchanging them with callers
 * as ReserveProductDto objects wrapped in BaseDto results. It inherits from BaseService, hands it
 * an optional DbContext and then works through the Repository property the base exposes. The
 * constructor also registers AutoMapper maps in both directions, which every conversion below
 * depends on. Each method logs and swallows exceptions, signalling failure through IsSuccess and a
 * fixed message.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace LorveZo.Service.Business
{
    public class ReserveProductService : BaseService<ReserveProductEntity>
    {
        /// <summary>
        /// dbContext defaults to null and is forwarded unchanged to BaseService; what a null
        /// context leads to is decided there.
        /// </summary>
        public ReserveProductService(DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<ReserveProductEntity, ReserveProductDto>();
            Mapper.CreateMap<ReserveProductDto, ReserveProductEntity>();
        }

        public BaseDto<PageDto<ReserveProductDto>> QueryReserveProduct(ReserveProductCondDto reserveproductCondDto)
        {
            var dto = new BaseDto<PageDto<ReserveProductDto>>();
            try
            {
                if (reserveproductCondDto != null)
                {
                    var query = Repository.Query();
                    // The query is ordered by Id before paging so each page holds a fixed slice;
                    // for 7 rows and PageSize 3, page 3 holds only the seventh row and PageCount
                    // is 3.
                    var list = query.OrderBy(o => o.Id).ToPagedList(reserveproductCondDto.CurrentPageIndex, reserveproductCondDto.PageSize);
                    dto.IsSuccess = true;
                    var result = new PageDto<ReserveProductDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<ReserveProductDto>()
                    };
                    // Each entity on the page becomes a ReserveProductDto through the map
                    // registered in the constructor.
                    list.ToList().ForEach(c => result.Items.Add(Mapper.Map<ReserveProductDto>(c)));
                    dto.Result = result;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "查询c_reserve_product列表出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 修改c_reserve_product
        /// </summary>
        /// <param name="reserveproductDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateReserveProduct(ReserveProductDto reserveproductDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                // The mapped entity goes to Update together with false, and the outcome is read
                // only from the row count of the following SaveChanges.
                Repository.Update(Mapper.Map<ReserveProductEntity>(reserveproductDto), false);
                dto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "更新c_reserve_product出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 添加c_reserve_product
        /// </summary>
        /// <param name="reserveproductDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertReserveProduct(ReserveProductDto reserveproductDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<ReserveProductEntity>(reserveproductDto));
                // At least one affected row is required for success; Result on the BaseDto<int> is
                // never assigned by this method.
                dto.IsSuccess = Repository.SaveChanges()>0;
            }
            catch (Exception ex)
            {
                string errorMsg = "添加c_reserve_product出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 删除c_reserve_product
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteReserveProduct(int id)
        {
            var dto = new BaseDto<int>();
            try
            {
                // Delete receives a bare entity built from the id, so no lookup happens in this
                // method before the save.
                Repository.Delete(new ReserveProductEntity() { Id = id });
                dto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "删除c_reserve_product出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }
    }
}
