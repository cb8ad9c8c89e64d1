/*
 * Manages PrinterSettingEntity records through four operations that share one repository: a paged
 * listing, an update, an insert and a delete by Printer_id. AutoMapper converts entities to DTOs
 * on the way out and DTOs to entities on the way in. Both mappings are registered in the
 * constructor, which therefore has to run before any method is called. Failures never propagate.
 * Each method logs the exception and returns a BaseDto with IsSuccess false and a fixed message.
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
    public class PrinterSettingService 
    { 
        private IRepository<PrinterSettingEntity> _repository;

        /// <summary>
        /// Both mapping directions go onto the static Mapper configuration, which is shared
        /// process-wide, and they are registered again on every construction.
        /// </summary>
        public PrinterSettingService()
        {  
		    //映射关系初始化
			Mapper.CreateMap<PrinterSettingEntity, PrinterSettingDto>();
			Mapper.CreateMap<PrinterSettingDto, PrinterSettingEntity>();

            _repository = RepositoryFactory<PrinterSettingEntity>.GetRepository();  
        }

	    /// <summary>
        /// 查询c_printer_setting列表
        /// </summary>
        /// <param name="printersettingCondDto">查询条件</param>
        /// <returns>查询结果</returns>
        public BaseDto<PageDto<PrinterSettingDto>> QueryPrinterSetting(PrinterSettingCondDto printersettingCondDto)
        {
			// Built up front so that the null path, the success path and the catch block all
			// return this one instance.
			BaseDto<PageDto<PrinterSettingDto>> result = new BaseDto<PageDto<PrinterSettingDto>>();

			try
			{
				// Without a condition object the method returns at once, with Result left unset.
				// Apart from the paging fields, the condition has no effect on which rows are
				// returned.
				if( printersettingCondDto != null)
				{
				    var queryResult = _repository.Query();

                    // The key here is Printer_id rather than Id, and ordering by it is what allows
                    // Entity Framework to page with Skip and Take. With 7 rows and PageSize 3,
                    // page 2 holds the 4th to 6th rows, and PageCount is 3.
                    var datalist = queryResult.OrderBy(o => o.Printer_id)
                        .ToPagedList(printersettingCondDto.CurrentPageIndex, printersettingCondDto.PageSize);
				    // Marked successful before the DTOs are built; an exception while mapping
				    // flips this back to false in the catch.
				    result.IsSuccess = true;
                    PageDto<PrinterSettingDto> pageData = new PageDto<PrinterSettingDto>()
                    {
                        ToalPage = datalist.PageCount,
                        CurrentPageIndex = datalist.PageNumber,
                        PageSize = datalist.PageSize,
                        TotalItem = datalist.TotalItemCount,
                        Items = new List<PrinterSettingDto>(),
                    };
                    // Materializes the page, then maps each entity to a new PrinterSettingDto in
                    // Printer_id order.
                    datalist.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrinterSettingDto>(c)));
                    result.Result = pageData;
				}
			}
			catch (Exception exc)
			{
                // A fixed message is both logged with the exception and returned, so callers never
                // see exception details.
                var message = "查询c_printer_setting列表出错";
                LogHelper.Instance.LogError(message, exc);
				result.IsSuccess = false;
                result.Message = message;
			}

			return result;
        }

	    /// <summary>
        /// 更新c_printer_setting
        /// </summary>
        /// <param name="printersettingDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdatePrinterSetting(PrinterSettingDto printersettingDto)
        {
            BaseDto<int> result = new BaseDto<int>();
			try
            {
                // The DTO is mapped to a new entity instance carrying the caller's values,
                // including the Printer_id used as the key.
                _repository.Update(Mapper.Map<PrinterSettingEntity>(printersettingDto));
                // Zero affected rows gives IsSuccess false with Message left empty, which sets it
                // apart from the exception path.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "更新c_printer_setting出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 添加c_printer_setting
        /// </summary>
        /// <param name="printersettingDto">实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertPrinterSetting(PrinterSettingDto printersettingDto)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Inserted from a freshly mapped entity; no duplicate check on Printer_id happens
                // here, so a clash can only surface as an exception from the save.
                _repository.Insert(Mapper.Map<PrinterSettingEntity>(printersettingDto));
                // The outcome is only the boolean; Result stays unset, so the caller gets no
                // identifier back.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "添加c_printer_setting出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

	    /// <summary>
        /// 删除c_printer_setting
        /// </summary>
        /// <param name="printerId">id</param>
        /// <returns></returns>
        public BaseDto<int> DeletePrinterSetting(int printerId)
        {  
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The stub carries only Printer_id, so the delete works from the key alone,
                // without loading the row first.
                _repository.Delete(new PrinterSettingEntity { Printer_id = printerId });
                // A Printer_id with no matching row saves nothing and is reported as failure with
                // no message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception exc)
            {
                var message = "删除c_printer_setting出错";
                LogHelper.Instance.LogError(message, exc);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    } 
} 
