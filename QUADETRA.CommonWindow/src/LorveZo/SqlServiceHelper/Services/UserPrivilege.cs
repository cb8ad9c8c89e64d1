/*
 * Runs an action behind a permission check and leaves the caller to show an authorization login
 * when the check fails. The result is handed back through the static AuthViewModel rather than a
 * return value, so callers read it right after ValidateAuth. A null value means success has
 * already run.
 */
using System;
using LorveZo.Tool.Config;
using WpfClient.Modules.CommonWindow.ViewModel;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 操作权限校验：登录账户有该功能权限（功能别名）时直接执行操作；
    /// 没有时给出授权登录界面（AuthViewModel），有权限的账户登录后执行操作，取消时执行失败回调
    /// </summary>
    public static class UserPrivilege
    {
        /// <summary>
        /// 最近一次校验的授权登录界面模型；登录账户已有权限、不需要授权时为 null
        /// </summary>
        public static UserLoginViewModel AuthViewModel { get; private set; }

        /// <summary>
        /// 校验权限
        /// </summary>
        /// <param name="group">权限分组，作为授权界面的标题</param>
        /// <param name="alias">功能别名，如 zs（赠送）、tc（退菜）</param>
        /// <param name="success">有权限或授权成功后执行</param>
        /// <param name="fail">取消授权时执行，可为 null</param>
        public static void ValidateAuth(PrivilegeGroup group, string alias, Action success, Action fail = null)
        {
            // Cleared first, so a model left from an earlier check is never taken for this one.
            AuthViewModel = null;
            if (UserService.AuthCheck(SystemValue.LoginAdminerId, alias))
            {
                if (success != null) success();
                return;
            }
            var authViewModel = new UserLoginViewModel
            {
                EatingName = group + "授权",
                Alias = alias
            };
            // Success and fail are wired to the login model's refresh and closed events, so they
            // run later, when that login completes or is closed.
            if (success != null) authViewModel.Evt_Refresh += success;
            if (fail != null) authViewModel.ClosedEvent += fail;
            authViewModel.IsShowCreatOrderWindow = true;
            // Published only after its events are wired.
            AuthViewModel = authViewModel;
        }
    }
}
