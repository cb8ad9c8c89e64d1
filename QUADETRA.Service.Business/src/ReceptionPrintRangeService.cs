/*
 * Gives callers paged listing, update, insert and delete of ReceptionPrintRangeEntity rows,
 * converting between the entity and ReceptionPrintRangeDto through AutoMapper maps that the
 * constructor registers. Each public method returns a BaseDto envelope instead of letting
 * exceptions escape: an exception is caught, logged through LogHelper with a fixed message, and
 * reported as IsSuccess false with that same message. All methods share the one repository held by
 * the instance. A write counts as successful only when SaveChanges reports at least one affected
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
/*
 *模块名：c_reception_print_range
 */
namespace LorveZo.Service.Business
{
    /// <summary>
    ///​ 页码区间设置表
    ///</summary>
    public class ReceptionPrintRangeService
    {
	    /// <summary>
	    /// Fetched once from RepositoryFactory per service instance and shared by the query and all
	    /// three write methods.
	    /// </summary>
	    private IRepository<ReceptionPrintRangeEntity> _repository;

        public ReceptionPrintRangeService()
        {
            // Both directions are needed: entity to Dto for query results, and Dto to entity for
            // update and insert. They are registered on the static Mapper each time a service is
            // constructed.
            AutoMapper.Mapper.CreateMap<ReceptionPrintRangeEntity, ReceptionPrintRangeDto>();
            AutoMapper.Mapper.CreateMap<ReceptionPrintRangeDto, ReceptionPrintRangeEntity>();

            _repository = RepositoryFactory<ReceptionPrintRangeEntity>.GetRepository();
        }

        /// <summary>
        /// 查询c_reception_print_range列表
        /// </summary>
        /// <param name="receptionprintrangeCondDto">查询条件（当前页面、页面大小）</param>
        /// <returns></returns>
        public BaseDto<PageDto<ReceptionPrintRangeDto>> QueryReceptionPrintRange(ReceptionPrintRangeCondDto receptionprintrangeCondDto)
        {
            // With a null condition the envelope comes back untouched: no query runs, Result is
            // not set and IsSuccess keeps BaseDto's default.
            var resultDto = new BaseDto<PageDto<ReceptionPrintRangeDto>>();
            if (receptionprintrangeCondDto != null)
            {
                try
                {
                    var receptionprintrangeQuery = _repository.Query();
                    // Ordering by Id gives the pages a stable sequence. ToPagedList takes a
                    // 1-based page number, so 45 rows with PageSize 20 and CurrentPageIndex 3 give
                    // PageCount 3 and the five rows 41 to 45. A page number or size below 1 makes
                    // it throw, and the catch below handles that.
                    var receptionprintrangePaged = receptionprintrangeQuery.OrderBy(p => p.Id)
                                        .ToPagedList(receptionprintrangeCondDto.CurrentPageIndex, receptionprintrangeCondDto.PageSize);
                    // This is set before the Dto conversion, so if mapping an item throws, the
                    // catch overwrites it with false.
                    resultDto.IsSuccess = true;
                    //转换为dto
                    var pageDto = new PageDto<ReceptionPrintRangeDto>
                    {
                        ToalPage = receptionprintrangePaged.PageCount,
                        CurrentPageIndex = receptionprintrangePaged.PageNumber,
                        PageSize = receptionprintrangePaged.PageSize,
                        TotalItem = receptionprintrangePaged.TotalItemCount,
                        Items = new List<ReceptionPrintRangeDto>(),
                    };
                    // Items keep the Id order of the page, and each entity is mapped to its own
                    // Dto.
                    receptionprintrangePaged.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<ReceptionPrintRangeDto>(c)));
                    resultDto.Result = pageDto;
                }
                catch (Exception err)
                {
                    // Only this fixed text reaches the caller through Message; the exception
                    // itself is passed to the log alone.
                    var strmsg = @"查询c_reception_print_range列表出错";
                    LogHelper.Instance.LogError(strmsg, err);
                    resultDto.IsSuccess = false;
                    resultDto.Message = strmsg;
                }
            }
            return resultDto;
        }
        ///<summary>
		///更新c_reception_print_range
		///</summary>
		///<param name="receptionprintrangeDto">ReceptionPrintRangeDto对象</param>
		///<returns>更新是否成功</returns>
		public BaseDto<int> UpdateReceptionPrintRange(ReceptionPrintRangeDto receptionprintrangeDto)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// The Dto is mapped to a new entity instance rather than to one loaded from the
				// repository.
				_repository.Update(AutoMapper.Mapper.Map<ReceptionPrintRangeEntity>(receptionprintrangeDto), false);
				// If SaveChanges reports zero rows, IsSuccess is false and Message stays empty.
				// Result is never set here.
				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"更新c_reception_print_range出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}

		///<summary>
		///添加c_reception_print_range
		///</summary>
		///<param name="receptionprintrangeDto">ReceptionPrintRangeDto对象</param>
		///<returns>添加是否成功</returns>
		public BaseDto<int> InsertReceptionPrintRange(ReceptionPrintRangeDto receptionprintrangeDto)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// Mapping runs inside the try, so a mapping failure is reported in the same way as
				// a storage failure.
				_repository.Insert(AutoMapper.Mapper.Map<ReceptionPrintRangeEntity>(receptionprintrangeDto));

				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"添加c_reception_print_range出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}

		///<summary>
		///删除c_reception_print_range
		///</summary>
		///<param name="id">主键id</param>
		///<returns>删除是否成功</returns>
		public BaseDto<int> DeleteReceptionPrintRange(int id)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// The entity passed to Delete has only Id filled in, so removal keys on the
				// primary key alone and the row is not read first.
				_repository.Delete(new ReceptionPrintRangeEntity{Id=id});
				// Success means SaveChanges counted at least one change, so an Id that matched
				// nothing does not report success.
				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"删除c_reception_print_range出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}
    }
}
