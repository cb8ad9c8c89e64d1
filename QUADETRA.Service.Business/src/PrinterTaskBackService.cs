/*
 * Reads PrinterTaskBackEntity rows one page at a time and lets callers update, insert or delete
 * single rows, exchanging PrinterTaskBackDto objects with them. The constructor creates AutoMapper
 * maps in both directions and fetches the repository that all four methods use. Each public method
 * returns a BaseDto instead of throwing. A caught exception is logged and turned into IsSuccess
 * false with a fixed message, while for writes the affected-row count from SaveChanges decides
 * success.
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
    public class PrinterTaskBackService 
    { 
        private IRepository<PrinterTaskBackEntity> _repository;

        /// <summary>
        /// The mapping calls write to the static Mapper, so they take effect globally and are
        /// repeated each time a service object is created.
        /// </summary>
        public PrinterTaskBackService()
        {  
		    //映射关系初始化
			Mapper.CreateMap<PrinterTaskBackEntity, PrinterTaskBackDto>();
			Mapper.CreateMap<PrinterTaskBackDto, PrinterTaskBackEntity>();

            _repository = RepositoryFactory<PrinterTaskBackEntity>.GetRepository();  
        }

	    /// <summary>
        /// 查询c_printer_task_back列表
        /// </summary>
        /// <param name="printertaskbackCondDto">查询条件</param>
        /// <returns>查询结果</returns>
        public BaseDto<PageDto<PrinterTaskBackDto>> QueryPrinterTaskBack(PrinterTaskBackCondDto printertaskbackCondDto)
        {
			// Declared outside the try block so the same envelope can be filled in by the catch
			// and returned on every path.
			BaseDto<PageDto<PrinterTaskBackDto>> result = new BaseDto<PageDto<PrinterTaskBackDto>>();

			try
			{
				// When the condition is null, no query runs and Result stays unassigned. Otherwise
				// only its page index and page size are used, and every row is eligible.
				if( printertaskbackCondDto != null)
				{
				    var queryResult = _repository.Query();

                    // Paging through Entity Framework needs an explicit ordering, and Id provides
                    // a stable one. For example, 40 rows at PageSize 15 give PageCount 3, and page
                    // 3 returns 10 rows. A page index or size of 0 or below makes PagedList throw,
                    // which the catch block converts to failure.
                    var datalist = queryResult.OrderBy(o => o.Id)
                        .ToPagedList(printertaskbackCondDto.CurrentPageIndex, printertaskbackCondDto.PageSize);
				    // Because this is set before items are mapped, a later mapping exception still
				    // ends with IsSuccess false.
				    result.IsSuccess = true;
                    PageDto<PrinterTaskBackDto> pageData = new PageDto<PrinterTaskBackDto>()
                    {
                        ToalPage = datalist.PageCount,
                        CurrentPageIndex = datalist.PageNumber,
                        PageSize = datalist.PageSize,
                        TotalItem = datalist.TotalItemCount,
                        Items = new List<PrinterTaskBackDto>(),
                    };
                    // The page is pulled into memory with ToList, and each entity becomes a new
                    // DTO in ascending Id order.
                    datalist.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrinterTaskBackDto>(c)));
                    result.Result = pageData;
				}
			}
			catch (Exception exc)
			{
                // Callers get only this constant text; the exception is recorded solely through
                // LogHelper.
                var message = "查询c_printer_task_back列表出错";
                LogHelper.Instance.LogError(message, exc);
				result.IsSuccess = false;
                result.Message = message;
			}

			return result;
        }

	    /// <summary>
        /// 更新c_printer_task_back
        /// </summary>
        /// <param name="printertaskbackDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdatePrinterTaskBack(PrinterTaskBackDto printertaskbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
			try
            {
                // A new entity is mapped from the DTO and handed to the repository; no existing
                // row is fetched first.
                _repository.Update(Mapper.Map<PrinterTaskBackEntity>(printertaskbackDto));
                // The boolean is true only when at least one row changed. A zero count fails
                // silently with no Message, and Result is not set.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "更新c_printer_task_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 添加c_printer_task_back
        /// </summary>
        /// <param name="printertaskbackDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertPrinterTaskBack(PrinterTaskBackDto printertaskbackDto)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The insert uses an entity built from the DTO's values as they are, key included.
                _repository.Insert(Mapper.Map<PrinterTaskBackEntity>(printertaskbackDto));
                // A failed insert either throws, which is caught below, or saves zero rows. Both
                // report false, but only the thrown case carries a message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "添加c_printer_task_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 删除c_printer_task_back
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public BaseDto<int> DeletePrinterTaskBack(int id)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is populated on the entity given to Delete, so the delete goes by key
                // alone.
                _repository.Delete(new PrinterTaskBackEntity { Id = id });
                // An Id with no matching row yields a count of 0 and an unexplained failure.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "删除c_printer_task_back出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    } 
} 
