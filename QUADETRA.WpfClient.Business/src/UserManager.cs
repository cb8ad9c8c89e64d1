/*
 * Holds the signed-in user's profile and admin record for the WPF client as one shared instance.
 * It loads both through BaseInfoServiceLogic, using the name in SystemValue.UserName. The
 * constructor runs InitialData once. If no user name is set by then, the User and Adminers getters
 * and GetUserFeature load the data on first use, and once loaded the values are kept and not
 * refreshed. GetUserFeature answers permission checks: a root admin passes every check, and anyone
 * else needs at least one feature record for the alias.
 */
using System;
using System.Collections.Generic;
using LorveZo.Service.Core.Dto;
using LorveZo.Tool.Config;
using LorveZo.Service.Business.Logic;

namespace LorveZo.WpfClient.Business
{
    public class UserManager
    {
        /// <summary>
        /// Created when the type is first used, so the constructor and its service calls run before
        /// Instance first returns.
        /// </summary>
        static UserManager _instance = new UserManager();

        BaseInfoServiceLogic _baseInfoServiceLogic = null;

        MemberLogic _memberLogic = null;

        /// <summary>
        /// Stays null until a user name is set and the lookup finds a user, so the members below
        /// check it for null before use.
        /// </summary>
        UserDto _userDto = null;

        AdminersDto _adminersDto = null;

        private UserManager()
        {
            _baseInfoServiceLogic = new BaseInfoServiceLogic();
            _memberLogic = new MemberLogic();
            // Fills the cached values right away when SystemValue.UserName is already set;
            // otherwise the getters retry later.
            InitialData();
        }

        /// <summary>
        /// 初始化共享数据
        /// </summary>
        public void InitialData()
        {
            // Without a user name there is nothing to query, so both cached values stay as they
            // are.
            if (string.IsNullOrEmpty(SystemValue.UserName))
            {
                return;
            }

            _userDto = _baseInfoServiceLogic.QueryUserByUserName(SystemValue.UserName);
            if (_userDto != null)
            {
                // User_id is held as a string but the admin lookup takes a number; Int32.Parse
                // throws if the id is not numeric.
                int staff_id = Int32.Parse(_userDto.User_id);
                var result = _baseInfoServiceLogic.GetAdminersDto(staff_id);
                // A missing or unsuccessful result leaves _adminersDto null, so the Adminers
                // getter asks again on its next read.
                if (result != null && result.IsSuccess)
                {
                    _adminersDto = result.Result;
                }
            }
        }

        /// <summary>
        /// 获取UserManager实例
        /// </summary>
        public static UserManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 获取User对象
        /// </summary>
        public UserDto User
        {
            get
            {
                if (_userDto == null)
                {
                    if (!string.IsNullOrEmpty(SystemValue.UserName))
                        _userDto = _baseInfoServiceLogic.QueryUserByUserName(SystemValue.UserName);
                }
                return _userDto;
            }
        }

        /// <summary>
        /// 获取AdminersDto对象
        /// </summary>
        public AdminersDto Adminers
        {
            get
            {
                if (_adminersDto == null)
                {
                    // Loads the user first when needed; if InitialData also fills _adminersDto,
                    // the block below repeats the same lookup.
                    if (_userDto == null)
                    {
                        InitialData();
                    }

                    if (_userDto != null)
                    {
                        int staff_id = Int32.Parse(_userDto.User_id);
                        var result = _baseInfoServiceLogic.GetAdminersDto(staff_id);
                        if (result != null && result.IsSuccess)
                        {
                            _adminersDto = result.Result;
                        }
                    }
                }
                return _adminersDto;
            }
        }

        public List<UserFeaturesDto> Features
        {
            get
            {
                List<UserFeaturesDto> featurs = null;
                // Unlike User, this getter never loads the user itself, so it returns null until
                // something else has filled _userDto; the list is fetched again on every read.
                if (_userDto != null && !string.IsNullOrEmpty(_userDto.User_id))
                {
                    var featureResult = _baseInfoServiceLogic.GetUserFeatureInfo(Int32.Parse(_userDto.User_id), "");
                    if (featureResult != null && featureResult.IsSuccess)
                    {
                        featurs = featureResult.Result;
                    }
                }
                return featurs;
            }
        }

        public bool GetUserFeature(string alias)
        {
            bool result = false;
            if (_userDto == null)
            {
                InitialData();
            }
            if (_userDto != null && !string.IsNullOrEmpty(_userDto.User_id))
            {
                // Adminers can be null when its lookup fails; the feature lookup decides then.
                if (Adminers != null && Adminers.Is_root == 1)
                {
                    // A root admin, with Is_root equal to 1, passes every feature check without
                    // the alias lookup.
                    result = true;
                }
                else
                {
                    var featureResult = _baseInfoServiceLogic.GetUserFeatureInfo(Int32.Parse(_userDto.User_id), alias);
                    if (featureResult != null && featureResult.IsSuccess)
                    {
                        // For example, an alias with two matching feature records gives true,
                        // while an empty list or an unsuccessful call leaves false.
                        if (featureResult.Result.Count > 0)
                            result = true;
                    }
                }
            }
            return result;
        }

        public void InitEFDB(bool rebuildFactory = false)
        {
            try
            {
                // rebuildFactory is passed on to the service layer unchanged, and any exception
                // reaches the caller.
                _baseInfoServiceLogic.InitEFDB(rebuildFactory);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
