/*
 * Pages, updates, inserts and deletes reason records through one repository, with AutoMapper
 * converting between entity and DTO. There is no base class or DbContext parameter, so all access
 * goes through the repository obtained in the constructor. Each method turns exceptions into a
 * logged error plus a BaseDto with IsSuccess false and a fixed message, so failures never
 * propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// c_reason 领域服务
    /// </summary>
    public class ReasonService
    {
        /// <summary>
        /// Assigned once in the constructor and shared by all operations of this instance.
        /// </summary>
        private IRepository<ReasonEntity> _repository;

        public ReasonService()
        {
            // Both map directions are registered because reads produce DTOs and writes consume
            // them; an unregistered pair would make Map throw.
            AutoMapper.Mapper.CreateMap<ReasonEntity, ReasonDto>();
            AutoMapper.Mapper.CreateMap<ReasonDto, ReasonEntity>();
            _repository = RepositoryFactory<ReasonEntity>.GetRepository(null);
        }

        /// <summary>
        /// 分页查询c_reason，可根据条件过滤
        /// </summary>
        /// <param name="reasonCondDto">c_reason过滤条件</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<PageDto<ReasonDto>> QueryReason(ReasonCondDto reasonCondDto)
        {
            var baseDto = new BaseDto<PageDto<ReasonDto>>();

            try
            {
                // A null condition skips the query, leaving both IsSuccess and Result unassigned.
                if (reasonCondDto != null)
                {
                    var queryReasons = _repository.Query();

                    // The Id ordering lets Entity Framework page with Skip and keeps page contents
                    // stable. Example: 7 rows, PageSize 3, page 3 gives PageCount 3 and the single
                    // row with the largest Id. A page index or size below 1 throws and is reported
                    // as a failure.
                    var pageModel = queryReasons.OrderBy(o => o.Id).ToPagedList(reasonCondDto.CurrentPageIndex, reasonCondDto.PageSize);

                    // Set before mapping, so a mapping exception is still reported as false by the
                    // catch.
                    baseDto.IsSuccess = true;
                    var reasons = new PageDto<ReasonDto>
                    {
                        ToalPage = pageModel.PageCount,
                        CurrentPageIndex = pageModel.PageNumber,
                        PageSize = pageModel.PageSize,
                        TotalItem = pageModel.TotalItemCount,
                        Items = new List<ReasonDto>()
                    };

                    pageModel.ToList().ForEach(c => reasons.Items.Add(AutoMapper.Mapper.Map<ReasonDto>(c)));

                    baseDto.Result = reasons;
                }
            }
            catch (Exception ex)
            {
                // The caller gets only this fixed text, while the log receives the exception.
                var msg = "查询c_reason列表出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id更新c_reason实体
        /// </summary>
        /// <param name="reasonDto">c_reason实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> UpdateReason(ReasonDto reasonDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                _repository.Update(AutoMapper.Mapper.Map<ReasonEntity>(reasonDto));

                // True only when SaveChanges reports at least one affected row; zero rows gives
                // false with no Message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_reason出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 添加c_reason实体
        /// </summary>
        /// <param name="reasonDto">c_reason实体</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> InsertReason(ReasonDto reasonDto)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // Insert follows the same affected-row rule, and Result stays unset.
                _repository.Insert(AutoMapper.Mapper.Map<ReasonEntity>(reasonDto));

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_reason出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }

        /// <summary>
        /// 根据Id删除c_reason实体
        /// </summary>
        /// <param name="id">c_reason实体编码</param>
        /// <returns>Json格式响应结果</returns>
        public BaseDto<int> DeleteReason(int id)
        {
            var baseDto = new BaseDto<int>();

            try
            {
                // Deletes through a stub holding only the Id, with no prior load. A missing id
                // ends as IsSuccess false through either a zero count or the catch.
                _repository.Delete(new ReasonEntity { Id = id });

                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "删除c_reason出错";

                LogHelper.Instance.LogError(msg, ex);

                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }


    }
}
