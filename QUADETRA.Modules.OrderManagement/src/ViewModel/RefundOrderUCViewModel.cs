/*
 * Exports an empty, non-shared view model for the refunded-deposit query control; it has no state
 * or behavior.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// 退订金查询
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RefundOrderUCViewModel
    {
        [ImportingConstructor]
        public RefundOrderUCViewModel()
        {
            
        }
    }
}
