/*
 * Lists c_goods_disabled records a page at a time, and updates, inserts and deletes them,
 * converting between GoodsDisabledEntity and GoodsDisabledDto with AutoMapper. The constructor
 * registers both map directions and takes a repository from RepositoryFactory, and every public
 * method needs both to be in place. Each write is a repository call followed by SaveChanges, and
 * it counts as a success when at least one row was affected. Every method catches any exception,
 * logs it through LogHelper and reports it as IsSuccess false with a fixed message, so callers
 * never see the exception.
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

namespace LorveZo.Service.Business
{
   
    public class GoodsDisabledService
    {
        /// <summary>
        /// The repository for every read and write in this service, set once in the constructor and
        /// shared by all methods.
        /// </summary>
        IRepository<GoodsDisabledEntity> _repository;

        public GoodsDisabledService()
        {
            // Mapper.CreateMap is AutoMapper's static API, so these maps go into process-wide
            // configuration and are registered again each time a service instance is created.
            Mapper.CreateMap<GoodsDisabledEntity, GoodsDisabledDto>();
            Mapper.CreateMap<GoodsDisabledDto, GoodsDisabledEntity>();
            _repository = RepositoryFactory<GoodsDisabledEntity>.GetRepository();
         }

        
        #region GoodsDisabled

        /// <summary>
        /// 查询GoodsDisabled列表
        /// </summary>
        /// <param name="goodsdisabledCondDto">查询条件</param>
        /// <returns>通用分页对象</returns>
        public BaseDto<PageDto<GoodsDisabledDto>> QueryGoodsDisabled(GoodsDisabledCondDto goodsdisabledCondDto)
        {
            // With a null condition nothing inside the if runs, so the caller gets Result null and
            // an IsSuccess this method never assigned.
            var returnValue = new BaseDto<PageDto<GoodsDisabledDto>>();
            try
            {
                if (goodsdisabledCondDto != null)
                {
                    var list = _repository.Query(null);
                    // Ordering by Id gives a fixed row order, so consecutive pages neither repeat
                    // nor skip rows. PagedList page numbers start at 1: 23 rows with PageSize 10
                    // give PageCount 3, and page 3 holds the last 3 rows. A page index or size
                    // below 1 makes ToPagedList throw, which ends in the catch below.
                    var pagedList = list.OrderBy(o => o.Id).ToPagedList(goodsdisabledCondDto.CurrentPageIndex, goodsdisabledCondDto.PageSize);
                    // Success is set before mapping, and if mapping then throws, the catch sets it
                    // back to false.
                    returnValue.IsSuccess = true;
                    var returnVal = new PageDto<GoodsDisabledDto>()
                    {
                        ToalPage = pagedList.PageCount,
                        CurrentPageIndex = pagedList.PageNumber,
                        PageSize = pagedList.PageSize,
                        TotalItem = pagedList.TotalItemCount,
                        Items = new List<GoodsDisabledDto>()
                    };
                    // Each entity on the current page is mapped to a DTO with the map registered
                    // in the constructor, and an empty page leaves Items as an empty list rather
                    // than null.
                    pagedList.ToList().ForEach(c => returnVal.Items.Add(Mapper.Map<GoodsDisabledDto>(c)));
                    returnValue.Result = returnVal;
                }
            }
            catch (Exception ex)
            {
                var errMsg = "查询c_goods_disabled列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                returnValue.IsSuccess = false;
                returnValue.Message = errMsg;
            }
            return returnValue;
        }


        /// <summary>
        ///  更新c_goods_disabled
        /// </summary>
        /// <param name="goodsdisabledDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateGoodsDisabled(GoodsDisabledDto goodsdisabledDto)
        {
            var result = new BaseDto<int>();
            try
            {
               // The DTO is mapped to a fresh entity, so the entity carries every mapped field of
               // the DTO, including fields the caller left at their defaults.
               _repository.Update(Mapper.Map<GoodsDisabledEntity>(goodsdisabledDto), false);
               // SaveChanges returns the affected row count, and 0 rows gives IsSuccess false with
               // no Message, which is how a caller can tell a no-op from an exception.
               result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "更新c_goods_disabled出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        ///  添加c_goods_disabled
        /// </summary>
        /// <param name="goodsdisabledDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoodsDisabled(GoodsDisabledDto goodsdisabledDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 _repository.Insert(Mapper.Map<GoodsDisabledEntity>(goodsdisabledDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "添加c_goods_disabled出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 删除c_goods_disabled
        /// </summary>
        public BaseDto<int> DeleteGoodsDisabled(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                 // Only Id is set on this stub entity, so the delete is identified by that key
                 // alone.
                 _repository.Delete(new GoodsDisabledEntity() { Id = id }); ;
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "删除c_goods_disabled出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        #endregion
    }
}
