namespace LorveZo.WpfClient.UI.CustomCotrols
{
    #region 菜名选择模式
    /// <summary>
    /// 菜名选择模式
    /// </summary>
    public enum DeskSelectedMode
    {
        /// <summary>
        /// 单选
        /// </summary>
        Single,
        /// <summary>
        /// 多选
        /// </summary>
        Mutil,
        /// <summary>
        /// 不可选择
        /// </summary>
        None
    }
    #endregion

    #region 台桌的状态
    /// <summary>
    /// 台桌的状态
    /// </summary>
    public enum DeskStatus
    {
        /// <summary>
        /// None is the value 0, so an unset DeskStatus field reads as None.
        /// </summary>
        None,
        Waiting,
        Waitted,
        Eating,
        Eatted
    }
    #endregion

    #region 输入键盘类型

    /// <summary>
    /// 输入键盘类型
    /// </summary>
    public enum EnumInputType
    {
        /// <summary>
        /// 小数
        /// </summary>
        Digit = 0,
        /// <summary>
        /// 数字
        /// </summary>
        Int = 2,
        /// <summary>
        /// 字符
        /// </summary>
        String = 3
    }

    /// <summary>
    /// 输入键盘类型
    /// </summary>
    public enum EnumNumInputType
    {
        /// <summary>
        /// 小数
        /// </summary>
        Digit = 0,
        /// <summary>
        /// 数字
        /// </summary>
        Int = 2,
    }
    #endregion

    #region 控制键类型
    /// <summary>
    /// 控制键类型
    /// </summary>
    public enum FigureType
    {
        /// <summary>
        /// The integer values follow declaration order, so inserting a member shifts any value
        /// stored or bound as a number.
        /// </summary>
        Dot,
        Reset
    }
    #endregion

    #region 加菜状态
    /// <summary>
    /// 加菜状态
    /// </summary>
    public enum FoodStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,
        /// <summary>
        /// 不足
        /// </summary>
        Less,
        /// <summary>
        /// 过度
        /// </summary>
        Over,
    }
    #endregion

    #region 菜名选择标签
    /// <summary>
    /// 菜名选择标签
    /// </summary>
    public enum FoodTag
    {
        /// <summary>
        /// None is first and is therefore default(FoodTag).
        /// </summary>
        None,
        All,
        Less,
        Over
    }
    #endregion

    #region 按钮-多功能图标状态
    /// <summary>
    /// 按钮-多功能图标状态
    /// </summary>
    public enum IconType
    {
        /// <summary>
        /// NONE is declared last, so default(IconType) is GIVE, not NONE. Code that needs "no icon"
        /// must assign NONE explicitly.
        /// </summary>
        GIVE,
        ALTERPRICE,
        NONE
    }
    #endregion

    #region 菜单添加
    /// <summary>
    /// 菜单类别
    /// </summary>
    public enum NewFoodType
    {
        /// <summary>
        /// 新菜
        /// </summary>
        Add,
        /// <summary>
        /// 最近
        /// </summary>
        History,
        /// <summary>
        /// None is last with value 2, so default(NewFoodType) is Add.
        /// </summary>
        None
    }
    #endregion

    #region 权限内容呈现形式
    /// <summary>
    /// 权限内容呈现形式
    /// </summary>
    public enum PlaceMode
    {
        /// <summary>
        /// 在元素底部显示
        /// </summary>
        Bottom,
        /// <summary>
        /// 位于元素的中央
        /// </summary>
        Center,
        /// <summary>
        /// 在元素左侧显示
        /// </summary>
        Left,
        /// <summary>
        /// 在元素右侧显示
        /// </summary>
        Right,
        /// <summary>
        /// 在元素顶部显示
        /// </summary>
        Top
    }
    #endregion

    #region 控制台-状态提示
    /// <summary>
    /// 控制台-状态提示
    /// </summary>
    public enum StatusTypeEnum
    {
        /// <summary>
        /// 已连接
        /// </summary>
        Connected,

        /// <summary>
        /// 错误
        /// </summary>
        Error,
    }
    #endregion
}
