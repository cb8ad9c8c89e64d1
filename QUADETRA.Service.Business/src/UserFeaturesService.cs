/*
 * Manages user feature records: paged listing, lookup by user and module alias, update, insert,
 * delete, and a price check for film removal. AutoMapper converts between UserFeaturesDto and
 * UserFeaturesEntity once the constructor has registered both maps. Beyond the DTO methods, the
 * class exposes its repository, that repository's DbSet and DbContext, and a DbSet bound to a
 * caller's own DbContext, so callers can query entities directly. Data operations catch every
 * exception, log it, and return IsSuccess false with a fixed message. CheckWipePrice looks up the
 * current user by device id through ServiceFactory's user service and returns false when no user
 * is found.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;


namespace LorveZo.Service.Business
{
    /// <summary>
    /// 用户功能 数据服务类
    /// </summary>
    public class UserFeaturesService
    {
        /// <summary>
        /// Repository behind every DTO method and also handed out through Repository, GetDbSet()
        /// and CurrentDbContext.
        /// </summary>
        private IRepository<UserFeaturesEntity> _repository;

        public UserFeaturesService()
        {
            //实体对象,DTO对象映射
            Mapper.CreateMap<UserFeaturesEntity, UserFeaturesDto>();
            Mapper.CreateMap<UserFeaturesDto, UserFeaturesEntity>();
            // Set after the maps are registered, so no method runs before both mapping directions
            // exist.
            _repository = RepositoryFactory<UserFeaturesEntity>.GetRepository();
        }

        /// <summary>
        /// Gives callers the same repository instance this service writes through, so changes
        /// queued there are committed by this service's SaveChanges calls.
        /// </summary>
        public IRepository<UserFeaturesEntity> Repository
        {
            get { return _repository; }
        }

        public DbSet<UserFeaturesEntity> GetDbSet()
        {
            // Returns the DbSet of this service's own repository, tied to that repository's
            // context.
            return _repository.GetDbSet();
        }

        public DbContext CurrentDbContext
        {
            // Resolved from the repository on each access rather than stored in a field.
            get { return _repository.GetDbContext(); }
        }

        /// <summary>
        /// 获得  DbSet{UserFeaturesEntity}类型的实例化
        /// </summary>
        public DbSet<UserFeaturesEntity> GetDbSet(DbContext dbContext)
        {
            // Asks the factory for a repository built on the given context, so the DbSet belongs
            // to the caller's context rather than this service's.
            return RepositoryFactory<UserFeaturesEntity>.GetRepository(dbContext).GetDbSet();
        }


        /// <summary>
        /// 根据条件查询用户功能列表
        /// </summary>
        /// <param name="userfeaturesCondDto">查询条件</param>
        /// <returns>用户功能列表</returns>
        public BaseDto<PageDto<UserFeaturesDto>> QueryUserFeatures(UserFeaturesCondDto userfeaturesCondDto)
        {
            BaseDto<PageDto<UserFeaturesDto>> pageSearchUsers = new BaseDto<PageDto<UserFeaturesDto>>();
            try
            {
                if (userfeaturesCondDto != null)
                {
                    var entityList = _repository.Query();
                    // Apart from CurrentPageIndex and PageSize, the condition does not filter the
                    // rows. Example: 12 rows with PageSize 5 give PageCount 3; page 3 holds rows
                    // 11 and 12.
                    var entityPagedlist = entityList.OrderBy(o => o.Id).ToPagedList(userfeaturesCondDto.CurrentPageIndex, userfeaturesCondDto.PageSize);
                    pageSearchUsers.IsSuccess = true;
                    PageDto<UserFeaturesDto> pageUsers = new PageDto<UserFeaturesDto>()
                    {
                        ToalPage = entityPagedlist.PageCount,
                        CurrentPageIndex = entityPagedlist.PageNumber,
                        PageSize = entityPagedlist.PageSize,
                        TotalItem = entityPagedlist.TotalItemCount,
                        Items = new List<UserFeaturesDto>()
                    };
                    // Only the current page is materialized and mapped into UserFeaturesDto items.
                    entityPagedlist.ToList().ForEach(c => pageUsers.Items.Add(Mapper.Map<UserFeaturesDto>(c)));
                    pageSearchUsers.Result = pageUsers;
                }
            }
            catch (Exception ex)
            {
                string message = "查询user_features列表出错";
                LogHelper.Instance.LogError(message, ex);
                pageSearchUsers.IsSuccess = false;
                pageSearchUsers.Message = message;
            }
            return pageSearchUsers;
        }

        /// <summary>
        /// 根据userid与模块标识
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="alias">模块标识</param>
        /// <returns>用户功能列表</returns>
        public BaseDto<List<UserFeaturesDto>> QueryUserFeaturesInfo(int userId, string alias)
        {
            BaseDto<List<UserFeaturesDto>> returnDto = new BaseDto<List<UserFeaturesDto>>();
            try
            {
               // Starts from every row; each filter below narrows it only when its argument is
               // usable, and the result is not paged.
               var entityList = _repository.Query();

               // A userId of zero or less skips the user filter, so it matches features of every
               // user.
               if (userId > 0)
                {
                    entityList = entityList.Where(q => q.User_id == userId);
                }

               // A null or empty alias skips the module filter; with userId 0 and alias null,
               // every row is returned.
               if (!string.IsNullOrEmpty(alias))
               {
                   entityList = entityList.Where(q => q.Alias == alias);
               }
               returnDto.IsSuccess = true;
               // The list is created before the query runs, so a query that matches no rows still
               // returns an empty list with IsSuccess true.
               returnDto.Result = new List<UserFeaturesDto>();
               entityList.ToList().ForEach(c => returnDto.Result.Add(Mapper.Map<UserFeaturesDto>(c)));
            }
            catch (Exception ex)
            {
                string message = "查询user_features列表出错";
                LogHelper.Instance.LogError(message, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = message;
            }
            return returnDto;
        }


        /// <summary>
        /// 更新用户功能信息
        /// </summary>
        /// <param name="userfeaturesDto">更新信息</param>
        /// <returns>是否更新成功</returns>
        public BaseDto<int> UpdateUserFeatures(UserFeaturesDto userfeaturesDto)
        {
            BaseDto<int> updateUserResult = new BaseDto<int>();
            try
            {
                // Update receives an entity built purely from the DTO's mapped values.
                _repository.Update(Mapper.Map<UserFeaturesEntity>(userfeaturesDto), false);
                updateUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "更新user_features出错";
                LogHelper.Instance.LogError(message, error);
                updateUserResult.IsSuccess = false;
                updateUserResult.Message = message;
            }
            return updateUserResult;
        }

        /// <summary>
        /// 增加用户功能
        /// </summary>
        /// <param name="userfeaturesDto">用户功能信息</param>
        /// <returns>用户功能状态</returns>
        public BaseDto<int> InsertUserFeatures(UserFeaturesDto userfeaturesDto)
        {
            BaseDto<int> insertUserResult = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<UserFeaturesEntity>(userfeaturesDto));
                // True only when SaveChanges reports at least one affected row.
                insertUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "添加user_features出错";
                LogHelper.Instance.LogError(message, error);
                insertUserResult.IsSuccess = false;
                insertUserResult.Message = message;
            }
            return insertUserResult;
        }

        /// <summary>
        /// 根据Id删除用户功能
        /// </summary>
        /// <param name="id">用户功能Id</param>
        /// <returns>是否删除成功</returns>
        public BaseDto<int> DeleteUserFeatures(int id)
        {
            BaseDto<int> deleteUserResult = new BaseDto<int>();
            try
            {
                // The stub entity supplies only the Id needed to target the row for removal.
                _repository.Delete(new UserFeaturesEntity { Id = id });
                deleteUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "删除user_features出错";
                LogHelper.Instance.LogError(message, error);
                deleteUserResult.IsSuccess = false;
                deleteUserResult.Message = message;
            }
            return deleteUserResult;
        }

        /// <summary>
        /// 卸膜价格验证
        /// </summary>
        /// <returns>找不到当前用户时为false,否则为true</returns>
        public bool CheckWipePrice(string device_sid, decimal value)
        {
            // The current user is resolved from the device id through the shared ServiceFactory
            // instance.
            var user = ServiceFactory.Intance.UserServiceObj.GetCurrentUser(device_sid);
            // No user for this device means the check fails with false.
            if (user == null)
            {
                return false;
            }
            bool isSecond = user.Master_id == user.User_id;
            // Once a user is found, the method returns true.
            if (isSecond) return true;
            else return true;
        }
    }
}
