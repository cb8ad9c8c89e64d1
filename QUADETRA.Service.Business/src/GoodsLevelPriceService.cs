/*
 * Lists c_goods_level_price records a page at a time, updates, inserts and deletes them, and also
 * reads every record as DTOs without tracking. The constructor registers AutoMapper maps in both
 * directions and takes a repository from RepositoryFactory, and CurrentDbContext hands out that
 * repository's DbContext. Each write is a repository call followed by SaveChanges, and it counts
 * as a success when at least one row changes. Failures are logged and become IsSuccess false, or,
 * for the full read, the list filled up to that point.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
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
   
    public class GoodsLevelPriceService 
    {
        /// <summary>
        /// Set once in the constructor. Every method and CurrentDbContext go through it.
        /// </summary>
        IRepository<GoodsLevelPriceEntity> _repository;
        public DbContext CurrentDbContext
        {
            // Evaluated on each access, returning whatever context the repository's GetDbContext
            // reports.
            get { return _repository.GetDbContext(); }
        }
        public GoodsLevelPriceService()
        {
            // Registers both directions in AutoMapper's static configuration. The query and
            // full-read methods use the first map, and insert and update use the second.
            Mapper.CreateMap<GoodsLevelPriceEntity, GoodsLevelPriceDto>();
            Mapper.CreateMap<GoodsLevelPriceDto, GoodsLevelPriceEntity>();

            _repository = RepositoryFactory<GoodsLevelPriceEntity>.GetRepository();
        }

        #region GoodsLevelPrice

        /// <summary>
        /// 查询GoodsLevelPrice列表
        /// </summary>
        /// <param name="goodslevelpriceCondDto">查询条件</param>
        /// <returns>通用分页对象</returns>
        public BaseDto<PageDto<GoodsLevelPriceDto>> QueryGoodsLevelPrice(GoodsLevelPriceCondDto goodslevelpriceCondDto)
        {
            var returnValue = new BaseDto<PageDto<GoodsLevelPriceDto>>();
            try
            {
                // A null condition skips the query entirely, leaving Result null.
                if (goodslevelpriceCondDto != null)
                {
                    var list = _repository.Query(null);
                    // Ordering by Id before paging keeps page contents fixed while the data is
                    // unchanged. For 5 rows and PageSize 2, pages 1 to 3 hold 2, 2 and 1 rows, and
                    // PageCount is 3.
                    var pagedList = list.OrderBy(o => o.Id).ToPagedList(goodslevelpriceCondDto.CurrentPageIndex, goodslevelpriceCondDto.PageSize);
                    returnValue.IsSuccess = true;
                    // The page metadata comes from PagedList, so TotalItem counts all rows in the
                    // table, not just those on this page.
                    var returnVal = new PageDto<GoodsLevelPriceDto>()
                    {
                        ToalPage = pagedList.PageCount,
                        CurrentPageIndex = pagedList.PageNumber,
                        PageSize = pagedList.PageSize,
                        TotalItem = pagedList.TotalItemCount,
                        Items = new List<GoodsLevelPriceDto>()
                    };
                    // Mapping fills Items in the same Id order used for paging.
                    pagedList.ToList().ForEach(c => returnVal.Items.Add(Mapper.Map<GoodsLevelPriceDto>(c)));
                    returnValue.Result = returnVal;
                }
            }
            catch (Exception ex)
            {
                var errMsg = "查询c_goods_level_price列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                returnValue.IsSuccess = false;
                returnValue.Message = errMsg;
            }
            return returnValue;
        }


        /// <summary>
        ///  更新c_goods_level_price
        /// </summary>
        /// <param name="goodslevelpriceDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateGoodsLevelPrice(GoodsLevelPriceDto goodslevelpriceDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 
                // Mapping builds a new entity whose Id and other mapped fields are all taken from
                // the DTO.
                _repository.Update(Mapper.Map<GoodsLevelPriceEntity>(goodslevelpriceDto), false);
                // A zero affected-row count gives IsSuccess false with no Message set.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "更新c_goods_level_price出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        ///  添加c_goods_level_price
        /// </summary>
        /// <param name="goodslevelpriceDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoodsLevelPrice(GoodsLevelPriceDto goodslevelpriceDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<GoodsLevelPriceEntity>(goodslevelpriceDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "添加c_goods_level_price出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 删除c_goods_level_price
        /// </summary>
        public BaseDto<int> DeleteGoodsLevelPrice(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // The stub entity carries only the Id.
                _repository.Delete(new GoodsLevelPriceEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "删除c_goods_level_price出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 查询全部c_goods_level_price记录
        /// </summary>
        public List<GoodsLevelPriceDto> GetGoodsLevelPriceRecords()
        {
            var result = new List<GoodsLevelPriceDto>();
            try
            {
                // ToList runs the query fully before any mapping. A database failure therefore
                // leaves the list empty, while a mapping failure partway through leaves the DTOs
                // added so far.
                _repository.GetDbSetAsNoTracking().ToList().ForEach(c => result.Add(Mapper.Map<GoodsLevelPriceDto>(c)));
            }
            catch (Exception ex)
            {
                // The error is only logged, so a failed read and an empty table both reach the
                // caller as a list, with no flag to tell them apart.
                LogHelper.Instance.LogError("查询c_goods_level_price列表出错", ex);
            }
            return result;
        }

        #endregion
    }
}
