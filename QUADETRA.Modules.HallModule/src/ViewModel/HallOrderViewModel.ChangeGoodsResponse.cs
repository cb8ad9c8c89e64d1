/*
 * Declares an empty partial of HallOrderViewModel and a response type that pairs a success flag
 * with a batch time string.
 */
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
    }

    public class ChangeGoodsResponse
    {
        public bool Success { get; set; }

        public string BatchTime { get; set; }
    }
}
