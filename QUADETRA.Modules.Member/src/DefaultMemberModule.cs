using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.Member
{
    /// <summary>
    /// Prism 通过 MEF 发现并载入该模块。会员的视图都以 MEF 导出：主界面 MainMemberView 由主窗口按 ViewName 导航，
    /// MemberListView / MemberDetailView 由 "ShowMainMemberView" 等消息按名称载入 MemberContentRegion。
    /// </summary>
    [ModuleExport(typeof(DefaultMemberModule))]
    public class DefaultMemberModule : IModule
    {
        /// <summary>
        /// 该模块初始化的入口：视图由 MEF 按名称取得，这里不再按类型登记到区域
        /// </summary>
        public void Initialize()
        {
        }
    }
}
