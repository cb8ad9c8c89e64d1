/*
 * Pages, updates, inserts and deletes print-type-content records, with AutoMapper converting
 * between PrintTypeContentEntity and PrintTypeContentDto. The constructor registers both map
 * directions and fetches the repository that the four methods share. Results travel back in a
 * BaseDto. Any exception is logged and reported as IsSuccess false plus a fixed Message instead of
 * propagating. Each write applies one change to the repository, calls SaveChanges at once and
 * treats a positive count as success.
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
	public class PrintTypeContentService
    {
		/// <summary>
		/// One repository per service instance, shared by all four methods; every write is
		/// committed by its own SaveChanges right after the change.
		/// </summary>
		private IRepository<PrintTypeContentEntity> _repository;

		public PrintTypeContentService()
        {
			 //注册AutoMapper映射关系
            Mapper.CreateMap<PrintTypeContentEntity, PrintTypeContentDto>();
            // The query needs the entity-to-DTO map, while Update and Insert need this reverse
            // direction.
            Mapper.CreateMap<PrintTypeContentDto, PrintTypeContentEntity>();
			_repository = RepositoryFactory<PrintTypeContentEntity>.GetRepository();
        }

        /// <summary>
        /// 查询print_type_content
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PrintTypeContentDto>> QueryPrintTypeContent(PrintTypeContentCondDto printtypecontentCondDto)
        {
            var result = new BaseDto<PageDto<PrintTypeContentDto>>();
			try
			{
				// A null condition leaves the result as constructed: nothing is queried and
				// Message stays empty.
				if (printtypecontentCondDto != null)
				{
                     var printtypecontentEntitys = _repository.Query(null, null);
                     // Paging follows Id order so repeated calls return the same rows per page.
                     // For 31 rows at PageSize 10, PageCount is 4 and page 4 holds one row. A page
                     // index or size below 1 makes ToPagedList throw into the catch block.
                     var page = printtypecontentEntitys.OrderBy(o => o.Id).ToPagedList(printtypecontentCondDto.CurrentPageIndex, printtypecontentCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageData = new PageDto<PrintTypeContentDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<PrintTypeContentDto>()
                    };

                    // Entities are mapped to DTOs one at a time and appended in the page's Id
                    // order.
                    page.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrintTypeContentDto>(c)));

                    result.Result = pageData;
				}
			}
			catch (Exception ex)
			{
                string msg = "查询print_type_content列表出错";
				LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
			}

			return result;
        }

        /// <summary>
        /// 修改print_type_content
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePrintTypeContent(PrintTypeContentDto printtypecontentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<PrintTypeContentEntity>(printtypecontentDto), false);
                // A zero count from SaveChanges yields false with no Message; Result is not set on
                // any path.
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "更新print_type_content出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 新增print_type_content
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPrintTypeContent(PrintTypeContentDto printtypecontentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<PrintTypeContentEntity>(printtypecontentDto));
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "添加print_type_content出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 删除print_type_content
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePrintTypeContent(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only the Id travels to Delete; e.g. id 3 sends an entity with Id 3 and all other
                // fields at their defaults.
                _repository.Delete(new PrintTypeContentEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "删除print_type_content出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
