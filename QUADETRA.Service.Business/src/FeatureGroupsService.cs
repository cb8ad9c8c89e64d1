/*
 * Supports paged reading and single-record insert, update and delete for feature group records,
 * returning each outcome in a BaseDto rather than throwing. The constructor registers AutoMapper
 * maps between FeatureGroupsEntity and FeatureGroupsDto and takes a repository from
 * RepositoryFactory that every method uses. A query orders rows by Id, cuts one page with
 * PagedList and maps each row to a DTO. Writes map the DTO to an entity and commit with
 * SaveChanges. Caught exceptions are logged and returned as IsSuccess false with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class FeatureGroupsService
    {
        /// <summary>
        /// Obtained once from the factory in the constructor and shared by every read and write
        /// below.
        /// </summary>
        private IRepository<FeatureGroupsEntity> _repository;
        public FeatureGroupsService()
        {
            // The Map calls in the query and in the write methods require these two maps to be
            // registered first.
            Mapper.CreateMap<FeatureGroupsEntity, FeatureGroupsDto>();
            Mapper.CreateMap<FeatureGroupsDto, FeatureGroupsEntity>();
            this._repository = RepositoryFactory<FeatureGroupsEntity>.GetRepository();
        }

        public BaseDto<PageDto<FeatureGroupsDto>> QueryFeatureGroups(FeatureGroupsCondDto featuregroupsCondDto)
        {
            BaseDto<PageDto<FeatureGroupsDto>> baseDto = new BaseDto<PageDto<FeatureGroupsDto>>();
            try
            {
                // With a null condition nothing runs, and the BaseDto is returned without
                // IsSuccess or Result set by this method.
                if (null != featuregroupsCondDto)
                {
                    var result = _repository.Query();
                    // A fixed Id order keeps pages from overlapping. The page index is one-based,
                    // and PagedList throws for an index or size below one, which the catch turns
                    // into a failure. For 5 rows and PageSize 2, PageCount is 3 and the last page
                    // has one item.
                    var pageResult = result.OrderBy(o => o.Id).ToPagedList(featuregroupsCondDto.CurrentPageIndex, featuregroupsCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<FeatureGroupsDto> pageDto = new PageDto<FeatureGroupsDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<FeatureGroupsDto>()
                    };
                    // Only the rows of the requested page are mapped, so Items is empty when the
                    // index lies past the last page.
                    pageResult.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<FeatureGroupsDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // The caller gets just this fixed text naming the table, and the exception goes
                // only to the log.
                string message = "查询c_feature_groups列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> UpdateFeatureGroups(FeatureGroupsDto featuregroupsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<FeatureGroupsEntity>(featuregroupsDto));
                // SaveChanges must report a positive count for success, so an update that changes
                // no rows returns IsSuccess false and no Message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新c_feature_groups出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertFeatureGroups(FeatureGroupsDto featuregroupsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<FeatureGroupsEntity>(featuregroupsDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加c_feature_groups出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteFeatureGroups(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only Id is set on this entity, so deletion depends on the key alone, without
                // loading the row.
                _repository.Delete(new FeatureGroupsEntity
                {
                    Id = id
                });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除c_feature_groups出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
