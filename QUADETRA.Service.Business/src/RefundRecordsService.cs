/*
 * Handles paged listing plus update, insert and delete for RefundRecordsEntity, with AutoMapper
 * converting to and from RefundRecordsDto through maps registered in the constructor. Each method
 * wraps its work in a try and returns a BaseDto, turning any exception into a log entry and an
 * IsSuccess false result with a fixed message. All operations go through one repository instance.
 * The writes judge success by SaveChanges returning more than zero.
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
 *模块名：c_refund_records
 */
namespace LorveZo.Service.Business
{
    /// <summary>
    ///​ 退款记录表
    ///</summary>
    public class RefundRecordsService
    {
	    /// <summary>
	    /// Obtained from RepositoryFactory in the constructor and reused by every method of this
	    /// instance.
	    /// </summary>
	    private IRepository<RefundRecordsEntity> _repository;

        public RefundRecordsService()
        {
            // The maps are registered in both directions, for query output and for write input,
            // each time this constructor runs.
            AutoMapper.Mapper.CreateMap<RefundRecordsEntity, RefundRecordsDto>();
            AutoMapper.Mapper.CreateMap<RefundRecordsDto, RefundRecordsEntity>();

            _repository = RepositoryFactory<RefundRecordsEntity>.GetRepository();
        }

        /// <summary>
        /// 查询c_refund_records列表
        /// </summary>
        /// <param name="refundrecordsCondDto">查询条件（当前页面、页面大小）</param>
        /// <returns></returns>
        public BaseDto<PageDto<RefundRecordsDto>> QueryRefundRecords(RefundRecordsCondDto refundrecordsCondDto)
        {
            // A null condition skips the query entirely and returns this envelope with Result
            // unset.
            var resultDto = new BaseDto<PageDto<RefundRecordsDto>>();
            if (refundrecordsCondDto != null)
            {
                try
                {
                    var refundrecordsQuery = _repository.Query();
                    // The Id ordering keeps page contents stable between calls. PagedList counts
                    // pages from 1, so 7 rows at PageSize 3 give PageCount 3, and page 3 holds
                    // only row 7. Values below 1 for the page number or the size throw, which the
                    // catch below reports as a failure.
                    var refundrecordsPaged = refundrecordsQuery.OrderBy(p => p.Id)
                                        .ToPagedList(refundrecordsCondDto.CurrentPageIndex, refundrecordsCondDto.PageSize);
                    // This is set before conversion, and the catch resets it to false if a later
                    // mapping fails.
                    resultDto.IsSuccess = true;
                    //转换为dto
                    var pageDto = new PageDto<RefundRecordsDto>
                    {
                        ToalPage = refundrecordsPaged.PageCount,
                        CurrentPageIndex = refundrecordsPaged.PageNumber,
                        PageSize = refundrecordsPaged.PageSize,
                        TotalItem = refundrecordsPaged.TotalItemCount,
                        Items = new List<RefundRecordsDto>(),
                    };
                    // Items follow the page's Id order, with one Dto mapped per entity.
                    refundrecordsPaged.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<RefundRecordsDto>(c)));
                    resultDto.Result = pageDto;
                }
                catch (Exception err)
                {
                    // This fixed text goes to both the log and Message; the exception object
                    // itself goes only to the log.
                    var strmsg = @"查询c_refund_records列表出错";
                    LogHelper.Instance.LogError(strmsg, err);
                    resultDto.IsSuccess = false;
                    resultDto.Message = strmsg;
                }
            }
            return resultDto;
        }
        ///<summary>
		///更新c_refund_records
		///</summary>
		///<param name="refundrecordsDto">RefundRecordsDto对象</param>
		///<returns>更新是否成功</returns>
		public BaseDto<int> UpdateRefundRecords(RefundRecordsDto refundrecordsDto)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// The update is given an entity mapped fresh from the Dto, not one read from the
				// repository.
				_repository.Update(AutoMapper.Mapper.Map<RefundRecordsEntity>(refundrecordsDto), false);
				// When no row is affected, IsSuccess is false and no Message is set. Result is not
				// filled by this method.
				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"更新c_refund_records出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}

		///<summary>
		///添加c_refund_records
		///</summary>
		///<param name="refundrecordsDto">RefundRecordsDto对象</param>
		///<returns>添加是否成功</returns>
		public BaseDto<int> InsertRefundRecords(RefundRecordsDto refundrecordsDto)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// Because the mapping is inside the try, a mapping error and a save error reach
				// the caller in the same form.
				_repository.Insert(AutoMapper.Mapper.Map<RefundRecordsEntity>(refundrecordsDto));

				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"添加c_refund_records出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}

		///<summary>
		///删除c_refund_records
		///</summary>
		///<param name="id">主键id</param>
		///<returns>删除是否成功</returns>
		public BaseDto<int> DeleteRefundRecords(int id)
		{
			var resultDto = new BaseDto<int>();

			try
			{
				// Deletion is keyed solely on Id; the entity carries no other values and is not
				// loaded first.
				_repository.Delete(new RefundRecordsEntity{Id=id});
				// Only a positive change count from SaveChanges reports success.
				resultDto.IsSuccess = _repository.SaveChanges() > 0;
			}
			catch (Exception err)
			{
				var strmsg = @"删除c_refund_records出错";
				LogHelper.Instance.LogError(strmsg, err);
				resultDto.IsSuccess = false;
				resultDto.Message = strmsg;
			}
			return resultDto;
		}
    }
}
