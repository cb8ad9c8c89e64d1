namespace Kitchen.Win.UserResource
{
    /// <summary>
    /// 界面文字资源
    /// </summary>
    public static class UserResourceDA
    {
        /// <summary>
        /// 窗口标题
        /// </summary>
        public static string Title = "传菜系统";
    }
}
