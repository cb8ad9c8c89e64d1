/*
 * Serves paged reads, updates, inserts and deletes of PrintOrderGoodsBackEntity records,
 * converting between entity and DTO with AutoMapper at each boundary. The constructor has to run
 * first: it registers both mappings and obtains the one repository that every method shares. Each
 * method wraps its work in a BaseDto. Any exception is caught, logged and returned as IsSuccess
 * false with a fixed message, so it never reaches the caller. Writes count as successful only when
 * SaveChanges reports at least one affected row.
 */
using System; 
using System.Collections.Generic; 
using System.Collections.Generic; 
using System.Linq; 
using System.Data.Entity; 
using AutoMapper; 
using PagedList; 
using LorveZo.Service.Core; 
using LorveZo.Service.Core.Dto; 
using LorveZo.Service.Core.Entity; 
using LorveZo.Service.Core.Condto; 
using LorveZo.Service.Repository; 

namespace LorveZo.Service.Business 
{ 
    public class PrintOrderGoodsBackService 
    { 
        private IRepository<PrintOrderGoodsBackEntity> _repository;

        /// <summary>
        /// Registers the maps on the static Mapper, which makes them global rather than per
        /// instance, and every new service registers them again.
        /// </summary>
        public PrintOrderGoodsBackService()
        {  
		    //映射关系初始化
			Mapper.CreateMap<PrintOrderGoodsBackEntity, PrintOrderGoodsBackDto>();
			Mapper.CreateMap<PrintOrderGoodsBackDto, PrintOrderGoodsBackEntity>();

            _repository = RepositoryFactory<PrintOrderGoodsBackEntity>.GetRepository();  
        }

	    /// <summary>
        /// 查询c_print_order_goods_back列表
        /// </summary>
        /// <param name="printordergoodsbackCondDto">查询条件</param>
        /// <returns>查询结果</returns>
        public BaseDto<PageDto<PrintOrderGoodsBackDto>> QueryPrintOrderGoodsBack(PrintOrderGoodsBackCondDto printordergoodsbackCondDto)
        {
			// The result is created before the try block so the catch path and the null-condition
			// path return the same object.
			BaseDto<PageDto<PrintOrderGoodsBackDto>> result = new BaseDto<PageDto<PrintOrderGoodsBackDto>>();

			try
			{
				// A null condition skips the query entirely, so the result comes back with no
				// Result and IsSuccess untouched by this method. Only CurrentPageIndex and
				// PageSize are read from the condition, and no filter is applied.
				if( printordergoodsbackCondDto != null)
				{
				    var queryResult = _repository.Query();

                    // Entity Framework requires an ordering before the Skip and Take that paging
                    // performs, and sorting by Id keeps pages stable between calls. For example,
                    // 23 rows with PageSize 10 give PageCount 3, and page 3 holds rows 21 to 23. A
                    // page index or size below 1 makes PagedList throw, which lands in the catch
                    // block.
                    var datalist = queryResult.OrderBy(o => o.Id)
                        .ToPagedList(printordergoodsbackCondDto.CurrentPageIndex, printordergoodsbackCondDto.PageSize);
				    // IsSuccess is set before mapping, so a mapping failure below is still turned
				    // into false by the catch.
				    result.IsSuccess = true;
                    PageDto<PrintOrderGoodsBackDto> pageData = new PageDto<PrintOrderGoodsBackDto>()
                    {
                        ToalPage = datalist.PageCount,
                        CurrentPageIndex = datalist.PageNumber,
                        PageSize = datalist.PageSize,
                        TotalItem = datalist.TotalItemCount,
                        Items = new List<PrintOrderGoodsBackDto>(),
                    };
                    // ToList materializes the current page, and each entity is then mapped into a
                    // new DTO in Id order.
                    datalist.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrintOrderGoodsBackDto>(c)));
                    result.Result = pageData;
				}
			}
			catch (Exception exc)
			{
                // The caller receives only this fixed text; the exception detail goes to the log
                // alone.
                var message = "查询c_print_order_goods_back列表出错";
                LogHelper.Instance.LogError(message, exc);
				result.IsSuccess = false;
                result.Message = message;
			}

			return result;
        }

	    /// <summary>
        /// 更新c_print_order_goods_back
        /// </summary>
        /// <param name="printordergoodsbackDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdatePrintOrderGoodsBack(PrintOrderGoodsBackDto printordergoodsbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
			try
            {
                // The repository receives a new entity built from the DTO's values, not a row
                // loaded from the store.
                _repository.Update(Mapper.Map<PrintOrderGoodsBackEntity>(printordergoodsbackDto));
                // A save that affects no rows yields IsSuccess false with no Message, unlike the
                // exception path. Result is never filled.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "更新c_print_order_goods_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 添加c_print_order_goods_back
        /// </summary>
        /// <param name="printordergoodsbackDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertPrintOrderGoodsBack(PrintOrderGoodsBackDto printordergoodsbackDto)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a fresh entity, and any key value it carries is passed
                // through as is.
                _repository.Insert(Mapper.Map<PrintOrderGoodsBackEntity>(printordergoodsbackDto));
                // Success depends only on the affected-row count; the stored record's key is not
                // returned.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "添加c_print_order_goods_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 删除c_print_order_goods_back
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public BaseDto<int> DeletePrintOrderGoodsBack(int id)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Delete receives a stub entity with only Id set; no row is read beforehand.
                _repository.Delete(new PrintOrderGoodsBackEntity { Id = id });
                // When no row matches the Id, SaveChanges returns 0 and the call reports failure
                // without a message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "删除c_print_order_goods_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    } 
} 
