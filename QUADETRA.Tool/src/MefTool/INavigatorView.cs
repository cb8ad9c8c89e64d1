namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// 导航视图：以 NavigateExport 导出、由主窗口按 ViewName 导入的模块主视图
    /// </summary>
    public interface INavigatorView
    {
    }
}
