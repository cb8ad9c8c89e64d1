/*
 * Pages, updates, inserts and deletes print-text records, mapping between PrintTextEntity and
 * PrintTextDto with AutoMapper. The constructor registers both maps and takes the repository from
 * RepositoryFactory. Every method then works through that one repository. Failures of any kind are
 * caught, logged and turned into a BaseDto with IsSuccess false and a fixed Message. Write methods
 * commit right away with SaveChanges and count any positive return as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using PagedList;
using System.Transactions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
	public class PrintTextService
    {
		/// <summary>
		/// Held for the life of the instance and used by every method; writes are staged here and
		/// committed by the SaveChanges call that follows each one.
		/// </summary>
		private IRepository<PrintTextEntity> _repository;

		public PrintTextService()
        {
			 //注册AutoMapper映射关系
            Mapper.CreateMap<PrintTextEntity, PrintTextDto>();
            // The reverse map is what lets Update and Insert turn an incoming DTO into an entity.
            Mapper.CreateMap<PrintTextDto, PrintTextEntity>();
			_repository = RepositoryFactory<PrintTextEntity>.GetRepository();
        }

        /// <summary>
        /// 查询c_print_text
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PrintTextDto>> QueryPrintText(PrintTextCondDto printtextCondDto)
        {
            var result = new BaseDto<PageDto<PrintTextDto>>();
			try
			{
				// A null condition returns the result untouched: no query runs and no Message is
				// set.
				if (printtextCondDto != null)
				{
                     var printtextEntitys = _repository.Query(null, null);
                     // Sorting by Id before paging keeps each page's rows fixed between calls.
                     // With PageSize 15 and 40 rows, PageCount is 3 and page 3 returns 10 rows. A
                     // page index or size under 1 throws and is caught below.
                     var page = printtextEntitys.OrderBy(o => o.Id).ToPagedList(printtextCondDto.CurrentPageIndex, printtextCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageData = new PageDto<PrintTextDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<PrintTextDto>()
                    };

                    page.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrintTextDto>(c)));

                    result.Result = pageData;
				}
			}
			catch (Exception ex)
			{
                string msg = "查询c_print_text列表出错";
				LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
			}

			return result;
        }

        /// <summary>
        /// 修改c_print_text
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePrintText(PrintTextDto printtextDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<PrintTextEntity>(printtextDto), false);
                // Zero rows reported by SaveChanges means false with no Message; Result stays
                // unset in every case.
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "更新c_print_text出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 新增c_print_text
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPrintText(PrintTextDto printtextDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<PrintTextEntity>(printtextDto));
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "添加c_print_text出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 删除c_print_text
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePrintText(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Deletion is driven by Id alone, e.g. id 12 sends an entity with Id 12 and every
                // other field at its default.
                _repository.Delete(new PrintTextEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "删除c_print_text出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
