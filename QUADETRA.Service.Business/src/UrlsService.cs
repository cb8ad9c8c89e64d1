/*
 * Offers paged listing, update, insert and delete for stock picture records stored as UrlsEntity.
 * Callers exchange UrlsDto objects, which AutoMapper turns into entities and back. Construction
 * registers those maps and fetches the repository, so every method depends on the constructor
 * having run. Each operation reports through a BaseDto: a write succeeds only when SaveChanges
 * touches at least one row, and any exception is logged and replaced by IsSuccess false plus a
 * fixed message.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;


namespace LorveZo.Service.Business
{
    /// <summary>
    /// 库存图片 数据服务类
    /// </summary>
    public class UrlsService
    {
        /// <summary>
        /// Repository instance used by every operation of this service for both reads and writes.
        /// </summary>
        private IRepository<UrlsEntity> _repository;

        public UrlsService()
        {
            //实体对象,DTO对象映射
            Mapper.CreateMap<UrlsEntity, UrlsDto>();
            // Registering the reverse map lets update and insert turn a UrlsDto into a UrlsEntity.
            Mapper.CreateMap<UrlsDto, UrlsEntity>();

            _repository = RepositoryFactory<UrlsEntity>.GetRepository();
        }

        /// <summary>
        /// 根据条件查询库存图片列表
        /// </summary>
        /// <param name="urlsCondDto">查询条件</param>
        /// <returns>库存图片列表</returns>
        public BaseDto<PageDto<UrlsDto>> QueryUrls(UrlsCondDto urlsCondDto)
        {
            BaseDto<PageDto<UrlsDto>> pageSearchUsers = new BaseDto<PageDto<UrlsDto>>();
            try
            {
                // A null condition leaves the result without a Result and without IsSuccess set to
                // true; no query runs.
                if (urlsCondDto != null)
                {
                    var entityList = _repository.Query();
                    // Every row is a candidate, since the condition supplies only paging values.
                    // Sorting by Id fixes the page order. With 7 rows, PageSize 5 and
                    // CurrentPageIndex 2, the page holds rows 6 and 7 and PageCount is 2.
                    var entityPagedlist = entityList.OrderBy(o => o.Id).ToPagedList(urlsCondDto.CurrentPageIndex, urlsCondDto.PageSize);
                    pageSearchUsers.IsSuccess = true;
                    PageDto<UrlsDto> pageUsers = new PageDto<UrlsDto>()
                    {
                        ToalPage = entityPagedlist.PageCount,
                        CurrentPageIndex = entityPagedlist.PageNumber,
                        PageSize = entityPagedlist.PageSize,
                        TotalItem = entityPagedlist.TotalItemCount,
                        Items = new List<UrlsDto>()
                    };
                    // Each entity on the page is mapped into a UrlsDto and appended to the Items
                    // list created above.
                    entityPagedlist.ToList().ForEach(c => pageUsers.Items.Add(Mapper.Map<UrlsDto>(c)));
                    pageSearchUsers.Result = pageUsers;
                }
            }
            catch (Exception ex)
            {
                // The fixed text names the table, and the exception detail is kept only in the
                // log.
                string message = "查询c_goods_pic_urls列表出错";
                LogHelper.Instance.LogError(message, ex);
                pageSearchUsers.IsSuccess = false;
                pageSearchUsers.Message = message;
            }
            return pageSearchUsers;
        }

        /// <summary>
        /// 更新库存图片信息
        /// </summary>
        /// <param name="urlsDto">更新信息</param>
        /// <returns>是否更新成功</returns>
        public BaseDto<int> UpdateUrls(UrlsDto urlsDto)
        {
            BaseDto<int> updateUserResult = new BaseDto<int>();
            try
            {
                // The entity passed to Update is built only from the DTO's mapped values, not
                // loaded from storage.
                _repository.Update(Mapper.Map<UrlsEntity>(urlsDto), false);
                updateUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "更新c_goods_pic_urls出错";
                LogHelper.Instance.LogError(message, error);
                updateUserResult.IsSuccess = false;
                updateUserResult.Message = message;
            }
            return updateUserResult;
        }

        /// <summary>
        /// 增加库存图片
        /// </summary>
        /// <param name="urlsDto">库存图片信息</param>
        /// <returns>库存图片状态</returns>
        public BaseDto<int> InsertUrls(UrlsDto urlsDto)
        {
            BaseDto<int> insertUserResult = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<UrlsEntity>(urlsDto));
                // IsSuccess is true only when the save reports more than zero rows written.
                insertUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "添加c_goods_pic_urls出错";
                LogHelper.Instance.LogError(message, error);
                insertUserResult.IsSuccess = false;
                insertUserResult.Message = message;
            }
            return insertUserResult;
        }

        /// <summary>
        /// 根据Id删除库存图片
        /// </summary>
        /// <param name="id">库存图片Id</param>
        /// <returns>是否删除成功</returns>
        public BaseDto<int> DeleteUrls(int id)
        {
            BaseDto<int> deleteUserResult = new BaseDto<int>();
            try
            {
                // Only the Id is set on this entity, which is enough to point the repository at
                // the row to delete.
                _repository.Delete(new UrlsEntity { Id = id });
                // Zero affected rows gives false; an exception from the save is caught below
                // instead.
                deleteUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "删除c_goods_pic_urls出错";
                LogHelper.Instance.LogError(message, error);
                deleteUserResult.IsSuccess = false;
                deleteUserResult.Message = message;
            }
            return deleteUserResult;
        }
    }
}
