/*
 * Lists c_goods_remark records a page at a time, and updates, inserts and deletes them, mapping
 * between GoodsRemarkEntity and GoodsRemarkDto with AutoMapper. The constructor registers the maps
 * and takes a repository from RepositoryFactory, and each method then uses that single repository
 * instance. Every write is a repository call followed by SaveChanges. Every method turns
 * exceptions into a logged error plus IsSuccess false.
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
   
    public class GoodsRemarkService
    {
        /// <summary>
        /// Created once per service instance and shared by all its methods.
        /// </summary>
        IRepository<GoodsRemarkEntity> _repository;

        public GoodsRemarkService()
        {
            // These static registrations must exist before Mapper.Map runs in any method, so they
            // are made in the constructor, and they are repeated for each new instance.
            Mapper.CreateMap<GoodsRemarkEntity, GoodsRemarkDto>();
            Mapper.CreateMap<GoodsRemarkDto, GoodsRemarkEntity>(); 
            _repository = RepositoryFactory<GoodsRemarkEntity>.GetRepository();
        }

        

        #region GoodsRemark

        /// <summary>
        /// 查询GoodsRemark列表
        /// </summary>
        /// <param name="goodsremarkCondDto">查询条件</param>
        /// <returns>通用分页对象</returns>
        public BaseDto<PageDto<GoodsRemarkDto>> QueryGoodsRemark(GoodsRemarkCondDto goodsremarkCondDto)
        {
            var returnValue = new BaseDto<PageDto<GoodsRemarkDto>>();
            try
            {
                // With a null condition, Result stays null and IsSuccess is not assigned by this
                // method.
                if (goodsremarkCondDto != null)
                {
                    var list = _repository.Query(null);
                    // Paging needs a fixed order, so rows are sorted by Id first. With 0 rows,
                    // PageCount is 0 and Items stays empty. A page index or size under 1 throws
                    // and is reported through the catch.
                    var pagedList = list.OrderBy(o => o.Id).ToPagedList(goodsremarkCondDto.CurrentPageIndex, goodsremarkCondDto.PageSize);
                    returnValue.IsSuccess = true;
                    var returnVal = new PageDto<GoodsRemarkDto>()
                    {
                        ToalPage = pagedList.PageCount,
                        CurrentPageIndex = pagedList.PageNumber,
                        PageSize = pagedList.PageSize,
                        TotalItem = pagedList.TotalItemCount,
                        Items = new List<GoodsRemarkDto>()
                    };
                    // ToList materializes the page before each entity is mapped into Items.
                    pagedList.ToList().ForEach(c => returnVal.Items.Add(Mapper.Map<GoodsRemarkDto>(c)));
                    returnValue.Result = returnVal;
                }
            }
            catch (Exception ex)
            {
                var errMsg = "查询c_goods_remark列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                returnValue.IsSuccess = false;
                returnValue.Message = errMsg;
            }
            return returnValue;
        }


        /// <summary>
        ///  更新c_goods_remark
        /// </summary>
        /// <param name="goodsremarkDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateGoodsRemark(GoodsRemarkDto goodsremarkDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The entity is built entirely from the DTO, including its Id.
                _repository.Update(Mapper.Map<GoodsRemarkEntity>(goodsremarkDto), false);
                // A zero row count from SaveChanges gives IsSuccess false with Message left unset.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "更新c_goods_remark出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        ///  添加c_goods_remark
        /// </summary>
        /// <param name="goodsremarkDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoodsRemark(GoodsRemarkDto goodsremarkDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<GoodsRemarkEntity>(goodsremarkDto));
                // IsSuccess reports whether SaveChanges wrote at least one row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "添加c_goods_remark出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 删除c_goods_remark
        /// </summary>
        public BaseDto<int> DeleteGoodsRemark(int id)
        {
            var result = new BaseDto<int>();
            try
            {
               // Deletion is keyed on the Id alone, through an entity that holds nothing else.
               _repository.Delete(new GoodsRemarkEntity() { Id = id}); ;
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // The caller receives this fixed message, not the exception text, and the details
                // go only to the log.
                var errMsg = "删除c_goods_remark出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        #endregion
    }
}
