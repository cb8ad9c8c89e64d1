/*
 * Handles PrinterTaskEntity storage for callers that work in PrinterTaskDto, covering a paged
 * listing plus single-row update, insert and delete. The constructor registers the two AutoMapper
 * conversions and obtains the shared repository, so it must complete before any method is used.
 * Every method reports through BaseDto. Exceptions are logged and turned into IsSuccess false with
 * a fixed message, and writes succeed only when SaveChanges returns a positive count.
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
    public class PrinterTaskService 
    { 
        private IRepository<PrinterTaskEntity> _repository;

        /// <summary>
        /// Mapper here is the static AutoMapper API, so both maps land in global configuration and
        /// are recreated on each construction.
        /// </summary>
        public PrinterTaskService()
        {  
		    //映射关系初始化
			Mapper.CreateMap<PrinterTaskEntity, PrinterTaskDto>();
			Mapper.CreateMap<PrinterTaskDto, PrinterTaskEntity>();

            _repository = RepositoryFactory<PrinterTaskEntity>.GetRepository();  
        }

	    /// <summary>
        /// 查询c_printer_task列表
        /// </summary>
        /// <param name="printertaskCondDto">查询条件</param>
        /// <returns>查询结果</returns>
        public BaseDto<PageDto<PrinterTaskDto>> QueryPrinterTask(PrinterTaskCondDto printertaskCondDto)
        {
			// A single result instance serves all exits, including the catch block.
			BaseDto<PageDto<PrinterTaskDto>> result = new BaseDto<PageDto<PrinterTaskDto>>();

			try
			{
				// A null condition bypasses the query, leaving Result unassigned. Of a non-null
				// condition, only CurrentPageIndex and PageSize are read, so no rows are filtered
				// out.
				if( printertaskCondDto != null)
				{
				    var queryResult = _repository.Query();

                    // Sorting by Id is required before Entity Framework can apply Skip and Take,
                    // and it fixes row order across pages. For example, 5 rows with PageSize 2
                    // give PageCount 3, and page 3 returns just the fifth row. An index or size
                    // under 1 makes PagedList throw, which ends in the catch block.
                    var datalist = queryResult.OrderBy(o => o.Id)
                        .ToPagedList(printertaskCondDto.CurrentPageIndex, printertaskCondDto.PageSize);
				    // Set ahead of mapping; if mapping throws, the catch overwrites this with
				    // false.
				    result.IsSuccess = true;
                    PageDto<PrinterTaskDto> pageData = new PageDto<PrinterTaskDto>()
                    {
                        ToalPage = datalist.PageCount,
                        CurrentPageIndex = datalist.PageNumber,
                        PageSize = datalist.PageSize,
                        TotalItem = datalist.TotalItemCount,
                        Items = new List<PrinterTaskDto>(),
                    };
                    // Each entity on the materialized page is mapped into a new DTO, keeping Id
                    // order.
                    datalist.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrinterTaskDto>(c)));
                    result.Result = pageData;
				}
			}
			catch (Exception exc)
			{
                // Callers receive only this fixed text, while the exception goes to the log.
                var message = "查询c_printer_task列表出错";
                LogHelper.Instance.LogError(message, exc);
				result.IsSuccess = false;
                result.Message = message;
			}

			return result;
        }

	    /// <summary>
        /// 更新c_printer_task
        /// </summary>
        /// <param name="printertaskDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdatePrinterTask(PrinterTaskDto printertaskDto)
        {
            BaseDto<int> result = new BaseDto<int>();
			try
            {
                // The repository is given an entity newly mapped from the DTO, with whatever Id
                // the caller supplied.
                _repository.Update(Mapper.Map<PrinterTaskEntity>(printertaskDto));
                // No rows affected means IsSuccess false and no Message; Result is never assigned.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "更新c_printer_task出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 添加c_printer_task
        /// </summary>
        /// <param name="printertaskDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertPrinterTask(PrinterTaskDto printertaskDto)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Mapping produces a new entity from the DTO, which is then queued for insert and
                // written by the save below.
                _repository.Insert(Mapper.Map<PrinterTaskEntity>(printertaskDto));
                // Only the row count decides success; no new identifier is sent back.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "添加c_printer_task出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 删除c_printer_task
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public BaseDto<int> DeletePrinterTask(int id)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A stub entity holding just the Id is passed to Delete, so no read happens
                // beforehand.
                _repository.Delete(new PrinterTaskEntity { Id = id });
                // An unknown Id produces zero affected rows and a failure result without a
                // message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "删除c_printer_task出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    } 
} 
