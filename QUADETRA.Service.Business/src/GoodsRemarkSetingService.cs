/*
 * Offers paged listing, update, insert and delete of goods remark setting records, converting
 * between entity and DTO through AutoMapper maps registered in the constructor. Every public
 * method wraps its repository work in a try block and reports the outcome in a BaseDto rather than
 * throwing. Write methods set IsSuccess from whether SaveChanges reports more than zero affected
 * rows. Any exception is logged, and the caller receives IsSuccess false with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;

namespace LorveZo.Service.Business
{
   public class GoodsRemarkSetingService
    {
       #region 属性
       /// <summary>
       /// Obtained once from RepositoryFactory in the constructor and shared by all four methods of
       /// the instance.
       /// </summary>
       private IRepository<GoodsRemarkSetingEntity> _repository;
       #endregion

       /// <summary>
       /// 构造函数
       /// </summary>
       public GoodsRemarkSetingService()
       {
           // Both directions are needed: the query maps entities to DTOs, while update and insert
           // map DTOs to entities. These maps are registered on the static Mapper each time a
           // service is constructed.
           AutoMapper.Mapper.CreateMap<GoodsRemarkSetingEntity, GoodsRemarkSetingDto>();
           AutoMapper.Mapper.CreateMap<GoodsRemarkSetingDto, GoodsRemarkSetingEntity>();
           //实例化Repository
           _repository = RepositoryFactory<GoodsRemarkSetingEntity>.GetRepository();
       }
       /// <summary>
       /// 查询c_goods_remark_seting列表
       /// </summary>
       /// <param name="goodsremarksetingCondDto">查询条件</param>
       /// <returns>实体列表</returns>
       public BaseDto<PageDto<GoodsRemarkSetingDto>> QueryGoodsRemarkSeting(GoodsRemarkSetingCondDto goodsremarksetingCondDto)
       {
           BaseDto<PageDto<GoodsRemarkSetingDto>> basedto = new BaseDto<PageDto<GoodsRemarkSetingDto>>();
           try
           {
               // A null condition skips the query, so Result stays unset and IsSuccess keeps
               // BaseDto's default, with no message.
               if (goodsremarksetingCondDto != null)
               {
                   var query = _repository.Query();
                   // The query is ordered by Id so pages are stable across calls. With
                   // CurrentPageIndex 2 and PageSize 10, PagedList returns rows 11 to 20 in Id
                   // order. A page index below 1 makes PagedList throw, which lands in the catch
                   // block.
                   IPagedList<GoodsRemarkSetingEntity> plist = query.OrderBy(o => o.Id).ToPagedList(goodsremarksetingCondDto.CurrentPageIndex, goodsremarksetingCondDto.PageSize);

                   basedto.IsSuccess = true;
                   var pageDto = new PageDto<GoodsRemarkSetingDto>()
                   {
                       ToalPage = plist.PageCount,
                       CurrentPageIndex = plist.PageNumber,
                       PageSize = plist.PageSize,
                       TotalItem = plist.TotalItemCount,
                       Items = new List<GoodsRemarkSetingDto>()
                   };

                   // Each entity on the page is mapped to its own DTO, so Items holds at most
                   // PageSize elements.
                   plist.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<GoodsRemarkSetingDto>(c)));
                   basedto.Result = pageDto;
               }
           }
           catch (Exception e)
           {
               // Only this fixed text reaches the caller; the exception itself goes only to the
               // log.
               var message = "查询c_goods_remark_seting列表出错";
               LogHelper.Instance.LogError(message, e);
               basedto.IsSuccess = false;
               basedto.Message = message;
           }
           return basedto;
       }
       /// <summary>
       /// 更新c_goods_remark_seting
       /// </summary>
       /// <param name="goodsremarksetingDto">实体</param>
       /// <returns>int</returns>
       public BaseDto<int> UpdateGoodsRemarkSeting(GoodsRemarkSetingDto goodsremarksetingDto)
       {
           BaseDto<int> basedto = new BaseDto<int>();
           try
           {
               var entity = AutoMapper.Mapper.Map<GoodsRemarkSetingEntity>(goodsremarksetingDto);
               _repository.Update(entity,false);
               // Zero affected rows reports failure, but no message is set.
               basedto.IsSuccess = _repository.SaveChanges() > 0;
           }
           catch (Exception e)
           {
               var message = "更新c_goods_remark_seting出错";
               LogHelper.Instance.LogError(message, e);
               basedto.IsSuccess = false;
               basedto.Message = message;
           }
           return basedto;
       }
       /// <summary>
       /// 添加c_goods_remark_seting
       /// </summary>
       /// <param name="goodsremarksetingDto">实体</param>
       /// <returns>int</returns>
       public BaseDto<int> InsertGoodsRemarkSeting(GoodsRemarkSetingDto goodsremarksetingDto)
       {
           BaseDto<int> basedto = new BaseDto<int>();
           try
           {
               var entity = AutoMapper.Mapper.Map<GoodsRemarkSetingEntity>(goodsremarksetingDto);
               _repository.Insert(entity);
               basedto.IsSuccess = _repository.SaveChanges() > 0;
           }
           catch (Exception e)
           {
               var message = "添加c_goods_remark_seting出错";
               LogHelper.Instance.LogError(message, e);
               basedto.IsSuccess = false;
               basedto.Message = message;
           }
           return basedto;
       }
       /// <summary>
       /// 删除c_goods_remark_seting
       /// </summary>
       /// <param name="id">主键</param>
       /// <returns>int</returns>
       public BaseDto<int> DeleteGoodsRemarkSeting(int id)
       {
           BaseDto<int> basedto = new BaseDto<int>();
           try
           {
               // The entity passed in carries only the key; all its other fields are left at their
               // defaults.
               _repository.Delete(new GoodsRemarkSetingEntity() { Id=id });
               basedto.IsSuccess = _repository.SaveChanges() > 0;
           }
           catch (Exception e)
           {
               var message = "删除c_goods_remark_seting出错";
               LogHelper.Instance.LogError(message, e);
               basedto.IsSuccess = false;
               basedto.Message = message;
           }
           return basedto;
       }
    }
}
