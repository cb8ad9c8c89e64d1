using System;
using System.Linq;
using System.Collections.Generic;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 查询查询套件组成，更新更新套件组成，添加新增套件组成，删除删除套件组成
    /// </summary>
    public class GoodsComponentService : BaseService<GoodsComponentEntity> 
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext">数据库上下文</param>
        public GoodsComponentService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // AutoMapper's static CreateMap runs on every construction, so each new service
            // instance re-registers both directions of the mapping.
            Mapper.CreateMap<GoodsComponentEntity, GoodsComponentDto>();
            Mapper.CreateMap<GoodsComponentDto, GoodsComponentEntity>();
        }
        public System.Data.Entity.DbSet<GoodsComponentEntity> GetDbSet(System.Data.Entity.DbContext dbContext)
        {
            return  RepositoryFactory<GoodsComponentEntity>.GetRepository(dbContext).GetDbSet();
        }
        /// <summary>
        /// 根据条件查询套件组成列表
        /// </summary>
        /// <param name="goodscomponentCondDto">query conditioin</param>
        /// <returns>套件组成列表</returns>
        public BaseDto<PageDto<GoodsComponentDto>> QueryGoodsComponent(GoodsComponentCondDto goodscomponentCondDto)
        {
            var result = new BaseDto<PageDto<GoodsComponentDto>>();
            try
            {
                // A null condition skips the query and returns a result whose IsSuccess keeps its
                // default and whose Result is never set.
                if (goodscomponentCondDto != null)
                {
                    // Passing null asks the repository for an unfiltered query; the fields of the
                    // condition object other than paging are not applied here.
                    var temp =  Repository.Query(null); //use IEnumerable is useless due to the delayed execution  
                    // ToPagedList needs a stable order to slice pages, so rows are sorted by Id
                    // first. With page index 2 and size 10, items 11 to 20 by Id are returned.
                    var components = temp.OrderBy(o => o.Id).ToPagedList(goodscomponentCondDto.CurrentPageIndex, goodscomponentCondDto.PageSize); //defer  		        
                    result.IsSuccess = true;
                    PageDto<GoodsComponentDto> data = new PageDto<GoodsComponentDto>()
                        {
                            ToalPage = components.PageCount,
                            CurrentPageIndex = components.PageNumber,
                            PageSize = components.PageSize,
                            TotalItem = components.TotalItemCount,
                            Items = new List<GoodsComponentDto>()
                        };
                    // ToList materialises the current page before mapping, so each entity is
                    // mapped once into the DTO list.
                    components.ToList().ForEach(c => data.Items.Add(Mapper.Map<GoodsComponentDto>(c)));
                    result.Result = data;
                }
            }
            catch (Exception exp)
            {  

                // Any failure, including a paging argument out of range, ends here and yields
                // IsSuccess false with this fixed message.
                var message = "查询c_goods_component列表出错"; 
                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件更新套件组成
        /// </summary>
        /// <param name="goodscomponentDto">dto for update</param>
        /// <returns>更新成功 返回true, 否则false</returns>
        public BaseDto<int> UpdateGoodsComponent(GoodsComponentDto goodscomponentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 // The false argument is passed through to the repository's Update; the change
                 // only reaches the database on the SaveChanges below.
                 Repository.Update(Mapper.Map<GoodsComponentEntity>(goodscomponentDto), false);
                // Success means at least one row changed; an update that affects no rows reports
                // false without an exception.
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "更新c_goods_component出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加套件组成
        /// </summary>
        /// <param name="goodscomponentDto">dto for insert</param>
        /// <returns>添加成功 返回true, 否则false</returns>
        public BaseDto<int> InsertGoodsComponent(GoodsComponentDto goodscomponentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 Repository.Insert(Mapper.Map<GoodsComponentEntity>(goodscomponentDto));
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "添加c_goods_component出错";   

                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件删除套件组成 
        /// </summary>
        /// <param name="id">Id of goodscomponent which will be deleted</param>
        /// <returns>删除成功 返回true, 否则false</returns>
        public BaseDto<int> DeleteGoodsComponent(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                 // A new entity holding only the Id is handed to Delete, so the row is not loaded
                 // first.
                 Repository.Delete(new GoodsComponentEntity() { Id = id });
                // Deleting an Id that matches no row yields zero affected rows or an exception,
                // and either way IsSuccess ends false.
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "删除c_goods_component出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
		
        /// <summary>
        /// 获取指定组件中特定商品的数量
        /// </summary>
        /// <param name="goods_id">父商品id</param>
        /// <param name="c_goods_id">子商品id</param>
        /// <param name="kind_id">子商品类型</param>
        /// <returns>数量</returns>
		public int GetGoodComponentNum(int goods_id,int c_goods_id, int kind_id)
        {
            // This reads through CurrentDbContext rather than Repository, and takes the first
            // match if several rows share the same goods, component and kind.
            var entity = CurrentDbContext.Set<GoodsComponentEntity>()
                .FirstOrDefault(p=>p.Goods_id== goods_id && p.Component_goods_id==c_goods_id && p.Kinds_id==kind_id);
            if (entity != null)
            {
                return entity.Num;
            }
            // A missing combination is reported as a quantity of zero, indistinguishable from a
            // stored zero.
            return 0;
        }
    }
}
