/*
 * Serves print templates: paging, update, insert and delete through the Repository inherited from
 * BaseService, plus a lookup of one template by alias. The constructor hands an optional DbContext
 * to the base and registers AutoMapper maps in both directions for the CRUD methods. The CRUD
 * methods report through BaseDto, logging any exception and returning IsSuccess false with a fixed
 * Message. GetPrintTemplateByAlias instead returns a DTO directly. It falls back to a built-in
 * default template both when the alias matches nothing and when the query throws.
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
using LorveZo.Tool.Config;

namespace LorveZo.Service.Business
{
	public class PrintTemplateService : BaseService<PrintTemplateEntity>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext">上下文对象</param>
        public PrintTemplateService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
		{
			 //注册AutoMapper映射关系
            Mapper.CreateMap<PrintTemplateEntity, PrintTemplateDto>();
            // The entity-to-DTO map serves QueryPrintTemplate; the DTO-to-entity map serves Update
            // and Insert. GetPrintTemplateByAlias projects by hand and uses neither.
            Mapper.CreateMap<PrintTemplateDto, PrintTemplateEntity>();
		}

        /// <summary>
        /// 查询print_template
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PrintTemplateDto>> QueryPrintTemplate(PrintTemplateCondDto printtemplateCondDto)
        {
            var result = new BaseDto<PageDto<PrintTemplateDto>>();
			try
			{
				// With a null condition nothing is queried and the result keeps its initial
				// IsSuccess and Result, with no Message.
				if (printtemplateCondDto != null)
				{
                     var printtemplateEntitys = this.Repository.Query(null, null);
                     // Pages are cut in Id order with a 1-based page number; e.g. 45 rows at
                     // PageSize 20 give PageCount 3, the last page holding 5 rows. A page index or
                     // size below 1 throws inside PagedList and ends in the catch block.
                     var page = printtemplateEntitys.OrderBy(o => o.Id).ToPagedList(printtemplateCondDto.CurrentPageIndex, printtemplateCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageData = new PageDto<PrintTemplateDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<PrintTemplateDto>()
                    };

                    page.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrintTemplateDto>(c)));

                    result.Result = pageData;
				}
			}
			catch (Exception ex)
			{
                string msg = "查询print_template列表出错";
				LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
			}

			return result;
        }

        /// <summary>
        /// 修改print_template
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePrintTemplate(PrintTemplateDto printtemplateDto)
        {
            var result = new BaseDto<int>();
            try
            {
                this.Repository.Update(Mapper.Map<PrintTemplateEntity>(printtemplateDto), false);
                // A SaveChanges count of zero reports false without setting Message; only an
                // exception sets Message.
                result.IsSuccess = this.Repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "更新print_template出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 新增print_template
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPrintTemplate(PrintTemplateDto printtemplateDto)
        {
            var result = new BaseDto<int>();
            try
            {
                this.Repository.Insert(Mapper.Map<PrintTemplateEntity>(printtemplateDto));
                result.IsSuccess = this.Repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "添加print_template出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 删除print_template
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePrintTemplate(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // A stub entity carrying just the Id is passed to Delete; the other fields stay at
                // their defaults.
                this.Repository.Delete(new PrintTemplateEntity() { Id = id });
                result.IsSuccess = this.Repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "删除print_template出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 根据模板类型查询模板内容
        /// </summary>
        /// <returns></returns>
        public PrintTemplateDto GetPrintTemplateByAlias(string alias)
        {
            try
            {
                // The projection runs inside the query and turns each null flag into 0; Id is not
                // copied into the DTO. ToList loads every row with this alias, and with no
                // ordering, which of several matching rows comes first is left to the database.
                var templateDto = this.Repository.GetDbSet().Where(p => p.Alias == alias).Select(p => new PrintTemplateDto()
                {
                    Is_package = p.Is_package.HasValue ? p.Is_package.Value : 0,
                    Is_subtotal = p.Is_subtotal.HasValue ? p.Is_subtotal.Value : 0,
                    Alias = p.Alias,
                    Is_add = p.Is_add.HasValue ? p.Is_add.Value : 0,
                    Is_del = p.Is_del.HasValue ? p.Is_del.Value : 0,
                    Is_remark = p.Is_remark.HasValue ? p.Is_remark.Value : 0,
                    Name = p.Name,
                    Template = p.Template
                }).ToList();

                // An empty match falls through to the default template below rather than returning
                // null.
                if (templateDto.Any())
                {
                    return templateDto.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded with its stack trace and message and not rethrown, so
                // a failed query also ends in the default template.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }

            // The default turns the package, remark and subtotal flags on and the add and delete
            // flags off, leaving Name, Template and Alias unset. A stored row whose flags are null
            // reads them as 0, while a missing row reads package, remark and subtotal as 1.
            return new PrintTemplateDto()
            {
                Is_package = 1,
                Is_remark = 1,
                Is_subtotal = 1,
                Is_add = 0,
                Is_del = 0
            };
        }
    }
}
