/*
 * Pages, updates, inserts and deletes print-order-goods records, converting between
 * PrintOrderGoodsEntity and PrintOrderGoodsDto with AutoMapper. The constructor registers both map
 * directions and obtains the repository that every method then uses. Each method wraps its work in
 * try/catch and reports through a BaseDto. On any exception it logs, sets IsSuccess to false and
 * puts a fixed text in Message, so callers never see the exception itself. The write methods stage
 * one change on the repository and then call SaveChanges, judging success by the count it returns.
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
	public class PrintOrderGoodsService
    {
		/// <summary>
		/// Shared by all methods of one instance; each write method stages its change here and
		/// commits it with SaveChanges straight after.
		/// </summary>
		private IRepository<PrintOrderGoodsEntity> _repository;

		public PrintOrderGoodsService()
        {
			 //注册AutoMapper映射关系
            Mapper.CreateMap<PrintOrderGoodsEntity, PrintOrderGoodsDto>();
            // Both directions are needed: the query maps entities to DTOs, while Update and Insert
            // map DTOs back to entities.
            Mapper.CreateMap<PrintOrderGoodsDto, PrintOrderGoodsEntity>();
			_repository = RepositoryFactory<PrintOrderGoodsEntity>.GetRepository();
        }

        /// <summary>
        /// 查询c_print_order_goods
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<PrintOrderGoodsDto>> QueryPrintOrderGoods(PrintOrderGoodsCondDto printordergoodsCondDto)
        {
            var result = new BaseDto<PageDto<PrintOrderGoodsDto>>();
			try
			{
				// A null condition skips the query entirely, so the result comes back with
				// IsSuccess and Result as BaseDto initialises them and no Message.
				if (printordergoodsCondDto != null)
				{
                     var printordergoodsEntitys = _repository.Query(null, null);
                     // Ordering by Id keeps page contents stable between calls. ToPagedList takes
                     // a 1-based page number; e.g. 23 rows with PageSize 10 give PageCount 3, and
                     // page 3 holds rows 21 to 23. A page index or size below 1 makes PagedList
                     // throw, which lands in the catch block.
                     var page = printordergoodsEntitys.OrderBy(o => o.Id).ToPagedList(printordergoodsCondDto.CurrentPageIndex, printordergoodsCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageData = new PageDto<PrintOrderGoodsDto>()
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<PrintOrderGoodsDto>()
                    };

                    // Each entity on the page is mapped one by one into the DTO list, keeping the
                    // Id order.
                    page.ToList().ForEach(c => pageData.Items.Add(Mapper.Map<PrintOrderGoodsDto>(c)));

                    result.Result = pageData;
				}
			}
			catch (Exception ex)
			{
                string msg = "查询c_print_order_goods列表出错";
				LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
			}

			return result;
        }

        /// <summary>
        /// 修改c_print_order_goods
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> UpdatePrintOrderGoods(PrintOrderGoodsDto printordergoodsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<PrintOrderGoodsEntity>(printordergoodsDto), false);
                // Success needs SaveChanges to report a count above zero; a zero count gives false
                // with no Message, unlike the exception path. Result is never filled in.
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "更新c_print_order_goods出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 新增c_print_order_goods
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> InsertPrintOrderGoods(PrintOrderGoodsDto printordergoodsDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<PrintOrderGoodsEntity>(printordergoodsDto));
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "添加c_print_order_goods出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 删除c_print_order_goods
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> DeletePrintOrderGoods(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity handed to Delete; e.g. id 7 passes an entity whose
                // other fields keep their default values.
                _repository.Delete(new PrintOrderGoodsEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string msg = "删除c_print_order_goods出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
