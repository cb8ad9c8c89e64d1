using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace WpfClient.Modules.CommonWindow
{
    /// <summary>
    /// 公共窗体模块：外壳的引导程序以此类型找到本程序集并加入 MEF 目录，
    /// 各公共窗体和视图模型通过自身的导出特性注册
    /// </summary>
    [ModuleExport(typeof(DefaultCommonModel))]
    public class DefaultCommonModel : IModule
    {
        /// <summary>
        /// 模块启动：无需额外注册
        /// </summary>
        public void Initialize()
        {
        }
    }
}
