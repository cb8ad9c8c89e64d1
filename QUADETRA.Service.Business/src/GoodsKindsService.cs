/*
 * Lists c_goods_kinds records a page at a time, updates, inserts and deletes them, and looks up
 * kind ids by member price type. The class derives from BaseService, which receives the optional
 * DbContext and supplies the Repository every method uses. The constructor only adds the two
 * AutoMapper maps between GoodsKindsEntity and GoodsKindsDto. The list and write methods catch and
 * log exceptions and report them through BaseDto, while GetKindsIds lets exceptions reach the
 * caller.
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
   
    public class GoodsKindsService : BaseService<GoodsKindsEntity>
    {
        /// <summary>
        /// The optional context goes straight to BaseService, and what a null value means is
        /// decided there. The maps are registered in AutoMapper's static configuration on every
        /// construction.
        /// </summary>
        public GoodsKindsService(DbContext dbContext = null) : base(dbContext)
        {
            Mapper.CreateMap<GoodsKindsEntity, GoodsKindsDto>();
            Mapper.CreateMap<GoodsKindsDto, GoodsKindsEntity>();
        }

        #region GoodsKinds

        /// <summary>
        /// 查询GoodsKinds列表
        /// </summary>
        /// <param name="goodskindsCondDto">查询条件</param>
        /// <returns>通用分页对象</returns>
        public BaseDto<PageDto<GoodsKindsDto>> QueryGoodsKinds(GoodsKindsCondDto goodskindsCondDto)
        {
            var returnValue = new BaseDto<PageDto<GoodsKindsDto>>();
            try
            {
                // A null condition skips the query, leaving Result null and IsSuccess unassigned
                // by this method.
                if (goodskindsCondDto != null)
                {
                    var list = Repository.Query(null);
                    // A stable Id order keeps pages from overlapping. With PageSize 20 and
                    // CurrentPageIndex 2, rows 21 to 40 of that order are returned. Values below 1
                    // make ToPagedList throw into the catch.
                    var pagedList = list.OrderBy(o => o.Id).ToPagedList(goodskindsCondDto.CurrentPageIndex, goodskindsCondDto.PageSize);
                    // Success is set before mapping, and if mapping then throws, the catch sets it
                    // back to false.
                    returnValue.IsSuccess = true;
                    var returnVal = new PageDto<GoodsKindsDto>()
                    {
                        ToalPage = pagedList.PageCount,
                        CurrentPageIndex = pagedList.PageNumber,
                        PageSize = pagedList.PageSize,
                        TotalItem = pagedList.TotalItemCount,
                        Items = new List<GoodsKindsDto>()
                    };
                    // Entities on the current page are mapped one by one, so Items holds at most
                    // PageSize DTOs.
                    pagedList.ToList().ForEach(c => returnVal.Items.Add(Mapper.Map<GoodsKindsDto>(c)));
                    returnValue.Result = returnVal;
                }
            }
            catch (Exception ex)
            {
                var errMsg = "查询c_goods_kinds列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                returnValue.IsSuccess = false;
                returnValue.Message = errMsg;
            }
            return returnValue;
        }



        /// <summary>
        ///  更新c_goods_kinds
        /// </summary>
        /// <param name="goodskindsDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateGoodsKinds(GoodsKindsDto goodskindsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The whole DTO is mapped to a new entity, so the entity's Id and all other mapped
                // fields come only from the DTO.
                Repository.Update(Mapper.Map<GoodsKindsEntity>(goodskindsDto), false);
                // IsSuccess is true only when SaveChanges reports at least one affected row, and a
                // zero count returns false without a Message.
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "更新c_goods_kinds出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        ///  添加c_goods_kinds
        /// </summary>
        /// <param name="goodskindsDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertGoodsKinds(GoodsKindsDto goodskindsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<GoodsKindsEntity>(goodskindsDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "添加c_goods_kinds出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 删除c_goods_kinds
        /// </summary>
        public BaseDto<int> DeleteGoodsKinds(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // A stub entity that holds just the Id stands in for the row to delete.
                Repository.Delete(new GoodsKindsEntity() { Id = id}); ;
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "删除c_goods_kinds出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        public List<int> GetKindsIds(string memberPriceType)
        {
            // AsNoTracking keeps the context from tracking this read-only query, and only Id is
            // projected. The string equality is translated into the database query, so matching
            // follows the column's database comparison rules.
            var returnVal = (from it in Repository.GetDbSet().AsNoTracking()
                             where it.Member_price_type == memberPriceType
                             select it.Id).ToList();

            // When nothing matches, callers receive an empty list rather than null.
            return returnVal == null ? new List<int>() : returnVal;
        }
        #endregion
    }
}
