#region Using Directives

using LorveZo.Tool.DataTool;

#endregion

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// 快餐类型点菜界面的viewmodel
    /// </summary>
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
    }
}
