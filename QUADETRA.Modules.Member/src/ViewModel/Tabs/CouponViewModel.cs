/*
 * A tab view model that only sets its header and loads no data.
 */
using WpfClient.Modules.Member.Model;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    public class CouponViewModel : TabItemBaseVM
    {
        public CouponViewModel()
        {
            Header = "优惠券";
        }
    }
}
